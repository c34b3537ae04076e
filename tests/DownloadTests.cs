using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using DORSAREN;
using Downloading;
using Xunit;

namespace Tests
{
    [Collection("Chain")]
    public class FirmwareDownloaderTests : IClassFixture<SDKFixture>
    {
        private readonly ChainFixture _Chain;
        private readonly SDKFixture _SDK;
        private readonly List<int> _Progress = new List<int>();

        public FirmwareDownloaderTests(ChainFixture chain, SDKFixture sdk)
        {
            _Chain = chain;
            _SDK = sdk;
        }

        // S2 records: 4 bytes at 0x10 of bank 0x30, 2 bytes at 0x85 of bank 0x31
        private static string HexFile()
        {
            string path = Path.GetTempFileName();
            // Bank and offset follow from 16 KB banks: 0x0C0010 is 0x30 × 0x4000 + 0x10, and
            // 0x0C4085 is 0x31 × 0x4000 + 0x85.
            File.WriteAllLines(path, new string[] { "S0030000FC", "S2080C00101122334455", "S2060C4085AABB62", "S804000000FB" });
            return path;
        }

        private FirmwareDownloader Download(BaseDevice dev)
        {
            // The progress event is static, so the handler is removed again after the wait; the
            // lock is needed because progress comes from the downloader's thread.
            ProgressDel pd = p => { lock (_Progress) _Progress.Add(p); };
            FirmwareDownloader.ProgressEvent += pd;
            FirmwareDownloader fd = new FirmwareDownloader(dev);
            fd.StartDownloading(HexFile());
            // Waits up to 10 s (200 rounds of 50 ms) for the download to end.
            for (int i = 0; i < 200 && fd.Busy; i++)
                Thread.Sleep(50);
            FirmwareDownloader.ProgressEvent -= pd;
            Assert.False(fd.Busy);
            return fd;
        }

        [Fact]
        public void StartDownloading_WritesTheRecordsBlockByBlock()
        {
            FirmwareDownloader fd = Download(_SDK.Device<CoinValidator>());

            Assert.True(fd.DownloadResult);
            Assert.Equal(0, _Progress[0]);
            Assert.Equal(100, _Progress[_Progress.Count - 1]);
            // Progress must never go back.
            for (int i = 1; i < _Progress.Count; i++)
                Assert.True(_Progress[i] >= _Progress[i - 1]);
            string block = _Chain.StandInAnswer("firmware 2 1 0");
            Assert.StartsWith("3F-3F-3F-3F-3F-3F-3F-3F-3F-3F-3F-3F-3F-3F-3F-3F-11-22-33-44-3F", block);
            // BitConverter.ToString writes each byte as two digits and a dash, with no final dash,
            // so 383 characters are 128 bytes.
            Assert.Equal(128 * 3 - 1, block.Length);
            // Offset 0x85 is 133, which is byte 5 of block 1 (128 + 5), so five 3F come before AA
            // and BB.
            Assert.StartsWith("3F-3F-3F-3F-3F-AA-BB-3F", _Chain.StandInAnswer("firmware 2 2 1"));
            Assert.Equal("none", _Chain.StandInAnswer("firmware 2 3 0"));
        }

        [Fact]
        public void StartDownloading_ToADeviceThatRefusesBlocks_Fails()
        {
            Assert.False(Download(_SDK.Device<Hopper>()).DownloadResult);
        }

        [Fact]
        public void AbortDownloading_StopsARunningDownload()
        {
            ProgressDel pd = p => { lock (_Progress) _Progress.Add(p); };
            FirmwareDownloader.ProgressEvent += pd;
            FirmwareDownloader fd = new FirmwareDownloader(_SDK.Device<CoinValidator>());
            fd.StartDownloading(HexFile());
            // Aborts as soon as the first progress arrives, waiting at most 1 s for it. It then
            // gives the download a second to stop, and 100 must never be reported.
            for (int i = 0; i < 100 && _Progress.Count == 0; i++)
                Thread.Sleep(10);
            fd.AbortDownloading();
            Thread.Sleep(1000);
            FirmwareDownloader.ProgressEvent -= pd;

            Assert.False(fd.Busy);
            Assert.DoesNotContain(100, _Progress);
        }
    }

    public class HttpDownloaderTests : IDisposable
    {
        /// <summary>
        /// Port 0 lets the system choose a free port, which Url reads back from LocalEndpoint.
        /// </summary>
        private readonly TcpListener _Server = new TcpListener(IPAddress.Loopback, 0);
        private readonly string _Folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        private readonly List<DStatus> _Statuses = new List<DStatus>();
        private long _Bytes = -1;

        public HttpDownloaderTests()
        {
            Directory.CreateDirectory(_Folder);
            _Server.Start();
        }

        public void Dispose()
        {
            _Server.Stop();
            Directory.Delete(_Folder, true);
        }

        private string Url(string file)
        {
            return "http://127.0.0.1:" + ((IPEndPoint)_Server.LocalEndpoint).Port + "/" + file;
        }

        // serves one request: blocks of 1000 bytes, a pause after each
        private void Serve(int blocks, int pauseMs)
        {
            new Thread(() =>
            {
                using (TcpClient client = _Server.AcceptTcpClient())
                {
                    NetworkStream ns = client.GetStream();
                    StreamReader reader = new StreamReader(ns);
                    // Skips the request line and headers up to the blank line that ends them; the
                    // request itself is not checked.
                    while (reader.ReadLine() != "")
                    {
                    }
                    // The body is all zero bytes, and its length of blocks × 1000 is announced up
                    // front.
                    byte[] head = System.Text.Encoding.ASCII.GetBytes("HTTP/1.0 200 OK\r\nContent-Length: " + blocks * 1000 + "\r\n\r\n");
                    // An IOException, as when the client stops early, ends the reply quietly.
                    try
                    {
                        ns.Write(head, 0, head.Length);
                        for (int i = 0; i < blocks; i++)
                        {
                            ns.Write(new byte[1000], 0, 1000);
                            Thread.Sleep(pauseMs);
                        }
                    }
                    catch (IOException)
                    {
                    }
                }
            }) { IsBackground = true }.Start();
        }

        private HttpDownloader Downloader(string url)
        {
            HttpDownloader d = new HttpDownloader();
            d.Url = url;
            d._LocalFolder = _Folder;
            d.UpdateStatusEvent = (msg, status, length, bytes, left, speed) =>
            {
                lock (_Statuses)
                {
                    _Statuses.Add(status);
                    _Bytes = bytes;
                }
            };
            return d;
        }

        private DStatus WaitForEnd()
        {
            // Polls for up to 10 s and returns the last status once complete, error or aborted is
            // among them; none means that no end was seen.
            for (int i = 0; i < 200; i++)
            {
                lock (_Statuses)
                {
                    if (_Statuses.Contains(DStatus.complete) || _Statuses.Contains(DStatus.error) || _Statuses.Contains(DStatus.aborted))
                        return _Statuses[_Statuses.Count - 1];
                }
                Thread.Sleep(50);
            }
            return DStatus.none;
        }

        [Fact]
        public void Start_DownloadsTheFileIntoTheLocalFolder()
        {
            // a larger file of the same name is replaced
            File.WriteAllBytes(Path.Combine(_Folder, "fw.bin"), new byte[30000]);
            // 20 blocks give 20000 bytes, fewer than the 30000 already in the file, so the final
            // length shows the file was replaced, not kept or appended to.
            Serve(20, 0);
            Downloader(Url("fw.bin")).Start();

            Assert.Equal(DStatus.complete, WaitForEnd());
            // The first four statuses must come in this order, with connecting twice.
            Assert.Equal(new DStatus[] { DStatus.connecting, DStatus.connecting, DStatus.connected, DStatus.started }, _Statuses.GetRange(0, 4).ToArray());
            Assert.Equal(20000, _Bytes);
            Assert.Equal(20000, new FileInfo(Path.Combine(_Folder, "fw.bin")).Length);

            // each download lets its connection go: more than the two that a host is allowed
            for (int i = 0; i < 3; i++)
            {
                lock (_Statuses)
                    _Statuses.Clear();
                // Each Serve accepts one connection, so every download needs its own.
                Serve(1, 0);
                Downloader(Url("fw.bin")).Start();
                Assert.Equal(DStatus.complete, WaitForEnd());
            }
        }

        [Fact]
        public void Stop_EndsTheDownloadAborted()
        {
            // 50 blocks with 100 ms pauses take about 5 s, so Stop comes while data still flows.
            Serve(50, 100);
            HttpDownloader d = Downloader(Url("slow.bin"));
            d.Start();
            for (int i = 0; i < 100 && !_Statuses.Contains(DStatus.started); i++)
                Thread.Sleep(50);
            d.Stop();

            Assert.Equal(DStatus.aborted, _Statuses[_Statuses.Count - 1]);
            Assert.DoesNotContain(DStatus.complete, _Statuses);
            // Fewer than all 50000 bytes were counted.
            Assert.True(_Bytes < 50000);
        }

        [Fact]
        public void SetProxyWithoutUseProxy_ThrowsAndAnUnreachableUrlEndsInError()
        {
            HttpDownloader d = Downloader(Url("none.bin"));
            // The test expects SetProxy to throw a plain Exception while ProxyMode is not
            // UseProxy, and to accept the call once it is.
            Assert.Throws<Exception>(() => d.SetProxy("127.0.0.1:3128", "user", "password", "domain"));
            d.ProxyMode = UseProxy.UseProxy;
            d.SetProxy("127.0.0.1:3128", "user", "password", "domain");
            // Back to no proxy, so the download goes straight to the stopped listener and must end
            // in error.
            d.ProxyMode = UseProxy.NotProxy;

            _Server.Stop();
            d.Start();
            Assert.Equal(DStatus.error, WaitForEnd());
        }
    }
}
