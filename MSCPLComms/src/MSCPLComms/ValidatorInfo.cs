/*
 * Describes one found device; GenerateDeviceID takes the next value of a process-wide counter
 * atomically, so IDs start at 1 and each call gets its own.
 */
using System.Threading;

namespace MSCPLComms
{
    public class ValidatorInfo
    {
        private static int _LastDeviceID = 0;

        public string ProductCode;
        public string SerialNumber;
        public string ConfigNumber;
        public string SoftwareRevision;
        public ProtocolType ProtType;
        public int DeviceID;
        // ccTalk address of the device on its bus
        public byte Address;

        public void GenerateDeviceID()
        {
            DeviceID = Interlocked.Increment(ref _LastDeviceID);
        }
    }
}
