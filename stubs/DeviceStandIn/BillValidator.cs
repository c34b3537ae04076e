// Part of the device stand-in (see Program.cs): a ccTalk bill validator with an escrow.
using System;

namespace DeviceStandIn
{
    class BillValidator : CCTalkDevice
    {
        private const byte CouponType = 255;
        private string[] _BillIds = { "EU0005A", "EU0010A", "EU0020A", "EU0050A" };
        private ushort _Inhibits = 0xFFFF;
        private bool _MasterEnabled = false;
        private int _Escrow = 0;
        private string _Barcode = "";

        public BillValidator() : base(40, "Bill Validator", "NV-9", "ITL", 0x0A0B0C)
        {
        }

        protected override bool SupportsFirmware
        {
            get { return true; }
        }

        // a bill of the given type goes into escrow, unless it is inhibited (B = 4) or the master
        // inhibit is on (B = 0)
        public void Note(int type)
        {
            lock (this)
            {
                if (!_MasterEnabled)
                    AddEvent(0, 0);
                else if ((_Inhibits & (1 << (type - 1))) == 0)
                    AddEvent(0, 4);
                else
                {
                    // Here the bill stays in escrow until route-bill (154) moves it, whereas a
                    // real validator returns it by itself when its escrow time-out runs out.
                    _Escrow = type;
                    AddEvent((byte)type, 1);
                }
            }
        }

        // bill position: the mask of the bill types whose id starts with the two letters sent
        private byte[] BillPosition(byte[] data)
        {
            if (data.Length < 2)
                return null;
            ushort mask = 0;
            for (int i = 0; i < _BillIds.Length; i++)
            {
                if (_BillIds[i][0] == data[0] && _BillIds[i][1] == data[1])
                    mask |= (ushort)(1 << i);
            }
            return BitConverter.GetBytes(mask);
        }

        public void Barcode(string text)
        {
            lock (this)
            {
                _Barcode = text;
                AddEvent(0, 20);
            }
        }

        protected override byte[] Handle(byte header, byte[] data)
        {
            switch (header)
            {
                case 159: return BufferedEvents();
                case 247: return new byte[] { (byte)_BillIds.Length, 1 };
                case 157:
                    if (data.Length < 1)
                        return null;
                    if (data[0] == CouponType)
                        return Text("BARCODE");
                    if (data[0] < 1 || data[0] > _BillIds.Length)
                        return null;
                    return Text(_BillIds[data[0] - 1]);
                case 155: return BillPosition(data);
                case 230: return BitConverter.GetBytes(_Inhibits);
                case 231:
                    _Inhibits = BitConverter.ToUInt16(data, 0);
                    return new byte[0];
                case 228:
                    _MasterEnabled = (data[0] & 1) != 0;
                    return new byte[0];
                case 154:
                    // With no bill in escrow, this stub answers route-bill (154) with a NAK,
                    // whereas a ccTalk validator replies with error code 254, escrow empty.
                    if (_Escrow == 0)
                        return null;
                    if (data[0] == 1)
                    {
                        AddEvent((byte)_Escrow, 0);
                        _Escrow = 0;
                    }
                    else if (data[0] == 0)
                    {
                        AddEvent(0, 1);
                        _Escrow = 0;
                    }
                    // 255 keeps holding the bill
                    return new byte[0];
                case 129: return Text(_Barcode);
            }
            return null;
        }
    }
}
