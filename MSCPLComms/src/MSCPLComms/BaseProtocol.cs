/*
 * Base for each protocol spoken on a BasePort. The constructor registers the protocol with its
 * port, and while it is active the port hands it received bytes through ProcessRxData. Subclasses
 * supply the serial-number command, the expected reply length, sending and device info. The base
 * keeps the receive buffer, byte count, completion event and operation start time they share, plus
 * one static settings table common to every protocol.
 */
using System;
using System.Collections;
using System.Threading;

namespace MSCPLComms
{
    /// <summary>
    /// A protocol spoken on a BasePort: the port hands it the bytes it receives while it is the
    /// port's active protocol.
    /// </summary>
    public abstract class BaseProtocol : IDisposable
    {
        // the settings store shared by the whole module (the serial module's GetValue/SetValue)
        private static Hashtable _Settings = Hashtable.Synchronized(new Hashtable());

        public ProtocolType ProtType;
        public BrasanixParamContainer _ParamContainer;
        public bool Busy = false;
        protected BasePort Port;
        /// <summary>
        /// Created unsignaled. The base class never sets or resets it, so subclasses own its
        /// signalling.
        /// </summary>
        protected ManualResetEvent _RxCompleteEvent = new ManualResetEvent(false);
        protected DateTime _OpStart = DateTime.Now;
        protected int BytesReceived = 0;
        protected byte[] RxBuf = new byte[512];
        private int _TimeOut = 100;

        public BaseProtocol(BasePort sp)
        {
            Port = sp;
            // Registering here makes the first protocol built on a port the port's active one.
            sp.AddProtocol(this);
        }

        protected virtual int MainOperationTimeOut
        {
            // Defaults to TimeOut, which is 100 unless set.
            get { return TimeOut; }
        }

        public virtual int TimeOut
        {
            get { return _TimeOut; }
            set { _TimeOut = value; }
        }

        public abstract byte[] RequestSerNumberCmd { get; }

        public abstract int ExpectedResponseLength { get; }

        public abstract bool Send(ref byte[] txbytes);

        public abstract ArrayList GetValidatorInfo(ProtocolType c);

        internal abstract void ProcessRxData(byte[] RxData);

        public virtual bool PollDevice()
        {
            return false;
        }

        public virtual void Dispose()
        {
        }

        // true when the frame last sent starts with the given bytes
        protected bool IsStartedWith(byte[] Start)
        {
            // _ParamContainer must be set before this call. A null or shorter sent frame gives
            // false, and an empty Start gives true for any sent frame.
            byte[] tx = _ParamContainer.TxData;
            if (tx == null || tx.Length < Start.Length)
                return false;
            for (int i = 0; i < Start.Length; i++)
            {
                if (tx[i] != Start[i])
                    return false;
            }
            return true;
        }

        protected string GetTotalTime()
        {
            // The elapsed time is truncated to whole milliseconds, so 1234.7 ms gives "1234ms".
            return ((int)(DateTime.Now - _OpStart).TotalMilliseconds).ToString() + "ms";
        }

        public static object GetObject(string Key)
        {
            // A missing key returns null, as a Hashtable lookup does.
            return _Settings[Key];
        }

        public static void SetObject(string Key, object Val)
        {
            _Settings[Key] = Val;
        }

        public static string CodeToHex(byte[] Data)
        {
            // Formats bytes as hex pairs joined by dashes, so {1, 171} gives "01-AB".
            return BitConverter.ToString(Data);
        }

        public static bool CompareArr(byte[] a, byte[] b)
        {
            // Arrays of different lengths are unequal, two empty arrays are equal, and a null
            // argument throws.
            if (a.Length != b.Length)
                return false;
            for (int i = 0; i < a.Length; i++)
            {
                if (a[i] != b[i])
                    return false;
            }
            return true;
        }
    }
}
