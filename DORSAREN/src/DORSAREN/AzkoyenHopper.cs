/*
 * Hopper driver on GenericHopper that tracks whether a security code has been supplied: setting
 * one stores it, raises the flag and then calls IniDevice, while a reset clears the flag before
 * sending command 1.
 */
using System;

namespace DORSAREN
{
    public class AzkoyenHopper : GenericHopper
    {
        private bool securityCodeSet;

        public AzkoyenHopper(ValraraSDK core)
            : base(core)
        {
            securityCodeSet = false;
        }

        public override void SetSecurityCode(int Code)
        {
            this._SecurityCode = Code;
            this.securityCodeSet = true;
            this.IniDevice();
        }

        public bool IsSecurityCodeSet
        {
            get { return this.securityCodeSet; }
        }

        public override int GetSecurityCode()
        {
            return this._SecurityCode;
        }

        public override void ResetDevice()
        {
            this.securityCodeSet = false;
            byte[] response = null;
            if (!this.SendCommand(1, ref response, false))
                return;
        }

        public uint TestHopper()
        {
            byte[] response = null;
            if (!this.SendCommand(163, ref response, false))
                return 0U;
            // A failed send returns 0; otherwise bytes 4 and 5 of the response are read as an
            // unsigned 16-bit value.
            return BitConverter.ToUInt16(response, 4);
        }
    }
}
