/*
 * Runs request/reply exchanges with a validator device over a BasePort. Send attaches a checksum
 * and transmits through SendFrame: the first byte goes with mark parity, then a short one-shot
 * wake timer delay, then the rest with space parity. Send then blocks on _RxCompleteEvent.
 * ProcessRxData sets that event once the byte count matches ExpectedResponseLength or exceeds 35,
 * and the periodic poll timer sets it after more than _RxGapTicks silent ticks. One-byte replies
 * map to response codes, with BUSY causing a pause and a resend; longer replies succeed only when
 * the checksum passes. GetValidatorInfo parses identity fields from the serial-number reply, and
 * old software revisions get a longer timeout.
 */
using System;
using System.Text;
using MSCPLComms;
using System.Threading;
using Multimedia;
using System.Collections;

namespace Validator2
{
    [Serializable]

    class ValidatorProtocol : BaseProtocol
    {
        /// <summary>
        /// Milliseconds passed to WaitOne; GetValidatorInfo restores this before every identity
        /// request.
        /// </summary>
        private const int DefaultTimeOut = 200;
        /// <summary>
        /// Chosen when the parsed revision is below 390, including when it cannot be parsed and
        /// stays -1.
        /// </summary>
        private const int LegacyTimeOut = 1000; 

        byte[] _LastTxFrame;      
        /// <summary>
        /// Periodic timer whose ticks measure the silence after the last received chunk.
        /// </summary>
        private Multimedia.Timer _PollTimer;
        private Multimedia.Timer _WakeTimer = null;
        /// <summary>
        /// Advances only while _LastRxTick is not -1, so it counts only during an active reception.
        /// </summary>
        private long _TickCount = 0;

        /// <summary>
        /// -1 means nothing has arrived for the current frame, which also freezes _TickCount.
        /// </summary>
        private long _LastRxTick = -1;
        private ManualResetEvent _WakeEvent = new ManualResetEvent(false);


        /// <summary>
        /// Read through MainOperationTimeOut, so it bounds both the reply wait and the wake wait.
        /// </summary>
        private int _OperationTimeOut = DefaultTimeOut;

        /// <summary>
        /// Resolved on the first Send and then kept, so the gap setting is chosen once.
        /// </summary>
        private MachineType _MachineType = MachineType.not_determined;

        /// <summary>
        /// Silent poll ticks tolerated after the last byte before reception counts as complete;
        /// Send sets 30 with the dongle setting and 10 without.
        /// </summary>
        int _RxGapTicks = 10;

        /// <summary>
        /// Set when the frame is exactly the single byte 0x08, which adds a 100 ms sleep after an
        /// AK, NAK or RETRANSMIT reply.
        /// </summary>
        bool _PauseAfterAck = false;

        /// <summary>
        /// The poll timer starts here, so ticks run from construction; the wake timer is only
        /// started per frame by WaitForWake.
        /// </summary>
        public ValidatorProtocol(BasePort sp) : base(sp)
        {
            ProtType = ProtocolType.Brasanix;
         

            _WakeTimer = new Multimedia.Timer();
            _WakeTimer.Tick += new EventHandler(Wake);
            _WakeTimer.Resolution = 1;
            _WakeTimer.Period = 3;
            _WakeTimer.Mode = TimerMode.OneShot;
            _WakeTimer.Disposed += new EventHandler(WakeTimer_Disposed);

            this._ParamContainer = new BrasanixParamContainer();



            _PollTimer = new Multimedia.Timer();
            _PollTimer.Tick += new EventHandler(PollTimer_Tick);
            _PollTimer.Disposed += new EventHandler(PollTimer_Disposed);
            _PollTimer.Mode = TimerMode.Periodic;
            _PollTimer.Period = 5;
            _PollTimer.Resolution = 1;
            _PollTimer.Start();

        }

        protected override int MainOperationTimeOut
        {
            get
            {
                return _OperationTimeOut;
            }
        }

        /// <summary>
        /// The getter returns MainOperationTimeOut and the setter stores nothing.
        /// </summary>
        public override int TimeOut
        {
            get
            {
               
                return MainOperationTimeOut;
            }
            set
            {

                if (value == -1)
                {
                   
                    
                }
            }
        }
   

        public override byte[] RequestSerNumberCmd
        {
            get
            {
              
                // Checksum is not included here; Send attaches it through the parameter container.
                byte[] ret = new byte[] { 0x0F, 0x00 };
                return ret;
            }
        }

        /// <summary>
        /// Nulling the field lets Dispose skip a timer that has already been disposed.
        /// </summary>
        void WakeTimer_Disposed(object sender, EventArgs e)
        {
            _WakeTimer = null;
          
        }

        void Wake(object sender, EventArgs e)
        {
           
            _WakeEvent.Set();

        }
        void PollTimer_Disposed(object sender, EventArgs e)
        {
            _PollTimer = null;

        }

        /// <summary>
        /// A result of -1 never equals BytesReceived, so those replies complete only by the 35-byte
        /// cap, the silence gap or the timeout.
        /// </summary>
        public override int ExpectedResponseLength
        {
            get
            {


                if (this.IsStartedWith(new byte[] { 0x0F, 0x00 }))
                    return 34;
                else if (this.IsStartedWith(new byte[] { 0x08 }))
                    return 1;
                else if (IsStartedWith(new byte[] { 0x0F, 0xFF, 0x04, 0x03 }))
                    return -1;
            



            else
                return -1;

            }
        }

        /// <summary>
        /// Example: with _RxGapTicks 10 and the last chunk at tick 100, the event is set on tick
        /// 111, because 11 &gt; 10.
        /// </summary>
        void PollTimer_Tick(object sender, EventArgs e)
        {
		
            if (_LastRxTick == -1) return;
            _TickCount++;
            long ticksSinceRx = _TickCount - _LastRxTick;
		
            if (ticksSinceRx > _RxGapTicks)
            {
                _RxCompleteEvent.Set();
                
            }
        }

        /// <summary>
        /// Send replaces cmd with the reply, but only the success flag is returned here.
        /// </summary>
        public override bool PollDevice()
        {
            byte[] cmd = RequestSerNumberCmd;

            return Send(ref cmd);

        }

        public override ArrayList GetValidatorInfo(ProtocolType c)
        {

            try
            {
                byte[] cmd = RequestSerNumberCmd;
                // Resets any earlier legacy timeout so every identification starts with the
                // default wait.
                _OperationTimeOut = DefaultTimeOut;
               
                bool b = Send(ref cmd);

               
                // False covers a timeout, a bad checksum and any single-byte reply other than AK,
                // NAK or RETRANSMIT.
                if (b == false) return null;
                else
                {
                    ArrayList lst = new ArrayList();
                    ValidatorInfo ti = new ValidatorInfo();
                    byte[] byPn = new byte[12];
                    byte[] byNm = new byte[3];
                    byte[] byCfg = new byte[8];
                    byte[] byDate = new byte[4];

                    // cmd now holds the reply. A busy rejection yields { 0xff }, which is shorter
                    // than 3 bytes, so an empty list is returned.
                    if (cmd == null || cmd.Length < 3)
                    {
                        return lst;
                    }


                    // Reply layout read here: bytes 0–2 product code, 3–14 serial, 15–22 config,
                    // 27–28 revision. A reply shorter than 29 bytes throws and ends in the outer
                    // catch returning null.
                    for (int i = 0; i < 3; i++)
                    {
                        byNm[i] = cmd[i];
                    }
                    string Nm = Encoding.ASCII.GetString(byNm);
                    ti.ProductCode = Nm;

                    ti.ProtType = c;

                    for (int i = 0; i < 12; i++)
                    {
                        byPn[i] = cmd[i + 3];
                    }
                    ti.SerialNumber = Encoding.ASCII.GetString(byPn);
                    // For example "000012345678" becomes "12345678".
                    ti.SerialNumber = ti.SerialNumber.TrimStart('0');

                    for (int i = 15; i < 23; i++)
                    {
                        byCfg[i - 15] = cmd[i];
                    }
                    ti.ConfigNumber = Encoding.ASCII.GetString(byCfg);

                    // Each nibble becomes an ASCII digit by adding 48; bytes 0x03 0x95 give
                    // "0395". A nibble above 9 gives a non-digit and the parse below fails.
                    byDate[0] = (byte)((cmd[27] >> 4) + 48);
                    byDate[1] = (byte)((cmd[27] & 0xf) + 48);

                    byDate[2] = (byte)((cmd[28] >> 4) + 48);
                    byDate[3] = (byte)((cmd[28] & 0xf) + 48);

                    ti.SoftwareRevision = Encoding.ASCII.GetString(byDate);
                    ti.GenerateDeviceID();
                    lst.Add(ti);

                    // "0395" parses to 395 and keeps the default timeout, while "0389" gives 389
                    // and selects LegacyTimeOut.
                    int blrDate = -1;

                    try
                    {
                        blrDate = int.Parse(ti.SoftwareRevision);
                    }
                    catch (Exception)
                    {

                        Logger.Log(ErrorLevel.INFO, Port.PortName + StringDecoder.Decode(""));
                    }
                    if (blrDate < 390)
                    {
                        _OperationTimeOut = LegacyTimeOut;
                    }


                    Logger.Log(ErrorLevel.INFO, this.Port.PortName + StringDecoder.Decode(""));

                    return lst;
                }
            }
            catch (Exception ex)
            {
                Logger.Log(ErrorLevel.INFO, this.Port.PortName + StringDecoder.Decode("") + ex.Message);
                return null;
            }
        }



        /// <summary>
        /// success is false only for unrecognized bytes, which map to ERROR; every listed code is
        /// logged with the elapsed time.
        /// </summary>
        private ResponseType ProtResponseToResponseType(byte b, out bool success)
        {
            success = true;

            ResponseType ret;
            switch (b)
            {
                case 0x0:
                #region Response

                    ret = ResponseType.AK;
                    Logger.Log(ErrorLevel.INFO, StringDecoder.Decode("TgBhAG0AYQAgAEEASwAsAA==") + GetTotalTime());


                    break;
                #endregion

                case 0xAA:
                #region Response

                    ret = ResponseType.RETRANSMIT;
                    Logger.Log(ErrorLevel.INFO, StringDecoder.Decode("TgBhAG0AYQAgAFIARQBUAFIAQQBOAFMATQBJAFQALAA=") + GetTotalTime());
                    break;

                #endregion

                case 0xFF:
                #region Response

                    ret = ResponseType.NAK;
                    Logger.Log(ErrorLevel.INFO, StringDecoder.Decode("TgBhAG0AYQAgAE4AQQBLACwA") + GetTotalTime());
                    break;

                #endregion


                case 0xbb:
                #region Response

                    ret = ResponseType.BUSY;
                    Logger.Log(ErrorLevel.INFO, StringDecoder.Decode("TgBhAG0AYQAgAEIAVQBTAFkALAA=") + GetTotalTime());

                    break;

                #endregion

                case 0xcc:
                #region Response

                    ret = ResponseType.BAD_PARAM;
                    Logger.Log(ErrorLevel.INFO, StringDecoder.Decode("TgBhAG0AYQAgAEIAQQBEAF8AUABBAFIAQQBNACwA") + GetTotalTime());
                    break;

                #endregion

                default:
                #region Response

                    ret = ResponseType.ERROR;

                    success = false;
                    break;
                #endregion

            }
            return ret;


        }


        /// <summary>
        /// Returns true with txbytes replaced by the reply for AK, NAK, RETRANSMIT or a
        /// checksum-valid data frame. Returns false on timeout, other single-byte codes or a bad
        /// checksum, and txbytes stays null on timeout.
        /// </summary>
        public override bool Send(ref byte[] txbytes)
        {

            // Only when the environment variable is set does the dongle setting change
            // _RxGapTicks; otherwise it keeps its initial 10.
            if (_MachineType == MachineType.not_determined)
            {
                String OSArchitecture = Environment.GetEnvironmentVariable(StringDecoder.Decode(""));
                if (OSArchitecture != null)
                {
                    _MachineType = MachineType.m64_bit;

                    SettingsHolder s = (SettingsHolder)GetObject(StringDecoder.Decode(""));
                    if (s._UserSettingsHolder.UseUsbDongle)
                    {
                  

                        _RxGapTicks = 30;
                        Logger.Log(ErrorLevel.INFO, StringDecoder.Decode("LABOAGEAbQBhACwARABvAG4AZwBsAGUARABlAHAAZQBuAGQAZQBuAHQAVABpAG0AZQBQAGEAcgBhAG0AIAA9ACAAMwAwAA=="));
                    }
                    else
                    {
                        _RxGapTicks = 10;

                        Logger.Log(ErrorLevel.INFO, StringDecoder.Decode("LABOAGEAbQBhACwARABvAG4AZwBsAGUARABlAHAAZQBuAGQAZQBuAHQAVABpAG0AZQBQAGEAcgBhAG0AIAA9ACAAMQAwAA=="));
                    }


                }
                else
                {
                    _MachineType = MachineType.m32_bit;
                }
            }



          
            _PauseAfterAck = false;



            // A reentrant call transmits nothing and returns true with { 0xff }, so callers must
            // check ResponseType for BUSY.
            if (Busy)
            {
                Logger.Log(ErrorLevel.WARNING, StringDecoder.Decode("") + GetTotalTime());
                _ParamContainer.StatusContainer.stat = Status.BUSY;
                _ParamContainer.ResponseType = ResponseType.BUSY;
           
                txbytes = new byte[] { 0xff };
                return true;
            }

            Busy = true;


            string szPortName = Port.PortName;


            // TxData keeps the frame without its checksum.
            _ParamContainer.TxData = (byte[])txbytes.Clone();
            Logger.Log(ErrorLevel.INFO, szPortName + StringDecoder.Decode("ACAALQAgAA==") + txbytes.Length.ToString() + StringDecoder.Decode("LAA=") + BaseProtocol.CodeToHex(txbytes));
            if (BaseProtocol.CompareArr(txbytes, new byte[] { 0x08 }))
            {
                _PauseAfterAck = true;

            }

            byte[] TheBuffer = (byte[])txbytes.Clone();

            _LastTxFrame = (byte[])txbytes.Clone();
            // txbytes is cleared so a caller never gets its request back as a reply.
            TheBuffer = _ParamContainer.AttachCheckSum(TheBuffer);
            txbytes = null;



            // The loop repeats only while the device answers BUSY; every other outcome returns or
            // breaks to the checksum check.
            for (; ; )
            {




                _OpStart = System.DateTime.Now;



                // Clearing the event and counters first keeps signals or bytes from an earlier
                // exchange from completing this one.
                _RxCompleteEvent.Reset();
                
                BytesReceived = 0;

                _ParamContainer.StatusContainer.stat = Status.ERROR;

                // Freezes gap timing until the first byte arrives, so a silent device ends only by
                // the WaitOne timeout.
                _LastRxTick = -1;
                try
                {
                    SendFrame(TheBuffer);
                }
                catch
                {
                    // Busy must be cleared before rethrowing, or every later Send would be
                    // rejected as busy.
                    Busy = false;
                    throw;
                }
                bool rxComplete = _RxCompleteEvent.WaitOne(MainOperationTimeOut, false);

                // Stops the tick counter so late bytes don't start a stale gap measurement.
                _LastRxTick = -1;


                // When nothing arrived, RxData keeps whatever it held before.
                if (BytesReceived > 0)
                {
                    _ParamContainer.RxData = new byte[BytesReceived];

                    Array.Copy(RxBuf, _ParamContainer.RxData, BytesReceived);

                }


                if (rxComplete == false)
                {
                    _ParamContainer.StatusContainer.stat = Status.TIMEOUT;
                    _ParamContainer.ResponseType = ResponseType.ERROR;
                    LogStatus(BytesReceived.ToString() + StringDecoder.Decode("LAA=") + rxComplete.ToString() + StringDecoder.Decode("LAA="));
                    if (BytesReceived > 0)
                    {
                        // Partial replies are followed by a single 0x00 byte and a 10 ms pause.
                        DataRecoverable();

                    }


                    Busy = false;
                    return false;
                }

                if (BytesReceived == 1)
                {
                    bool success;
                    _ParamContainer.ResponseType = ProtResponseToResponseType(RxBuf[0], out success);



                    if (_ParamContainer.ResponseType == ResponseType.BUSY)
                    {
                        _ParamContainer.StatusContainer.stat = Status.BUSY;
                        // Waits 0x1e (30) ms, then resends the same checksummed frame with no
                        // retry limit.
                        Thread.Sleep(0x1e);
                        continue;

                    }
                    else
                    {

                        // Status is OK for every classified byte, even BAD_PARAM or ERROR, which
                        // still return false below.
                        _ParamContainer.StatusContainer.stat = Status.OK;
                        txbytes = _ParamContainer.RxData;
                        Busy = false;

                        if (_ParamContainer.ResponseType == ResponseType.AK
                            || _ParamContainer.ResponseType == ResponseType.NAK
                            || _ParamContainer.ResponseType == ResponseType.RETRANSMIT
                            )
                        {
                            if (_PauseAfterAck)
                            {
                                Thread.Sleep(100);


                            }

                            return true;

                        }
                        else
                        {
                            return false;

                        }


                    }
                }

                // Multi-byte replies leave the loop for checksum validation.
                break;
            }



            if (_ParamContainer.IsCheckSumOK)
            {
                txbytes = _ParamContainer.RxData;
                _ParamContainer.ResponseType = ResponseType.DATA;
                _ParamContainer.StatusContainer.stat = Status.OK;
             
                    // A valid data frame is also followed by the 0x00 byte and a 10 ms pause.
                    DataRecoverable();

                Busy = false;
                return true;
            }
            else
            {
                _ParamContainer.ResponseType = ResponseType.ERROR;
                _ParamContainer.StatusContainer.stat = Status.ERROR;

                Busy = false;
                return false;

            }

        }

        /// <summary>
        /// Statuses without a case, such as TIMEOUT or BUSY, are logged at ERROR level.
        /// </summary>
        private void LogStatus(string s)
        {
            string ast = Port.PortName + StringDecoder.Decode("LAA=") + s;
            ErrorLevel el = ErrorLevel.ERROR;
            switch (_ParamContainer.StatusContainer.stat)
            {
                case Status.ERROR:
                    el = ErrorLevel.ERROR;
                    break;
                case Status.INFO:
                    el = ErrorLevel.INFO;
                    break;
                case Status.OK:
                    el = ErrorLevel.INFO;
                    break;


            }

            string ls = ast + StringDecoder.Decode("LABOAGEAbQBhAC4AUwBlAG4AZAAoACkALABDAG8AbQBwAGwAZQB0AGUAOgAgAHMAdABhAHQAdQBzAC0A") + _ParamContainer.StatusContainer.stat.ToString() + StringDecoder.Decode("LAA=") + GetTotalTime();
            Logger.Log(el, ls);
        }

        private void DataRecoverable()
        {

            Port.SendRaw(new byte[] { 0x0 });
            Thread.Sleep(10);
        }

        /// <summary>
        /// Appends each chunk at BytesReceived and restarts the gap measurement. Example: for a
        /// 34-byte expected reply, chunks of 20 and 14 bytes reach 34 and set the event at once.
        /// </summary>
        internal override void ProcessRxData(byte[] RxData)
        {


            lock (this)
            {

                // Updated before the data check, so even an empty call restarts the silence gap.
                _LastRxTick = _TickCount;

                if (RxData != null && RxData.Length > 0)
                {

                    int len = RxData.Length;
                    Array.Copy(RxData, 0, RxBuf, BytesReceived, len);
                    BytesReceived += len;
                }


                if (ExpectedResponseLength == BytesReceived
                    || BytesReceived > 35
                    )
                {
                    // Stopping tick counting keeps the poll timer from signalling again for this
                    // frame.
                    _LastRxTick = -1;
                    _RxCompleteEvent.Set();
                    
                }
            }
        }

        /// <summary>
        /// Normally returns when the one-shot timer fires after its period of 3;
        /// MainOperationTimeOut caps the wait otherwise.
        /// </summary>
        private void WaitForWake()
        {
            _WakeEvent.Reset();
            _WakeTimer.Start();
            _WakeEvent.WaitOne(MainOperationTimeOut, false);
        }

        /// <summary>
        /// d must hold at least one byte; a one-byte frame sends an empty remainder after the
        /// pause.
        /// </summary>
        protected void SendFrame(byte[] d)
        {



            Port.SetProtocolType(ProtocolType.Brasanix);
            Port.SetParity(ParityUsb.Mark);
            byte[] t = new byte[1];
            t[0] = d[0];
            Port.SendRaw(t);


            WaitForWake();


            Port.SetParity(ParityUsb.Space);
            byte[] rd = new byte[d.Length - 1];
            Array.Copy(d, 1, rd, 0, rd.Length);
            Port.SendRaw(rd);



        }




        /// <summary>
        /// Each dispose is wrapped separately so a failure on the poll timer still lets the wake
        /// timer be disposed.
        /// </summary>
        override public void Dispose()
        {
            if (_PollTimer != null)
            {
                try
                {
                    _PollTimer.Dispose();
                }
                catch
                {
                }
            }
            if (_WakeTimer != null)
            {
                try
                {
                    _WakeTimer.Dispose();
                }
                catch
                {
                }
            }

        }

    }
}
