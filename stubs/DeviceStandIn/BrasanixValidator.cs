// Part of the device stand-in (see Program.cs): a Brasanix validator on its own line.
using System.Collections.Generic;
using System.Text;

namespace DeviceStandIn
{
    class BrasanixValidator
    {
        private PtyLine _Line;

        public BrasanixValidator(string path)
        {
            _Line = new PtyLine(path);
        }

        private static byte CheckSum(IList<byte> data, int length)
        {
            int sum = 0;
            for (int i = 0; i < length; i++)
                sum += data[i];
            return (byte)sum;
        }

        // the serial-number record: product code, serial number, configuration, revision date
        private static byte[] SerialNumberRecord()
        {
            byte[] rec = new byte[34];
            Encoding.ASCII.GetBytes("MS3" + "000000778899" + "CFG00001").CopyTo(rec, 0);
            rec[27] = 0x04;
            rec[28] = 0x12;
            rec[33] = CheckSum(rec, 33);
            return rec;
        }

        // a frame ends with a silence; the 0x00 first after a record is the host's ack of it
        public void Run()
        {
            List<byte> frame = new List<byte>();
            bool recordSent = false;
            for (;;)
            {
                int b = _Line.Next(frame.Count == 0 ? -1 : 30);
                if (b != -1)
                {
                    if (b != 0x00 || frame.Count > 0 || !recordSent)
                        frame.Add((byte)b);
                    recordSent = false;
                    continue;
                }
                if (frame.Count >= 2 && CheckSum(frame, frame.Count - 1) == frame[frame.Count - 1])
                {
                    recordSent = frame.Count == 3 && frame[0] == 0x0F && frame[1] == 0x00;
                    if (recordSent)
                        _Line.Write(SerialNumberRecord());
                    else
                        _Line.Write(new byte[] { 0x00 });
                }
                frame.Clear();
            }
        }
    }
}
