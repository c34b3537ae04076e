using System.Collections;

namespace MSCPLComms
{
    /// <summary>
    /// An open port and the devices found on it, by DeviceID.
    /// </summary>
    public class OpenPortInfo
    {
        public string PortName;
        public BasePort Port;
        public Hashtable ValidatorsHT = new Hashtable();

        public OpenPortInfo(BasePort Port)
        {
            this.Port = Port;
            this.PortName = Port.PortName;
        }

        public bool IsProtocolSupported(ProtocolType pt)
        {
            foreach (ValidatorInfo vi in ValidatorsHT.Values)
            {
                if (vi.ProtType == pt)
                    return true;
            }
            return false;
        }
    }
}
