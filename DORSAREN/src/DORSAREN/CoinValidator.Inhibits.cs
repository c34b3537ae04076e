/*
 * Reads and writes a coin validator's accept settings over ccTalk. MasterEnable maps to headers
 * 227 (read) and 228 (write). The per-category inhibits are one 16-bit mask: SetCurrencyEnabled
 * reads it with 230, changes one bit and writes it back with 231.
 */
using System;

namespace DORSAREN
{
    // The master inhibit (ccTalk 227/228) and the coin inhibits (230/231): bit Cat - 1 set
    // means coins of category Cat are accepted.
    public partial class CoinValidator
    {
        public bool MasterEnable
        {
            get
            {
                byte[] data = null;
                return SendCCTalkCommand(227, ref data) && (data[4] & 1) != 0;
            }
            set
            {
                byte[] data = new byte[] { (byte)(value ? 1 : 0) };
                SendCCTalkCommand(228, ref data);
            }
        }

        public bool IsCurrencyEnabled(int Cat)
        {
            byte[] data = null;
            if (!SendCCTalkCommand(230, ref data))
                return false;
            // The mask is the two data bytes at offset 4. Cat 3 tests bit 2 (mask 4), and Cat 0 or
            // less gives a shift that does not match any category.
            return (BitConverter.ToUInt16(data, 4) & (1 << (Cat - 1))) != 0;
        }

        public void SetCurrencyEnabled(int Cat, bool Val)
        {
            byte[] data = null;
            if (!SendCCTalkCommand(230, ref data))
                return;
            ushort info = BitConverter.ToUInt16(data, 4);
            SetBit16(ref info, Cat - 1, Val);
            // GetBytes yields the two mask bytes, and SendCommand puts header 231 in front of
            // them.
            data = BitConverter.GetBytes(info);
            SendCCTalkCommand(231, ref data);
        }

        protected override CoinOrNoteEventDelegate DeviceEvent
        {
            get { return CoinRolledEvent; }
        }
    }
}
