// Part of the device stand-in (see Program.cs): a ccTalk coin acceptor.
using System;

namespace DeviceStandIn
{
    class CoinAcceptor : CCTalkDevice
    {
        // coin ids of the 16 types; the others give an empty reply
        private string[] _CoinIds = new string[16];
        private string[] _Labels = new string[16];
        private ushort _Inhibits = 0xFFFF;
        private bool _MasterEnabled = true;
        // inserted, accepted, wrong path, stolen, accumulated, rejected
        private ushort[] _Counters = new ushort[6];

        public CoinAcceptor() : base(2, "Coin Acceptor", "SP-2", "STI", 0x563412)
        {
            string[] ids = { "EU005A", "EU010A", "EU020A", "EU050A", "EU100A", "EU200A", "EU.50B", "HU1K0A" };
            string[] labels = { "5 CENT", "10 CENT", "20 CENT", "50 CENT", "1 EURO", "2 EURO", "50 CENT B", "1000 FT" };
            ids.CopyTo(_CoinIds, 0);
            labels.CopyTo(_Labels, 0);
        }

        protected override bool SupportsFirmware
        {
            get { return true; }
        }

        public void Coin(int type)
        {
            lock (this)
            {
                _Counters[0]++;
                if (_MasterEnabled && _CoinIds[type - 1] != null && (_Inhibits & (1 << (type - 1))) != 0)
                {
                    _Counters[1]++;
                    AddEvent((byte)type, 1);
                }
                else
                {
                    _Counters[5]++;
                    // Every refusal is reported as error 2 (inhibited coin) here, whatever its
                    // cause, whereas a real acceptor uses other codes too, such as 1 for a
                    // rejected coin.
                    AddEvent(0, 2);
                }
            }
        }

        public void Error(int code)
        {
            AddEvent(0, (byte)code);
        }

        protected override byte[] Handle(byte header, byte[] data)
        {
            switch (header)
            {
                case 229: return BufferedEvents();
                case 184:
                    if (data.Length < 1 || data[0] < 1 || data[0] > 16)
                        return null;
                    return _CoinIds[data[0] - 1] == null ? new byte[0] : Text(_CoinIds[data[0] - 1]);
                case 230: return BitConverter.GetBytes(_Inhibits);
                case 231:
                    _Inhibits = BitConverter.ToUInt16(data, 0);
                    return new byte[0];
                case 227: return new byte[] { (byte)(_MasterEnabled ? 1 : 0) };
                case 228:
                    _MasterEnabled = (data[0] & 1) != 0;
                    return new byte[0];
                // Self-check always reports fault code 0 here, whereas a real acceptor reports the
                // fault it finds.
                case 232: return new byte[] { 0 };
                case 255:
                    if (data.Length == 4 && data[0] == 228 && data[2] < 16)
                    {
                        // the coin label in bytes 12..23 of the reply
                        byte[] reply = new byte[24];
                        for (int i = 12; i < 24; i++)
                            reply[i] = (byte)' ';
                        if (_Labels[data[2]] != null)
                            Text(_Labels[data[2]]).CopyTo(reply, 12);
                        return reply;
                    }
                    if (data.Length == 1 && data[0] == 251)
                    {
                        byte[] reply = new byte[12];
                        for (int i = 0; i < 6; i++)
                            BitConverter.GetBytes(_Counters[i]).CopyTo(reply, i * 2);
                        return reply;
                    }
                    return null;
            }
            return null;
        }
    }
}
