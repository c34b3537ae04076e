using System;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Threading;
using MSCPLComms;
using SolriNor;

namespace SerialModule
{
    /// <summary>
    /// The serial module: owns the serial ports and serves SerialRemotingObject at
    /// tcp://127.0.0.1:45877/SerialModuleRemote until it is stopped.
    /// </summary>
    class Program
    {
        static void Main(string[] args)
        {
            if (args.Length > 0)
                PortsEnum.PortsSetting = args[0];

            ChannelServices.RegisterChannel(LogInterProc.CreateServerChannel(45877), false);
            RemotingConfiguration.RegisterWellKnownServiceType(typeof(SerialRemotingObject), "SerialModuleRemote", WellKnownObjectMode.Singleton);
            new SerialHandlers().Hook();

            Console.WriteLine("SerialModule: serving tcp://127.0.0.1:45877/SerialModuleRemote");
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
