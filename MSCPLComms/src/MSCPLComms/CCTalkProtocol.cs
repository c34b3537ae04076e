/*
 * Talks ccTalk as the host on one BasePort. Send(Address, ...) builds the frame head around a
 * header and its data, then passes the frame to Send(ref). Send(ref) appends the checksum, resets
 * the receive state and writes the frame. It then waits until ProcessRxData has buffered
 * ExpectedResponseLength bytes or the time-out passes, and checks the reply. Both sides share
 * RxBuf, BytesReceived and the completion event under a lock on this object.
 */
using System;
using System.Collections;
using System.Text;

namespace MSCPLComms
{
    /// <summary>
    /// ccTalk: frames [dest, length, src, header, data..., checksum], the checksum making the
    /// frame sum to zero; a reply is complete at length + 5 bytes.
    /// </summary>
    public class CCTalkProtocol : BaseProtocol
    {
        public const byte HostAddress = 1;
        // coin acceptor, payouts, bill validator
        private static readonly byte[] UsualAddresses = new byte[] { 2, 3, 4, 5, 6, 7, 8, 9, 10, 40 };

        public CCTalkProtocol(BasePort sp) : base(sp)
        {
            ProtType = ProtocolType.CCTalk;
        }

        public override byte[] RequestSerNumberCmd
        {
            get { return new byte[] { 242 }; }
        }

        public override int ExpectedResponseLength
        {
            // Byte 1 is the data count, so a reply with 3 data bytes is 3 + 5 = 8 bytes long; the
            // value is -1 until byte 1 has arrived.
            get { return BytesReceived >= 2 ? RxBuf[1] + 5 : -1; }
        }

        public static byte CheckSum(byte[] Frame, int Length)
        {
            int sum = 0;
            for (int i = 0; i < Length; i++)
                sum += Frame[i];
            // For [2, 0, 1, 254] the sum is 257, its low byte 1, so the result is 255; a low byte
            // of 0 gives 256, which casts to 0. Run over a whole frame including its checksum, the
            // result is 0 only when the sum's low byte is 0.
            return (byte)(256 - (sum & 0xFF));
        }

        /// <summary>
        /// Sends [dest, length, src, header, data...] with its checksum; txbytes becomes the
        /// whole reply frame. False on time-out or a bad checksum.
        /// </summary>
        public override bool Send(ref byte[] txbytes)
        {
            byte[] frame = new byte[txbytes.Length + 1];
            txbytes.CopyTo(frame, 0);
            frame[txbytes.Length] = CheckSum(txbytes, txbytes.Length);

            Port.SetProtocolType(ProtocolType.CCTalk);
            lock (this)
            {
                // Resetting under the lock means leftover bytes of an earlier exchange neither
                // count toward this reply nor leave the event already set.
                _RxCompleteEvent.Reset();
                BytesReceived = 0;
            }
            _OpStart = DateTime.Now;
            Port.SendRaw(frame);
            if (!_RxCompleteEvent.WaitOne(MainOperationTimeOut, false))
            {
                Logger.Log(ErrorLevel.WARNING, Port.PortName + ",ccTalk time-out," + CodeToHex(frame));
                return false;
            }
            byte[] reply;
            lock (this)
            {
                // The event is set only once this many bytes are in RxBuf; any bytes past this
                // length are dropped.
                reply = new byte[ExpectedResponseLength];
                Array.Copy(RxBuf, reply, reply.Length);
            }
            if (CheckSum(reply, reply.Length) != 0)
            {
                Logger.Log(ErrorLevel.WARNING, Port.PortName + ",ccTalk bad checksum," + CodeToHex(reply));
                return false;
            }
            txbytes = reply;
            return true;
        }

        /// <summary>
        /// Sends [header, data...] to the device at Address; bArr becomes the whole reply frame.
        /// </summary>
        public bool Send(byte Address, ref byte[] bArr)
        {
            byte[] frame = new byte[bArr.Length + 3];
            frame[0] = Address;
            frame[1] = (byte)(bArr.Length - 1);
            frame[2] = HostAddress;
            bArr.CopyTo(frame, 3);
            if (!Send(ref frame))
                return false;
            bArr = frame;
            return true;
        }

        private string RequestText(byte Address, byte Header)
        {
            byte[] cmd = new byte[] { Header };
            if (!Send(Address, ref cmd))
                return "";
            // Skips the four head bytes and the checksum; a failed request gives an empty string.
            return Encoding.ASCII.GetString(cmd, 4, cmd.Length - 5);
        }

        /// <summary>
        /// Finds the devices that answer a simple poll at the usual addresses.
        /// </summary>
        public override ArrayList GetValidatorInfo(ProtocolType c)
        {
            ArrayList lst = new ArrayList();
            foreach (byte addr in UsualAddresses)
            {
                byte[] cmd = new byte[] { 254 };
                // An address that does not answer the simple poll (254) is skipped; each device
                // that does answer gets a new DeviceID.
                if (!Send(addr, ref cmd))
                    continue;

                ValidatorInfo vi = new ValidatorInfo();
                vi.ProtType = c;
                vi.Address = addr;
                vi.ProductCode = RequestText(addr, 244);
                cmd = RequestSerNumberCmd;
                if (Send(addr, ref cmd) && cmd.Length >= 8)
                    vi.SerialNumber = (cmd[4] | (cmd[5] << 8) | (cmd[6] << 16)).ToString();
                vi.SoftwareRevision = RequestText(addr, 241);
                vi.GenerateDeviceID();
                lst.Add(vi);
            }
            return lst;
        }

        internal override void ProcessRxData(byte[] RxData)
        {
            lock (this)
            {
                Array.Copy(RxData, 0, RxBuf, BytesReceived, RxData.Length);
                BytesReceived += RxData.Length;
                if (ExpectedResponseLength != -1 && BytesReceived >= ExpectedResponseLength)
                    _RxCompleteEvent.Set();
            }
        }
    }
}
