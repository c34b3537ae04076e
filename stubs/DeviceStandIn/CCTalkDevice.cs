// Part of the device stand-in (see Program.cs): a ccTalk bus and what every device on it answers.
using System;
using System.Collections.Generic;
using System.Text;

namespace DeviceStandIn
{
    abstract class CCTalkDevice
    {
        public readonly byte Address;
        public readonly int SerialNumber;
        private readonly string _Category;
        private readonly string _ProductCode;
        private readonly string _Manufacturer;
        private bool _Upgrading = false;
        // firmware blocks uploaded, by bank * 256 + block
        private Dictionary<int, byte[]> _Firmware = new Dictionary<int, byte[]>();
        protected byte EventCounter = 0;
        protected List<byte> Events = new List<byte>();

        protected CCTalkDevice(byte address, string category, string productCode, string manufacturer, int serialNumber)
        {
            Address = address;
            _Category = category;
            _ProductCode = productCode;
            _Manufacturer = manufacturer;
            SerialNumber = serialNumber;
        }

        protected static byte[] Text(string s)
        {
            return Encoding.ASCII.GetBytes(s);
        }

        // adds an event to the buffer of the last five: the counter runs 1..255, 0 after a reset
        protected void AddEvent(byte a, byte b)
        {
            lock (this)
            {
                EventCounter = (byte)(EventCounter == 255 ? 1 : EventCounter + 1);
                Events.InsertRange(0, new byte[] { a, b });
                if (Events.Count > 10)
                    Events.RemoveRange(10, Events.Count - 10);
            }
        }

        protected byte[] BufferedEvents()
        {
            byte[] ret = new byte[11];
            ret[0] = EventCounter;
            Events.CopyTo(ret, 1);
            return ret;
        }

        public byte[] Firmware(int bank, int block)
        {
            byte[] data;
            return _Firmware.TryGetValue(bank * 256 + block, out data) ? data : null;
        }

        protected virtual bool SupportsFirmware
        {
            get { return false; }
        }

        protected virtual void Reset()
        {
            EventCounter = 0;
            Events.Clear();
        }

        // the reply's data, or null for a NAK
        public byte[] Answer(byte header, byte[] data)
        {
            lock (this)
            {
                switch (header)
                {
                    case 254: return new byte[0];
                    case 245: return Text(_Category);
                    case 246: return Text(_Manufacturer);
                    case 244: return Text(_ProductCode);
                    case 242: return new byte[] { (byte)SerialNumber, (byte)(SerialNumber >> 8), (byte)(SerialNumber >> 16) };
                    // The software revision is fixed at 1.0 in this stub, whereas a real device
                    // reports the revision it runs.
                    case 241: return Text("1.0");
                    case 1:
                        Reset();
                        return new byte[0];
                }
                if (SupportsFirmware)
                {
                    switch (header)
                    {
                        case 139:
                            _Upgrading = true;
                            _Firmware.Clear();
                            return new byte[0];
                        case 140:
                            if (!_Upgrading || data.Length != 130)
                                return null;
                            byte[] block = new byte[128];
                            Array.Copy(data, 2, block, 0, 128);
                            _Firmware[data[0] * 256 + data[1]] = block;
                            return new byte[0];
                        case 138:
                            _Upgrading = false;
                            return new byte[0];
                    }
                }
                return Handle(header, data);
            }
        }

        protected abstract byte[] Handle(byte header, byte[] data);
    }

    class CCTalkBus
    {
        private PtyLine _Line;
        private List<CCTalkDevice> _Devices = new List<CCTalkDevice>();

        public CCTalkBus(string path, params CCTalkDevice[] devices)
        {
            _Line = new PtyLine(path);
            _Devices.AddRange(devices);
        }

        private static byte CheckSum(List<byte> frame)
        {
            int sum = 0;
            foreach (byte b in frame)
                sum += b;
            return (byte)(256 - (sum & 0xFF));
        }

        // reads frames [dest, length, src, header, data..., checksum]; a silence drops a partial one
        public void Run()
        {
            List<byte> frame = new List<byte>();
            for (;;)
            {
                int b = _Line.Next(50);
                if (b == -1)
                {
                    frame.Clear();
                    continue;
                }
                frame.Add((byte)b);
                if (frame.Count < 2 || frame.Count < frame[1] + 5)
                    continue;
                if (CheckSum(frame) == 0)
                {
                    // ccTalk's broadcast address 0 matches no device here, so a frame sent to it
                    // gets no reply, whereas real devices answer it.
                    CCTalkDevice dev = _Devices.Find(d => d.Address == frame[0]);
                    if (dev != null)
                        Reply(dev, frame[2], dev.Answer(frame[3], frame.GetRange(4, frame[1]).ToArray()));
                }
                frame.Clear();
            }
        }

        private void Reply(CCTalkDevice dev, byte dest, byte[] data)
        {
            List<byte> reply = new List<byte>();
            reply.Add(dest);
            reply.Add((byte)(data == null ? 0 : data.Length));
            reply.Add(dev.Address);
            reply.Add((byte)(data == null ? 5 : 0));
            if (data != null)
                reply.AddRange(data);
            reply.Add(CheckSum(reply));
            _Line.Write(reply.ToArray());
        }
    }
}
