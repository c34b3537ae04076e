/*
 * Talks to the serial module directly through a SerialRemotingObject, one level below the SDK.
 * Ports sends a port command and returns its port info. DeviceID turns a product code from that
 * info into the device ID that the send and poll commands need. The tests cover scanning, raw
 * ccTalk and Brasanix frames, remote values, closing and reopening ports, and the errors for
 * unknown or silent devices. Closed ports are reopened within the same test, because the Chain
 * collection shares one chain with SDKTests.
 */
using System;
using System.Text;
using MSCPLComms;
using SolriNor;
using Xunit;

namespace Tests
{
    [Collection("Chain")]
    public class SerialModuleTests
    {
        private readonly ChainFixture _Chain;
        /// <summary>
        /// xUnit builds a new test-class instance for each test, so every test gets its own remote
        /// object.
        /// </summary>
        private readonly SerialRemotingObject _Remote = RemoteHelper.CreateRemoteObject();

        public SerialModuleTests(ChainFixture chain)
        {
            _Chain = chain;
        }

        internal TcpPortInfo[] Ports(TcpCommands cmd)
        {
            TCP_data_struct tcp_ds = new TCP_data_struct();
            tcp_ds._Command = cmd;
            // The struct goes in by ref, and the reply's port list is read back from the same
            // struct.
            _Remote.ExecuteCommand(ref tcp_ds);
            return tcp_ds.TcpPortInfo;
        }

        /// <summary>
        /// Matches the product code followed by ";", so "MS3" finds "MS3;0412" but not a longer
        /// code that merely begins with MS3. Ports are searched in order and the first hit wins. -1
        /// means no device matched.
        /// </summary>
        internal static int DeviceID(TcpPortInfo[] ports, string productCode)
        {
            foreach (TcpPortInfo tpi in ports)
                foreach (TcpValidInfo tvi in tpi._ValidInfoArr)
                    if (TCP_data_struct.GetStringFromByteArray(tvi.ProdCode).StartsWith(productCode + ";"))
                        return tvi.DeviceID;
            return -1;
        }

        private static string Serial(TcpPortInfo tpi, int i)
        {
            return TCP_data_struct.GetStringFromByteArray(tpi._ValidInfoArr[i].SerialNum);
        }

        [Fact]
        public void ScanAllPorts_FindsTheDevicesOnEachPort()
        {
            TcpPortInfo[] ports = Ports(TcpCommands.SCAN_ALLPORTS);

            Assert.Equal(2, ports.Length);
            TcpPortInfo cct = ports[0], nsp = ports[1];
            Assert.Equal(_Chain.CCTalk.HostPath, cct.GetPortName());
            Assert.Equal(1, cct.CCTalkSupported);
            Assert.Equal(0, cct.NamaSupported);
            // The ccTalk port carries four devices and the other port one. ccTalk and the other
            // protocol are each reported on only one port.
            Assert.Equal(4, cct.ValCnt);
            Assert.Equal(1, nsp.NamaSupported);
            Assert.Equal(0, nsp.CCTalkSupported);
            Assert.Equal("MS3;0412", TCP_data_struct.GetStringFromByteArray(nsp._ValidInfoArr[0].ProdCode));
            Assert.Equal("778899", Serial(nsp, 0));
            Assert.Equal(ValType.QL3, nsp._ValidInfoArr[0].ValidType);
            int coin = Array.FindIndex(cct._ValidInfoArr, v => v.DeviceID == DeviceID(ports, "SP-2"));
            // The serial number of the ccTalk validator is reported as the decimal text of
            // 0x563412.
            Assert.Equal((0x563412).ToString(), Serial(cct, coin));
            Assert.Equal(ValType.SP2, cct._ValidInfoArr[coin].ValidType);
            Assert.NotEqual(-1, DeviceID(ports, "NV-9"));
            int[] ids = Array.ConvertAll(cct._ValidInfoArr, v => v.DeviceID);
            Assert.Equal(4, new System.Collections.Generic.HashSet<int>(ids).Count);
            // Device IDs must be unique across both ports, not only within one.
            Assert.DoesNotContain(nsp._ValidInfoArr[0].DeviceID, ids);
        }

        [Fact]
        public void GetAllPorts_AnswersFromTheLastScan()
        {
            int coin = DeviceID(Ports(TcpCommands.SCAN_ALLPORTS), "SP-2");
            // GET_ALLPORTS must report the same device ID that the preceding scan assigned, so IDs
            // stay stable between the two commands.
            Assert.Equal(coin, DeviceID(Ports(TcpCommands.GET_ALLPORTS), "SP-2"));
        }

        [Fact]
        public void SendCCTalkCommand_ReturnsTheReplyFrame()
        {
            int coin = DeviceID(Ports(TcpCommands.GET_ALLPORTS), "SP-2");
            byte[] bArr = { 184, 1 };
            string err;
            // bArr goes in holding the request and comes back replaced by the whole reply frame.
            Assert.Equal(ResponseType.DATA, _Remote.SendCCTalkCommand(coin, 500, ref bArr, false, out err));
            // The second header byte, 6, equals the six name bytes that follow. Together with the
            // header that makes 10 of the 11 bytes.
            Assert.Equal(new byte[] { 1, 6, 2, 0 }, new ArraySegment<byte>(bArr, 0, 4));
            Assert.Equal("EU005A", Encoding.ASCII.GetString(bArr, 4, 6));
            Assert.Equal(11, bArr.Length);
        }

        [Fact]
        public void SendAndPollOneDevice_ReachTheBrasanixValidator()
        {
            TCP_data_struct tcp_ds = new TCP_data_struct();
            tcp_ds._Command = TcpCommands.SEND;
            tcp_ds._IntDeviceID = DeviceID(Ports(TcpCommands.GET_ALLPORTS), "MS3");
            tcp_ds._TxBuffer[0] = 0x05;
            tcp_ds._TxBuffer[1] = 0x01;
            tcp_ds._TxBuffLen = 2;
            _Remote.ExecuteCommand(ref tcp_ds);
            // A SEND to the Brasanix validator gets only an AK. The record is fetched with the
            // poll that follows.
            Assert.Equal((int)ResponseType.AK, tcp_ds._ResponseType);

            tcp_ds._Command = TcpCommands.POLL_ONE_DEVICE;
            _Remote.ExecuteCommand(ref tcp_ds);
            Assert.Equal((int)ResponseType.DATA, tcp_ds._ResponseType);
            Assert.Equal(34, tcp_ds._RxBuffLen);
            // The 34-byte record starts with the product code and then the serial number "778899"
            // reported by the scan.
            Assert.Equal("MS3000000778899", Encoding.ASCII.GetString(tcp_ds._RxBuffer, 0, 15));
            // the host's ack of the record goes just before the next request
            _Remote.ExecuteCommand(ref tcp_ds);
            Assert.Equal((int)ResponseType.DATA, tcp_ds._ResponseType);
        }

        [Fact]
        public void GetValue_ReturnsWhatSetValueStored()
        {
            _Remote.SetValue("key", 42);
            Assert.Equal(42, _Remote.GetValue("key"));
        }

        [Fact]
        public void ClosePortAndOpenPort_StopAndResumeTheDevices()
        {
            int coin = DeviceID(Ports(TcpCommands.GET_ALLPORTS), "SP-2");
            byte[] bArr = { 254 };
            string err;
            _Remote.ClosePort(_Chain.CCTalk.HostPath);
            // While the port is closed, the command fails with ResponseType.ERROR and a non-null
            // error text instead of reaching the device.
            Assert.Equal(ResponseType.ERROR, _Remote.SendCCTalkCommand(coin, 500, ref bArr, false, out err));
            Assert.NotNull(err);

            Assert.True(_Remote.OpenPort(_Chain.CCTalk.HostPath));
            Assert.Equal(ResponseType.DATA, _Remote.SendCCTalkCommand(coin, 500, ref bArr, false, out err));

            TCP_data_struct tcp_ds = new TCP_data_struct();
            tcp_ds._Command = TcpCommands.POLL_ONE_DEVICE;
            tcp_ds._IntDeviceID = DeviceID(Ports(TcpCommands.GET_ALLPORTS), "MS3");
            _Remote.ClosePort(_Chain.Brasanix.HostPath);
            _Remote.ExecuteCommand(ref tcp_ds);
            Assert.Equal((int)ResponseType.ERROR, tcp_ds._ResponseType);
            // The Brasanix port is closed too, and its poll error description contains "not open".
            Assert.Contains("not open", tcp_ds.GetErrorDescription());

            Assert.True(_Remote.OpenPort(_Chain.Brasanix.HostPath));
            _Remote.ExecuteCommand(ref tcp_ds);
            Assert.Equal((int)ResponseType.DATA, tcp_ds._ResponseType);
            // After reopening, a fresh scan must still find the Brasanix device.
            Assert.NotEqual(-1, DeviceID(Ports(TcpCommands.SCAN_ALLPORTS), "MS3"));
        }

        [Fact]
        public void UnknownDeviceAndSilentDevice_AnswerWithAnError()
        {
            byte[] bArr = { 254 };
            string err;
            // An ID that no scan reported is rejected, and the error text names the ID.
            Assert.Equal(ResponseType.ERROR, _Remote.SendCCTalkCommand(12345, 500, ref bArr, false, out err));
            Assert.Contains("12345", err);

            TCP_data_struct tcp_ds = new TCP_data_struct();
            tcp_ds._Command = TcpCommands.SEND;
            tcp_ds._IntDeviceID = 12345;
            _Remote.ExecuteCommand(ref tcp_ds);
            Assert.Equal((int)ResponseType.ERROR, tcp_ds._ResponseType);
            Assert.Contains("12345", tcp_ds.GetErrorDescription());
            // a description longer than its 100 bytes is cut there; a shorter one after it stands alone
            string port = "/tmp/" + new string('x', 100);
            _Remote.ExecuteCommand(ref tcp_ds, port, true);
            // The prefix is 29 characters and the port 105, so the 134-character text is cut to
            // its first 100.
            Assert.Equal(("Unknown device 12345 or port " + port).Substring(0, 100), tcp_ds.GetErrorDescription());
            _Remote.ExecuteCommand(ref tcp_ds);
            Assert.Equal("Unknown device 12345 or port ", tcp_ds.GetErrorDescription());

            // no Brasanix device on the ccTalk bus: the frame sent on that port gets no answer
            tcp_ds = new TCP_data_struct();
            tcp_ds._Command = TcpCommands.SEND;
            tcp_ds._TxBuffer[0] = 0x05;
            tcp_ds._TxBuffLen = 1;
            _Remote.ExecuteCommand(ref tcp_ds, _Chain.CCTalk.HostPath, true);
            Assert.Equal((int)ResponseType.ERROR, tcp_ds._ResponseType);
            Assert.NotEqual("", tcp_ds.GetErrorDescription());
        }
    }
}
