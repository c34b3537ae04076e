using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using SolriNor;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Started as the README says: two socat pty pairs, the device stand-in on their device ends
    /// and the serial module on the host ends; this process is the module's client.
    /// </summary>
    public sealed class ChainFixture : IDisposable
    {
        public readonly PtyPair CCTalk = new PtyPair("sdk-cct", false);
        public readonly PtyPair Brasanix = new PtyPair("sdk-nsp", false);
        private readonly Process _StandIn;
        private Process _Module;

        public ChainFixture()
        {
            _StandIn = Start("DeviceStandIn.exe", CCTalk.DevicePath + " " + Brasanix.DevicePath, true);
            _StandIn.StandardOutput.ReadLine();
            LogInterProc.GetClientChannel();
            StartModule();
        }

        public void StartModule()
        {
            // Both host paths go to the module as one quoted argument, joined by ';'.
            _Module = Start("SerialModule.exe", "\"" + CCTalk.HostPath + ";" + Brasanix.HostPath + "\"", false);
            // Polls for about ten seconds (100 tries, 100 ms apart) until a remote call succeeds.
            // After the last failure it returns without error, so a module that never comes up
            // shows only as failing tests.
            for (int i = 0; i < 100; i++)
            {
                try
                {
                    RemoteHelper.CreateRemoteObject().GetValue("");
                    return;
                }
                catch (Exception)
                {
                    Thread.Sleep(100);
                }
            }
        }

        private static Process Start(string exe, string args, bool redirect)
        {
            ProcessStartInfo psi = new ProcessStartInfo("mono", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, exe) + " " + args);
            psi.UseShellExecute = false;
            psi.RedirectStandardInput = redirect;
            psi.RedirectStandardOutput = redirect;
            return Process.Start(psi);
        }

        public void StopModule()
        {
            _Module.Kill();
            _Module.WaitForExit();
        }

        // a line on the stand-in's standard input
        public void StandIn(string line)
        {
            _StandIn.StandardInput.WriteLine(line);
            _StandIn.StandardInput.Flush();
        }

        public string StandInAnswer(string line)
        {
            StandIn(line);
            return _StandIn.StandardOutput.ReadLine();
        }

        public void Dispose()
        {
            StopModule();
            _StandIn.Kill();
            _StandIn.WaitForExit();
            CCTalk.Dispose();
            Brasanix.Dispose();
        }
    }

    /// <summary>
    /// xUnit makes one ChainFixture for all classes marked [Collection("Chain")] and runs those
    /// classes one after another.
    /// </summary>
    [CollectionDefinition("Chain")]
    public class ChainCollection : ICollectionFixture<ChainFixture>
    {
    }
}
