/*
 * Tests the serial protocol classes against a device that the test itself plays on the device end
 * of a private pty pair, while the code under test opens a BasePort on the host end. xUnit builds
 * a new instance for each test, so each test gets a fresh pair and an open port, both closed in
 * Dispose. A test starts its device script with Device, then makes the host call, then joins the
 * device thread with a two-second limit. A script that never gets its expected bytes then fails
 * the test instead of hanging it.
 */
using System;
using System.Collections;
using System.Text;
using System.Threading;
using MSCPLComms;
using SolriNor;
using Validator2;
using Xunit;

namespace Tests
{
    public class CommsTests : IDisposable
    {
        /// <summary>
        /// Unlike the chain's pairs, this one opens its device end. Each test reuses the fixed
        /// name, which works because the tests of one class run one at a time and each PtyPair
        /// constructor deletes the old links before starting socat.
        /// </summary>
        private readonly PtyPair _Pty = new PtyPair("t-comms", true);
        private readonly BasePort _Port;

        public CommsTests()
        {
            _Port = new BasePort(_Pty.HostPath);
            _Port.Open();
        }

        public void Dispose()
        {
            _Port.Close();
            _Pty.Dispose();
        }

        // plays the device on a thread that is reading before the host sends
        private static Thread Device(ThreadStart play)
        {
            // The 100 ms pause gives the thread time to block in its first Read before the caller
            // sends.
            Thread t = new Thread(play);
            t.Start();
            Thread.Sleep(100);
            return t;
        }

        private static byte[] SerialNumberRecord()
        {
            // Fields sit at fixed offsets: "MS3" at 0, the zero-padded serial at 3 to 14,
            // "CFG00001" at 15 to 22, and the revision bytes at 27 and 28. The test below expects
            // the serial back as "123456" and the bytes 0x04, 0x12 back as "0412".
            byte[] rec = new byte[33];
            Encoding.ASCII.GetBytes("MS3" + "000000123456" + "CFG00001").CopyTo(rec, 0);
            rec[27] = 0x04;
            rec[28] = 0x12;
            return new BrasanixParamContainer().AttachCheckSum(rec);
        }

        [Fact]
        public void GetValidatorInfo_ParsesTheSerialNumberRecord()
        {
            ValidatorProtocol vp = new ValidatorProtocol(_Port);
            byte[] request = null, ack = null;
            Thread device = Device(() =>
            {
                // The device expects a three-byte request, answers with the record, then waits for
                // the host's one-byte acknowledgement.
                request = _Pty.Read(3);
                _Pty.Write(SerialNumberRecord());
                ack = _Pty.Read(1);
            });

            ArrayList lst = vp.GetValidatorInfo(ProtocolType.Brasanix);
            // True only if the device thread got the acknowledgement and finished within two
            // seconds.
            Assert.True(device.Join(2000));
            vp.Dispose();

            Assert.Equal(new byte[] { 0x0F, 0x00, 0x0F }, request);
            Assert.Equal(new byte[] { 0x00 }, ack);
            ValidatorInfo vi = (ValidatorInfo)Assert.Single(lst);
            Assert.Equal("MS3", vi.ProductCode);
            Assert.Equal("123456", vi.SerialNumber);
            Assert.Equal("CFG00001", vi.ConfigNumber);
            Assert.Equal("0412", vi.SoftwareRevision);
            Assert.Equal(ProtocolType.Brasanix, vi.ProtType);
            Assert.NotEqual(0, vi.DeviceID);
        }

        [Fact]
        public void GetValidatorInfo_IsNullWhenTheDeviceStaysSilent()
        {
            ValidatorProtocol vp = new ValidatorProtocol(_Port);
            // Nothing plays the device here, so the request gets no answer and the call must give
            // null.
            Assert.Null(vp.GetValidatorInfo(ProtocolType.Brasanix));
            vp.Dispose();
        }

        [Fact]
        public void Send_ClassifiesOneByteAnswers()
        {
            ValidatorProtocol vp = new ValidatorProtocol(_Port);
            // Four exchanges of a three-byte frame and a one-byte answer. 0x00 gives AK and 0xFF
            // gives NAK. 0xBB followed by 0x00 serves the third Send, which sends the same frame
            // twice.
            Thread device = Device(() =>
            {
                _Pty.Read(3);
                _Pty.Write(0x00);
                _Pty.Read(3);
                _Pty.Write(0xFF);
                _Pty.Read(3);
                _Pty.Write(0xBB);
                _Pty.Read(3);
                _Pty.Write(0x00);
            });

            byte[] cmd = new byte[] { 0x05, 0x01 };
            Assert.True(vp.Send(ref cmd));
            Assert.Equal(ResponseType.AK, vp._ParamContainer.ResponseType);
            cmd = new byte[] { 0x05, 0x01 };
            Assert.True(vp.Send(ref cmd));
            Assert.Equal(ResponseType.NAK, vp._ParamContainer.ResponseType);
            // busy: the same frame is sent again until the device answers otherwise
            cmd = new byte[] { 0x05, 0x01 };
            Assert.True(vp.Send(ref cmd));
            Assert.Equal(ResponseType.AK, vp._ParamContainer.ResponseType);
            Assert.True(device.Join(2000));

            // a send on a closed port fails and leaves the protocol free for the next one
            _Port.Close();
            cmd = new byte[] { 0x05, 0x01 };
            // The send fails while the port is closed; the exchange after reopening shows that
            // nothing was left to block the next Send.
            Assert.Throws<InvalidOperationException>(() => vp.Send(ref cmd));
            _Port.Open();
            device = Device(() =>
            {
                _Pty.Read(3);
                _Pty.Write(0x00);
            });
            cmd = new byte[] { 0x05, 0x01 };
            Assert.True(vp.Send(ref cmd));
            Assert.Equal(ResponseType.AK, vp._ParamContainer.ResponseType);
            Assert.True(device.Join(2000));
            vp.Dispose();
        }

        [Fact]
        public void CCTalk_ReturnsTheWholeReplyFrameAndRefusesABadChecksum()
        {
            CCTalkProtocol cp = new CCTalkProtocol(_Port);
            byte[] request = null;
            Thread device = Device(() =>
            {
                // The host frame is destination 2, length 1, source 1, header 184, data 3 and
                // checksum 65. The checksum makes all six bytes sum to 0 modulo 256: 2+1+1+184+3 =
                // 191, and 191+65 = 256.
                request = _Pty.Read(6);
                // This reply sums to 1+2+2+0+0x41+0x42+0x78 = 256, a valid checksum; the second
                // reply ends in 0x79, sums to 257 and is refused.
                _Pty.Write(1, 2, 2, 0, 0x41, 0x42, 0x78);
                _Pty.Read(6);
                _Pty.Write(1, 2, 2, 0, 0x41, 0x42, 0x79);
            });

            byte[] cmd = new byte[] { 184, 3 };
            Assert.True(cp.Send(2, ref cmd));
            Assert.Equal(new byte[] { 2, 1, 1, 184, 3, 65 }, request);
            // Send replaces cmd with the whole reply frame, addresses and checksum included, not
            // just its data.
            Assert.Equal(new byte[] { 1, 2, 2, 0, 0x41, 0x42, 0x78 }, cmd);
            cmd = new byte[] { 184, 3 };
            Assert.False(cp.Send(2, ref cmd));
            Assert.True(device.Join(2000));
        }

        [Fact]
        public void AddPorts_FillsTcpPortInfoFromTheScannedPorts()
        {
            // The setting lists port paths separated by ';'; the second one does not exist.
            PortsEnum.PortsSetting = _Pty.HostPath + ";/tmp/t-none";
            OpenPortInfo opi = new OpenPortInfo(_Port);
            ValidatorInfo vi = new ValidatorInfo();
            vi.ProductCode = "SP-2";
            vi.SoftwareRevision = "1.0";
            vi.SerialNumber = "5649426";
            vi.ProtType = ProtocolType.CCTalk;
            // Called after the fields are set; the table is keyed by the id it gives, and the
            // packet must carry that id unchanged.
            vi.GenerateDeviceID();
            opi.ValidatorsHT[vi.DeviceID] = vi;
            Hashtable portsHt = new Hashtable();
            portsHt[opi.PortName] = opi;

            TCP_data_struct tcp_ds = new TCP_data_struct();
            tcp_ds.AddPorts(portsHt, false);

            Assert.Equal(1, tcp_ds._PortCount);
            TcpPortInfo tpi = tcp_ds.TcpPortInfo[0];
            Assert.Equal(_Pty.HostPath, tpi.GetPortName());
            Assert.Equal(1, tpi.CCTalkSupported);
            Assert.Equal(0, tpi.NamaSupported);
            TcpValidInfo tvi = Assert.Single(tpi._ValidInfoArr);
            // The product code field carries the product code and the software revision joined by
            // ';'.
            Assert.Equal("SP-2;1.0", TCP_data_struct.GetStringFromByteArray(tvi.ProdCode));
            Assert.Equal("5649426", TCP_data_struct.GetStringFromByteArray(tvi.SerialNum));
            Assert.Equal(ValType.SP2, tvi.ValidType);
            Assert.Equal(vi.DeviceID, tvi.DeviceID);

            // as a packet: the magic number first, then the packet's length
            byte[] packet = tcp_ds.ToArray();
            TCP_data_struct back = new TCP_data_struct();
            back.FromArray(packet);
            Assert.Equal(new TCP_data_struct()._MagicNumber, back._MagicNumber);
            Assert.Equal(packet.Length, back._Length);
            Assert.Equal(_Pty.HostPath, back.TcpPortInfo[0].GetPortName());
        }
    }
}
