using System.Collections;
using System.Configuration;
using System.IO.Ports;

namespace MSCPLComms
{
    public class PortsEnum
    {
        // The ports to use, separated by ';' (App.config's "Ports" or the serial module's
        // command line); without it, the machine's serial ports.
        public static string PortsSetting = ConfigurationManager.AppSettings["Ports"];

        public static ArrayList EnumeratePorts(bool OnlyUsbApi)
        {
            if (PortsSetting != null && PortsSetting.Length > 0)
                return new ArrayList(PortsSetting.Split(';'));
            return new ArrayList(SerialPort.GetPortNames());
        }
    }
}
