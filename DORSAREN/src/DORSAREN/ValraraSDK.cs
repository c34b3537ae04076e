/*
 * Builds and runs the SDK's set of devices. SDKStart starts the serial module and asks it to scan
 * every port. For each ccTalk device found, it reads the equipment category (header 245) to choose
 * the device class. StartPollingAllDevices then starts one background loop that polls every
 * PollableDevice about every 200 ms. Events and errors go through RaiseEvent, which uses the
 * form's Invoke once it has a handle and calls directly otherwise. Polling and lookups iterate
 * snapshot arrays from GetAllDevices, not the live list.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using SolriNor;

namespace DORSAREN
{
    /// <summary>
    /// The SDK's core: finds the devices through the serial module, polls them, and raises the
    /// events on the thread of the form it was given once the form has a handle.
    /// </summary>
    public class ValraraSDK
    {
        /// <summary>
        /// The reply wait passed with every ccTalk request, both here and from
        /// BaseDevice.SendCommand.
        /// </summary>
        internal const int TimeOut = 500;
        private const int PollInterval = 200;

        private Form _Form;
        private SerialRemotingObject _Remote;
        /// <summary>
        /// SDKStart writes this list while the poll thread and callers read it. The Synchronized
        /// wrapper guards single operations, and GetAllDevices copies the list before any loop.
        /// </summary>
        private ArrayList _Devices = ArrayList.Synchronized(new ArrayList());
        private SDKEventWriter _EventWriter = new SDKEventWriter(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SDKEvents.log"));
        private Thread _PollThread = null;

        public event CoinOrNoteEventDelegate CoinOrNoteEvent;
        public event SDKError_Delegate ErrorEvent;

        public ValraraSDK(Form form)
        {
            _Form = form;
        }

        internal SerialRemotingObject Remote
        {
            get { return _Remote; }
        }

        /// <summary>
        /// Asks the serial module for a full scan of the ports and makes one device object per
        /// ccTalk device, by its equipment category.
        /// </summary>
        public void SDKStart()
        {
            // Clearing first makes a repeated SDKStart rebuild the list instead of appending
            // duplicates.
            _Devices.Clear();
            try
            {
                SerialModuleLauncher.LaunchSerialModule();
                LogInterProc.GetClientChannel();
                _Remote = RemoteHelper.CreateRemoteObject();

                TCP_data_struct tcp_ds = new TCP_data_struct();
                tcp_ds._Command = TcpCommands.SCAN_ALLPORTS;
                // ExecuteCommand fills tcp_ds by ref with the port count and each port's device
                // info.
                _Remote.ExecuteCommand(ref tcp_ds);

                for (int i = 0; i < tcp_ds._PortCount; i++)
                {
                    TcpPortInfo tpi = tcp_ds.TcpPortInfo[i];
                    if (tpi.CCTalkSupported == 0)
                        continue;
                    foreach (TcpValidInfo tvi in tpi._ValidInfoArr)
                    {
                        DeviceInfo di = new DeviceInfo();
                        // The product code is cut at the first ';', so "ABC;123" becomes "ABC".
                        di.ProductCode = TCP_data_struct.GetStringFromByteArray(tvi.ProdCode).Split(';')[0];
                        // int.Parse throws on a non-numeric serial. That ends the whole scan in
                        // the catch below and keeps only the devices already added.
                        di.SerialNumber = int.Parse(TCP_data_struct.GetStringFromByteArray(tvi.SerialNum));
                        di.DeviceID = tvi.DeviceID;
                        AddDevice(di);
                    }
                }
                Log(LogLevel.info, "SDKStart: " + _Devices.Count + " devices");
            }
            catch (Exception ex)
            {
                // Any failure, from launching the module to parsing a serial, is logged and raised
                // as ErrorEvent with code -1.
                AddError("SDKStart: " + ex.Message);
            }
        }

        // the text of a ccTalk reply, or "" without one
        private string RequestText(int DeviceID, byte Header)
        {
            byte[] bArr = new byte[] { Header };
            string err;
            if (_Remote.SendCCTalkCommand(DeviceID, TimeOut, ref bArr, false, out err) != MSCPLComms.ResponseType.DATA)
                return "";
            // Takes bytes 4 up to the checksum, that is, the data part of the reply frame.
            return Encoding.ASCII.GetString(bArr, 4, bArr.Length - 5);
        }

        private void AddDevice(DeviceInfo di)
        {
            BaseDevice dev;
            // The category text must match exactly. Any other answer, including "" when the device
            // does not reply, skips the device.
            string category = RequestText(di.DeviceID, 245);
            if (category == "Coin Acceptor")
            {
                dev = new CoinValidator(this);
                dev.DeviceType = "Validator";
            }
            else if (category == "Bill Validator")
            {
                dev = new NoteReader(this);
                dev.DeviceType = "NoteReader";
            }
            else if (category == "Payout")
            {
                // A payout device whose manufacturer id starts with AZK, in any letter case, gets
                // the manufacturer-specific hopper class. All others get Hopper.
                if (RequestText(di.DeviceID, (byte)DeviceCommandTypes.GetManufactureID).ToUpper().StartsWith("AZK"))
                    dev = new AzkoyenHopper(this);
                else
                    dev = new Hopper(this);
                dev.DeviceType = "Hopper";
            }
            else
                return;

            dev._ProductCode = di.ProductCode;
            dev.SerialNumber = di.SerialNumber;
            dev._DeviceID = di.DeviceID;
            // The id and serial must be set before IniDevice, because its commands are addressed
            // by _DeviceID and logged with the serial.
            dev.IniDevice();
            _Devices.Add(dev);
        }

        public BaseDevice[] GetAllDevices()
        {
            return (BaseDevice[])_Devices.ToArray(typeof(BaseDevice));
        }

        public BaseDevice GetDeviceBySerialNumber(int SerialNumber)
        {
            foreach (BaseDevice dev in GetAllDevices())
            {
                if (dev.SerialNumber == SerialNumber)
                    return dev;
            }
            return null;
        }

        public void StartPollingAllDevices()
        {
            foreach (BaseDevice dev in GetAllDevices())
            {
                if (dev is PollableDevice)
                    ((PollableDevice)dev).StartPolling();
            }
            // Each call restarts polling on every device. This check keeps a second call from
            // starting another loop.
            if (_PollThread != null)
                return;
            _PollThread = new Thread(new ThreadStart(PollLoop));
            _PollThread.IsBackground = true;
            _PollThread.Start();
        }

        private void PollLoop()
        {
            for (;;)
            {
                try
                {
                    // Polling waits until the form has a handle, so events raised during a poll
                    // can go through Invoke. With no form it polls at once.
                    if (_Form == null || _Form.IsHandleCreated)
                    {
                        foreach (BaseDevice dev in GetAllDevices())
                        {
                            if (dev is PollableDevice)
                                ((PollableDevice)dev).Poll();
                        }
                    }
                }
                catch (Exception ex)
                {
                    // An exception from one device ends that round for all devices. The loop logs
                    // it and tries again after the pause.
                    Log(LogLevel.error, "Poll: " + ex.Message);
                }
                Thread.Sleep(PollInterval);
            }
        }

        private void RaiseEvent(Delegate handlers, params object[] args)
        {
            if (handlers == null)
                return;
            // Invoke blocks the calling poll thread until the form's thread has run the handlers.
            if (_Form != null && _Form.IsHandleCreated)
                _Form.Invoke(handlers, args);
            else
                handlers.DynamicInvoke(args);
        }

        // raises CoinOrNoteEvent and the device's own event
        internal void RaiseCoinOrNoteEvent(CoinOrNoteEventDelegate DeviceEvent, string DeviceType, int SerNumber, int Category, string CCTalkName, double CurrencyValue, Status stat)
        {
            Log(LogLevel.info, DeviceType + " #" + SerNumber + "," + Category + "," + CCTalkName + "," + CurrencyValue + "," + stat);
            RaiseEvent(CoinOrNoteEvent, DeviceType, SerNumber, Category, CCTalkName, CurrencyValue, stat);
            // The general event goes first, then the device's own delegate, both with the same
            // arguments.
            RaiseEvent(DeviceEvent, DeviceType, SerNumber, Category, CCTalkName, CurrencyValue, stat);
        }

        public void AddError(string Message)
        {
            Log(LogLevel.error, Message);
            RaiseEvent(ErrorEvent, -1, Message);
        }

        public void Log(LogLevel level, string text)
        {
            // Each log line is the timestamp, level and text joined by commas.
            _EventWriter.Write(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + "," + level + "," + text);
        }
    }
}
