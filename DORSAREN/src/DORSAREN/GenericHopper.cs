/*
 * Drives a coin hopper over ccTalk through BaseDevice.SendCommand and reads each result at a fixed
 * offset of the reply frame, where data starts at byte 4. DispenseCoins ties the calls together:
 * it gets the security code from the subclass, reads the hopper status, sends the dispense
 * command, and returns either -1 on a NAK or a status read taken afterwards. Hopper uses its
 * serial number as the security code.
 */
using System;

namespace DORSAREN
{
    public abstract class GenericHopper : BaseDevice
    {
        public GenericHopper(ValraraSDK core) : base(core) { }

        public abstract void SetSecurityCode(int Code);

        public abstract int GetSecurityCode();

        /// <summary>
        /// Returns reply byte 5, the value read here as the opto states, or -1 when no valid reply
        /// came back.
        /// </summary>
        public int RequestHopperStatus()
        {
            byte[] hopperStatus = null;
            if(SendCommand((byte)DeviceCommandTypes.RequestHopperStatus, ref hopperStatus, false))
            {
                byte we= hopperStatus[4];
                byte opto_states= hopperStatus[5];

                ushort errors= BitConverter.ToUInt16(hopperStatus, 6);

                return opto_states;
            }
            else
            {
                return -1;
            }
        }

        public int GetTotalNumberCoinsDispensed()
        {
            byte[] data = null;
            if(SendCommand((byte)DeviceCommandTypes.GetTotalNumberCoinsDispensed, ref data, false))
            {
                // The count is the three data bytes 4 to 6 with the top byte left 0. On a
                // little-endian host, bytes 10, 1, 0 give 10 + 256 = 266.
                byte[] fourBytes = new byte[4];
                fourBytes[0]=data[4];
                fourBytes[1]=data[5];
                fourBytes[2]=data[6];
                int dispensed= BitConverter.ToInt32(fourBytes, 0);
                _sdkcore.Log(LogLevel.all, StringDecoder.Decode("RwBlAG4AZQByAGkAYwBIAG8AcABwAGUAcgAuAEcAZQB0AFQAbwB0AGEAbABOAHUAbQBiAGUAcgBDAG8AaQBuAHMAUABhAGkAZAAoACkALAA=")+dispensed.ToString());
                return dispensed;
            }
            else
            {
                return -1;
            }
        }
        public override void IniDevice()
        {
            // Sends header 164 with the single data byte 165. The reply is not checked.
            byte[] value = new byte[1];
            value[0] = 165;
            SendCommand(164, ref value, false);
        }

        public override string ErrorDescription
        {
            get { return _ErrorDesc; }
        }

        /// <summary>
        /// A positive status before dispensing is returned as it is and nothing is sent. A status
        /// of 0 or -1 (no reply) lets the dispense go ahead.
        /// </summary>
        public int DispenseCoins(int nCoins)
        {
            int securitycode = GetSecurityCode();
            int hopperStatus = RequestHopperStatus();
            byte[] txcode ;
            byte[] data;
            if (hopperStatus > 0)
            {
                return hopperStatus;
            }
            // The payload is the low three bytes of the security code, then the coin count. The
            // cast keeps only the low byte of nCoins, so 300 sends 44.
            txcode = BitConverter.GetBytes(securitycode);
            data = new byte[4];
            data[0] = txcode[0];
            data[1] = txcode[1];
            data[2] = txcode[2];
            data[3] = (byte)nCoins;
            if (SendCommand((byte)DeviceCommandTypes.DispenseCoin, ref data, false))
            {
                // data now holds the reply frame, so index 3 is its header. 5 is NAK, which sets
                // ErrorDescription.
                if (data[3]==5)
                {
                    _ErrorDesc = StringDecoder.Decode("RwBlAG4AZQByAGkAYwBIAG8AcABwAGUAcgA6AEQAaQBzAHAAZQBuAHMAZQBDAG8AaQBuAHMAKAApACAAOgAgAGYAYQBpAGwAZQBkACAAdABvACAAZABpAHMAcABlAG4AcwBlACAAYwBvAGkAbgBzAA==");
                    return -1;
                }
                else
                {
                    _sdkcore.Log(LogLevel.all, StringDecoder.Decode("RwBlAG4AZQByAGkAYwBIAG8AcABwAGUAcgAuAEQAaQBzAHAAZQBuAHMAZQBDAG8AaQBuAHMAKAApACwA")+nCoins);
                    // On an acknowledged dispense the result is a fresh RequestHopperStatus, so
                    // the caller gets byte 5 or -1.
                    return RequestHopperStatus();
                }

            }
            else
            {
                return -1;
            }
        }

        public byte ReadOptoStates()
        {
            byte[] data = null;
            if(SendCommand((byte)DeviceCommandTypes.ReadOptoStates, ref data, false))
            {
                // Returns data byte 4. The same 0 is returned when no reply came.
                return data[4];
            }
            else
            {
                return 0;
            }
        }

        public string ManufactureID
        {
            get {
                byte[] data = null;
                string id;
                if(SendCommand((byte)DeviceCommandTypes.GetManufactureID, ref data, false))
                {
                    // data.Length - 5 drops the four leading frame bytes and the trailing
                    // checksum, so the id is every data byte.
                    id = new System.Text.ASCIIEncoding().GetString(data, 4, data.Length-5);
                    _sdkcore.Log(LogLevel.all, StringDecoder.Decode("RwBlAG4AZQByAGkAYwBIAG8AcABwAGUAcgAuAE0AYQBuAHUAZgBhAGMAdAB1AHIAZQBJAEQAKAApACwA")+id);
                    return id;
                
                }
                else
                {
                    return null;
                } 
            }
        }

        public virtual void ResetDevice ()
        {
        }
        private string _ErrorDesc;
        protected int _SecurityCode = -1;
    }
    
    public class Hopper : GenericHopper
    {
        public Hopper(ValraraSDK core) : base(core) { }

        public override void SetSecurityCode(int Code)
        {
        }

        /// <summary>
        /// The security code is the serial number. SetSecurityCode above does nothing, so it cannot
        /// be changed.
        /// </summary>
        public override int GetSecurityCode()
        {
            return SerialNumber;
        }
    }
}
