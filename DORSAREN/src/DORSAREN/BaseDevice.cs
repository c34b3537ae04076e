using System;

namespace DORSAREN
{
    /// <summary>
    /// A ccTalk device behind the serial module. A command goes as [header, data...] with the
    /// device id; the reply is the whole frame [dest, length, src, header, data..., checksum],
    /// its header 0 for ACK, 5 for NAK.
    /// </summary>
    public class BaseDevice
    {
        protected ValraraSDK _sdkcore;
        public string _ProductCode;
        public int SerialNumber;
        public string DeviceType;
        public int ErrorCode;
        internal int _DeviceID;

        public BaseDevice(ValraraSDK core)
        {
            _sdkcore = core;
        }

        public virtual string ErrorDescription
        {
            get { return null; }
        }

        public virtual int CurrencyCount
        {
            get { return 0; }
        }

        public virtual void IniDevice()
        {
        }

        public virtual void SetCurrencyEnabled(string CurrencyPartialName, bool Val)
        {
        }

        // ccTalk 232: the fault code, 0 when the device is fine; -1 without a reply
        public virtual int PerformSelfCheck(out string Description)
        {
            byte[] data = null;
            if (!SendCommand(232, ref data, false) || data.Length < 6)
            {
                Description = "no reply to the self-check";
                return -1;
            }
            Description = data[4] == 0 ? "" : "fault code " + data[4];
            return data[4];
        }

        /// <summary>
        /// Sends [Header, Data...] to the device; Data becomes the whole reply frame. True when
        /// a valid reply frame came back, whatever its header.
        /// </summary>
        public bool SendCommand(byte Header, ref byte[] Data, bool ValraranDeviceOnly)
        {
            byte[] bArr = new byte[Data == null ? 1 : Data.Length + 1];
            bArr[0] = Header;
            if (Data != null)
                Data.CopyTo(bArr, 1);
            string err;
            try
            {
                if (_sdkcore.Remote.SendCCTalkCommand(_DeviceID, ValraraSDK.TimeOut, ref bArr, ValraranDeviceOnly, out err) != MSCPLComms.ResponseType.DATA)
                {
                    _sdkcore.Log(LogLevel.error, "SendCommand(" + Header + ") #" + SerialNumber + ": " + err);
                    return false;
                }
            }
            catch (Exception ex)
            {
                _sdkcore.Log(LogLevel.error, "SendCommand(" + Header + ") #" + SerialNumber + ": " + ex.Message);
                return false;
            }
            Data = bArr;
            return true;
        }

        public bool SendCCTalkCommand(byte Header, ref byte[] Data)
        {
            return SendCommand(Header, ref Data, false);
        }

        // true when the device acknowledges the command
        private bool SendAcknowledged(byte Header, byte[] Data)
        {
            return SendCommand(Header, ref Data, false) && Data[3] == 0;
        }

        protected void SetBit16(ref ushort info, int Bit, bool Val)
        {
            if (Val)
                info |= (ushort)(1 << Bit);
            else
                info &= (ushort)~(1 << Bit);
        }

        protected void SetBit32(ref int info, int Bit, bool Val)
        {
            if (Val)
                info |= 1 << Bit;
            else
                info &= ~(1 << Bit);
        }

        #region Firmware upgrade (ccTalk 139 begin, 140 upload, 138 finish)

        // begin the upgrade
        public bool BeginFirmwareUpgrade()
        {
            return SendAcknowledged(139, null);
        }

        // begin the upgrade of a microcontroller that runs direct code
        public bool BeginFirmwareUpgradeDirectCode()
        {
            return SendAcknowledged(139, new byte[] { 1 });
        }

        // finish the upgrade
        public bool FinishFirmwareUpgrade()
        {
            return SendAcknowledged(138, null);
        }

        // finish the upgrade of a microcontroller that runs direct code
        public bool FinishFirmwareUpgradeDirectCode()
        {
            return SendAcknowledged(138, new byte[] { 1 });
        }

        // upload one block of 128 bytes of a bank
        public bool UploadFirmwareBlock(bool bDirectCode, byte Bank, byte Block, byte[] Data)
        {
            byte[] d = new byte[Data.Length + 2];
            d[0] = Bank;
            d[1] = Block;
            Data.CopyTo(d, 2);
            return SendAcknowledged(140, d);
        }

        #endregion
    }
}
