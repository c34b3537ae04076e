// Part of the device stand-in (see Program.cs): a ccTalk payout hopper.
namespace DeviceStandIn
{
    class Hopper : CCTalkDevice
    {
        private bool _Enabled = false;
        private byte _Paid = 0;
        private int _DispenseCount = 0;

        public Hopper(byte address, string manufacturer, int serialNumber)
            : base(address, "Payout", "SCH2", manufacturer, serialNumber)
        {
        }

        protected override void Reset()
        {
            base.Reset();
            _Enabled = false;
        }

        protected override byte[] Handle(byte header, byte[] data)
        {
            switch (header)
            {
                case 164:
                    _Enabled = data.Length == 1 && data[0] == 165;
                    return new byte[0];
                case 166: return new byte[] { EventCounter, 0, _Paid, 0 };
                case 167:
                    // the security code is the serial number
                    if (!_Enabled || data.Length != 4 || (data[0] | data[1] << 8 | data[2] << 16) != SerialNumber)
                        return null;
                    EventCounter = (byte)(EventCounter == 255 ? 1 : EventCounter + 1);
                    // The payout completes at once here, so status (166) never shows coins still
                    // to pay, whereas a real hopper counts them out over time.
                    _Paid = data[3];
                    _DispenseCount += data[3];
                    return new byte[0];
                case 168: return new byte[] { (byte)_DispenseCount, (byte)(_DispenseCount >> 8), (byte)(_DispenseCount >> 16) };
                case 236: return new byte[] { (byte)(_Enabled ? 1 : 0) };
                case 163: return new byte[] { (byte)(_Enabled ? 0 : 0x80), 0 };
            }
            return null;
        }
    }
}
