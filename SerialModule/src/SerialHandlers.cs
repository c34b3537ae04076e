/*
 * Carries out the remoting object's requests on ports opened in this process; Hook attaches the
 * handlers to SerialRemotingObject's static events. Ports are opened on demand and kept by name in
 * _PortsHt, each with a ccTalk and a Brasanix protocol. A scan asks both protocols on every listed
 * port for devices and files them by DeviceID in that port's OpenPortInfo. Sends reach a device by
 * DeviceID across all ports, or a port by name. Scans, sends and closes all lock the port's
 * OpenPortInfo, so they take turns on it.
 */
using System;
using System.Collections;
using MSCPLComms;
using SolriNor;
using Validator2;

namespace SerialModule
{
    /// <summary>
    /// The handlers of SerialRemotingObject's events: port scan, sends, the ccTalk relay, port
    /// commands and the settings store.
    /// </summary>
    class SerialHandlers
    {
        /// <summary>
        /// Set as the ccTalk protocol's TimeOut for every scan; it stays so afterwards until
        /// SendCCTalkCommand sets a caller's value.
        /// </summary>
        private const int ScanTimeOut = 100;

        // port name -> OpenPortInfo of each port opened
        private Hashtable _PortsHt = Hashtable.Synchronized(new Hashtable());

        public void Hook()
        {
            SerialRemotingObject.ObjRxEvent += new RunSerialDelegate(ObjRx);
            SerialRemotingObject.CCtalkEventCommand += new SendCCTalkCommandDelegate(SendCCTalkCommand);
            SerialRemotingObject.PortEvent += new RunPortCommand(PortCommand);
            SerialRemotingObject.GetObjEvent += new GetObjectDel(BaseProtocol.GetObject);
            SerialRemotingObject.SetObjEvent += new SetObjectDel(BaseProtocol.SetObject);
        }

        /// <summary>
        /// Results go back in tcp_ds. Any exception, such as Send's for a closed port, becomes
        /// ERROR with its message, and any other command leaves tcp_ds as it came.
        /// </summary>
        private void ObjRx(ref TCP_data_struct tcp_ds, ExecType et, string PortName, bool AttachCheckSum)
        {
            try
            {
                switch (tcp_ds._Command)
                {
                    case TcpCommands.SCAN_ALLPORTS:
                        ScanAllPorts();
                        tcp_ds.AddPorts(_PortsHt, false);
                        break;
                    case TcpCommands.GET_ALLPORTS:
                        tcp_ds.AddPorts(_PortsHt, false);
                        break;
                    case TcpCommands.SEND:
                    case TcpCommands.POLL_ONE_DEVICE:
                        Send(tcp_ds, et, PortName);
                        break;
                }
            }
            catch (Exception ex)
            {
                tcp_ds._ResponseType = (int)ResponseType.ERROR;
                tcp_ds.WriteErrorDescription(ex.Message);
            }
        }

        private void ScanAllPorts()
        {
            foreach (string name in PortsEnum.EnumeratePorts(false))
            {
                OpenPortInfo opi;
                // A port that fails to open is logged and skipped, so the scan goes on with the
                // remaining ports.
                try
                {
                    opi = OpenPort(name);
                }
                catch (Exception ex)
                {
                    Logger.Log(ErrorLevel.WARNING, name + "," + ex.Message);
                    continue;
                }
                lock (opi)
                {
                    // Old entries are dropped. Because the ccTalk scan gives each device a new
                    // DeviceID, an ID a client kept from before no longer resolves, and its
                    // requests fail as unknown.
                    opi.ValidatorsHT.Clear();
                    opi.Port.GetProtocol(ProtocolType.CCTalk).TimeOut = ScanTimeOut;
                    // ccTalk is asked first; a null list adds nothing, and an equal DeviceID
                    // replaces the earlier entry.
                    foreach (ProtocolType pt in new ProtocolType[] { ProtocolType.CCTalk, ProtocolType.Brasanix })
                    {
                        ArrayList lst = opi.Port.GetProtocol(pt).GetValidatorInfo(pt);
                        if (lst == null)
                            continue;
                        foreach (ValidatorInfo vi in lst)
                            opi.ValidatorsHT[vi.DeviceID] = vi;
                    }
                }
            }
        }

        // opens the port, or opens it again, with a ccTalk and a Brasanix protocol on it
        private OpenPortInfo OpenPort(string PortName)
        {
            OpenPortInfo opi = (OpenPortInfo)_PortsHt[PortName];
            // A new port is opened before it is stored, so a failing Open leaves no entry and
            // throws to the caller. Its protocols are not kept here but are reached later through
            // GetProtocol.
            if (opi == null)
            {
                BasePort port = new BasePort(PortName);
                port.Open();
                new CCTalkProtocol(port);
                new ValidatorProtocol(port);
                opi = new OpenPortInfo(port);
                _PortsHt[PortName] = opi;
            }
            lock (opi)
            {
                // An entry whose port PortCommand closed is opened again here.
                if (!opi.Port.IsOpen)
                    opi.Port.Open();
            }
            return opi;
        }

        private bool PortCommand(string PortName, PortCommands pc)
        {
            try
            {
                // Close keeps the entry and its devices, so later sends to them throw the not-open
                // error; other commands, and a Close of an unknown port, still return true.
                if (pc == PortCommands.Open)
                    OpenPort(PortName);
                OpenPortInfo opi = (OpenPortInfo)_PortsHt[PortName];
                if (pc == PortCommands.Close && opi != null)
                {
                    lock (opi)
                        opi.Port.Close();
                }
                return true;
            }
            catch (Exception ex)
            {
                Logger.Log(ErrorLevel.ERROR, PortName + "," + ex.Message);
                return false;
            }
        }

        private ValidatorInfo FindDevice(int DeviceID, out OpenPortInfo opi)
        {
            foreach (OpenPortInfo p in _PortsHt.Values)
            {
                // Keys are DeviceIDs boxed as int, so this int key matches them; the first port
                // holding the ID wins.
                ValidatorInfo vi = (ValidatorInfo)p.ValidatorsHT[DeviceID];
                if (vi != null)
                {
                    opi = p;
                    return vi;
                }
            }
            opi = null;
            return null;
        }

        // SEND and POLL_ONE_DEVICE: through the protocol of the device, or on the named port
        private void Send(TCP_data_struct tcp_ds, ExecType et, string PortName)
        {
            OpenPortInfo opi;
            ValidatorInfo vi = null;
            // On a named port vi stays null, so the data always goes through the Brasanix
            // protocol.
            if (et == ExecType.OnPort)
                opi = (OpenPortInfo)_PortsHt[PortName];
            else
                vi = FindDevice(tcp_ds._IntDeviceID, out opi);
            if (opi == null)
            {
                tcp_ds._ResponseType = (int)ResponseType.ERROR;
                tcp_ds.WriteErrorDescription("Unknown device " + tcp_ds._IntDeviceID + " or port " + PortName);
                return;
            }

            byte[] data = new byte[tcp_ds._TxBuffLen];
            Array.Copy(tcp_ds._TxBuffer, data, data.Length);
            bool ok;
            ResponseType rt;
            lock (opi)
            {
                // a closed port answers ERROR with its name
                if (!opi.Port.IsOpen)
                    throw new InvalidOperationException(opi.Port.PortName + " is not open");
                if (vi != null && vi.ProtType == ProtocolType.CCTalk)
                {
                    // For a ccTalk device, data is [header, data...]; a poll sends the bare simple
                    // poll header 254, and the whole reply frame comes back.
                    if (tcp_ds._Command == TcpCommands.POLL_ONE_DEVICE)
                        data = new byte[] { 254 };
                    ok = ((CCTalkProtocol)opi.Port.GetProtocol(ProtocolType.CCTalk)).Send(vi.Address, ref data);
                    rt = ok ? ResponseType.DATA : ResponseType.ERROR;
                }
                else
                {
                    BaseProtocol prot = opi.Port.GetProtocol(ProtocolType.Brasanix);
                    ok = tcp_ds._Command == TcpCommands.POLL_ONE_DEVICE ? prot.PollDevice() : prot.Send(ref data);
                    // The reply and outcome are taken from the container while the lock is held,
                    // so no other send on this port can overwrite them first; they are taken even
                    // when the call failed.
                    data = prot._ParamContainer.RxData;
                    rt = prot._ParamContainer.ResponseType;
                }
            }
            tcp_ds._ResponseType = (int)rt;
            // The response type goes out even on failure, but the receive buffer and its length
            // are then left as they were.
            if (!ok)
            {
                tcp_ds.WriteErrorDescription("No valid answer from the device");
                return;
            }
            data.CopyTo(tcp_ds._RxBuffer, 0);
            tcp_ds._RxBuffLen = data.Length;
        }

        // the ccTalk relay: bArr is [header, data...] and becomes the whole reply frame
        private ResponseType SendCCTalkCommand(int DevID, int TimeOut, ref byte[] bArr, bool ValraranDeviceOnly, out string ErrorDescription)
        {
            OpenPortInfo opi;
            ValidatorInfo vi = FindDevice(DevID, out opi);
            ErrorDescription = null;
            if (vi == null || vi.ProtType != ProtocolType.CCTalk)
            {
                ErrorDescription = "No ccTalk device " + DevID;
                return ResponseType.ERROR;
            }
            try
            {
                lock (opi)
                {
                    CCTalkProtocol cp = (CCTalkProtocol)opi.Port.GetProtocol(ProtocolType.CCTalk);
                    // The caller's time-out is left on the port's shared ccTalk protocol after
                    // this call.
                    cp.TimeOut = TimeOut;
                    if (!cp.Send(vi.Address, ref bArr))
                    {
                        ErrorDescription = "No valid reply from device " + DevID;
                        return ResponseType.ERROR;
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorDescription = ex.Message;
                return ResponseType.ERROR;
            }
            return ResponseType.DATA;
        }
    }
}
