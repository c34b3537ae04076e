/*
 * Owns one serial port and feeds its incoming bytes to one protocol at a time. Each BaseProtocol
 * registers itself through AddProtocol. The first one registered becomes active, and
 * SetProtocolType switches to another by type. Open starts a background reader thread that polls
 * with a short read time-out and passes each chunk to the protocol active at that moment. Close
 * closes the port, which ends that loop, and then waits for the thread.
 */
using System;
using System.Collections;
using System.IO.Ports;
using System.Threading;

namespace MSCPLComms
{
    /// <summary>
    /// A serial port shared by the protocols made on it. A reader thread hands the bytes it
    /// receives to the active protocol (Mono raises no DataReceived).
    /// </summary>
    public class BasePort
    {
        private SerialPort _SerialPort;
        private ArrayList _Protocols = new ArrayList();
        private BaseProtocol _ActiveProtocol = null;
        private Thread _ReaderThread = null;

        public BasePort(string PortName)
        {
            _SerialPort = new SerialPort(PortName, 9600, Parity.None, 8, StopBits.One);
            // A 20 ms read time-out keeps ReadLoop from blocking for long, so it soon sees the
            // port closed.
            _SerialPort.ReadTimeout = 20;
        }

        public string PortName
        {
            get { return _SerialPort.PortName; }
        }

        public bool IsOpen
        {
            get { return _SerialPort.IsOpen; }
        }

        public void Open()
        {
            _SerialPort.Open();
            // Bytes already in the input buffer are dropped before the reader thread starts.
            _SerialPort.DiscardInBuffer();
            _ReaderThread = new Thread(new ThreadStart(ReadLoop));
            _ReaderThread.IsBackground = true;
            _ReaderThread.Start();
        }

        public void Close()
        {
            _SerialPort.Close();
            // Close is called first so the loop's IsOpen check fails and Join can return.
            if (_ReaderThread != null)
                _ReaderThread.Join();
        }

        internal void AddProtocol(BaseProtocol p)
        {
            _Protocols.Add(p);
            if (_ActiveProtocol == null)
                _ActiveProtocol = p;
        }

        public BaseProtocol GetProtocol(ProtocolType pt)
        {
            foreach (BaseProtocol p in _Protocols)
            {
                if (p.ProtType == pt)
                    return p;
            }
            return null;
        }

        public void SetProtocolType(ProtocolType pt)
        {
            // An unknown type leaves no active protocol, and received bytes are then dropped. Only
            // CCTalk resets parity to None. Other types keep the parity last set by SetParity.
            _ActiveProtocol = GetProtocol(pt);
            if (pt == ProtocolType.CCTalk)
                _SerialPort.Parity = Parity.None;
        }

        public void SetParity(ParityUsb p)
        {
            // Any value other than Mark selects Space parity.
            _SerialPort.Parity = (p == ParityUsb.Mark) ? Parity.Mark : Parity.Space;
        }

        public void SendRaw(byte[] Data)
        {
            _SerialPort.Write(Data, 0, Data.Length);
        }

        private void ReadLoop()
        {
            byte[] buf = new byte[256];
            while (_SerialPort.IsOpen)
            {
                try
                {
                    int n = _SerialPort.Read(buf, 0, buf.Length);
                    // Each read becomes its own array of exactly n bytes, so one frame may reach
                    // the protocol split over several calls.
                    byte[] rx = new byte[n];
                    Array.Copy(buf, rx, n);
                    // The active protocol is read once per chunk, so a switch on another thread
                    // applies from the next chunk.
                    BaseProtocol p = _ActiveProtocol;
                    if (p != null)
                        p.ProcessRxData(rx);
                }
                catch (TimeoutException)
                {
                }
                catch (Exception ex)
                {
                    // Errors while the port is open are logged. Once Close has run they are
                    // ignored, and the loop ends at the IsOpen check.
                    if (_SerialPort.IsOpen)
                        Logger.Log(ErrorLevel.ERROR, PortName + "," + ex.Message);
                }
            }
        }
    }
}
