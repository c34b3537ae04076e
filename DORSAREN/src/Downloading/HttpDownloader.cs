/*
 * Downloads one URL over HTTP into a local file on the BaseDownloader worker thread and reports
 * each stage through UpdateStatusEvent. Set Url first, then ProxyMode. SetProxy may record an
 * explicit proxy only after ProxyMode is UseProxy. Download opens the request, writes the body in
 * reads of up to 10000 bytes, and rearms the base time-out timer after each read. Stop and the
 * timer both end the loop by setting ThreadStop. The final status is set from any exception and
 * from AbortFlag.
 */
using System;
using System.IO;
using System.Net;
using System.Windows.Forms;

/// <summary>
/// Downloader class
/// </summary>

namespace Downloading
{
    internal class HttpDownloader : DORSAREN.BaseDownloader
    {
        private string proxyUser;
        private string proxyPassword;
        private string proxyDomain;
        private string url;
        private string localFilePath;
        private HttpWebRequest request;
        private HttpWebResponse response;
        private string proxyAddress;
        private bool bypassOnLocal;
        private DORSAREN.UseProxy proxyMode = DORSAREN.UseProxy.NotProxy;

        public HttpDownloader()
        {
        }

        /// <summary>
        /// Stop calls this after the worker has joined, and the time-out timer calls it while the
        /// worker may still be reading. It closes the response and reports the current status.
        /// </summary>
        protected override void StopProc()
        {
            this.response.Close();
            if (this.UpdateStatusEvent != null)
                this.UpdateStatusEvent(StringDecoder.Decode("ZABvAHcAbgBsAG8AYQBkACAAYQBiAG8AcgB0AGUAZAA="), this.CurrStatus, this.FileLength, this.BytesCounter, TimeSpan.Zero, 0d);
        }

        public string Url
        {
            get { return this.url; }
            set { this.url = value; }
        }
        public DORSAREN.UseProxy ProxyMode
        {
            get { return this.proxyMode; }
            set { this.proxyMode = value; }
        }
        
        /// <summary>
        /// This overload always bypasses the proxy for local addresses.
        /// </summary>
        public void SetProxy(string address, string user, string password, string domain)
        {
            this.SetProxy(address, true, user, password, domain);
        }
        
        public void SetProxy(string address, bool bypassLocal, string user, string password, string domain)
        {
            // ProxyMode must be UseProxy before this call, or it throws. The values are only
            // stored here and take effect at the next Download.
            if (this.proxyMode != DORSAREN.UseProxy.UseProxy)
            {
                string message = StringDecoder.Decode("UAByAG8AeAB5AFQAbwBVAHMAZQAgAHAAcgBvAHAAZQByAHQAeQAgAG0AdQBzAHQAIABiAGUAIABzAGUAdAAgAHQAbwAgAFUAcwBlAFAAcgBvAHgAeQAgAGYAaQByAHMAdAA=");
                throw new Exception(message);
            }
            else
            {
                this.proxyUser = user;
                this.proxyPassword = password;
                this.proxyDomain = domain;
                this.proxyAddress = address;
                this.bypassOnLocal = bypassLocal;
            }
        }

        protected override void Worker_Thread()
        {
            this.Download(this.url);
        }

        private void Download(string fileUrl)
        {
            // Stays null for NotProxy, so the request is sent with no proxy.
            WebProxy webProxy = null;
            this.BytesCounter = 0L;
            if (this.UpdateStatusEvent != null)
                this.UpdateStatusEvent(StringDecoder.Decode("RABvAHcAbgBsAG8AYQBkACAAdABoAHIAZQBhAGQAIABzAHQAYQByAHQAZQBkAA=="), DORSAREN.DStatus.connecting, -1L, -1L, TimeSpan.Zero, 0d);
            try
            {
                switch (this.proxyMode)
                {
                    case DORSAREN.UseProxy.UseProxy:
                        webProxy = new WebProxy(this.proxyAddress, this.bypassOnLocal);
                        webProxy.Credentials = new System.Net.NetworkCredential(this.proxyUser, this.proxyPassword, this.proxyDomain);
                        if (this.UpdateStatusEvent != null)
                            this.UpdateStatusEvent(StringDecoder.Decode("VQBzAGkAbgBnACAAcAByAG8AeAB5AA=="), DORSAREN.DStatus.connecting, -1L, -1L, TimeSpan.Zero, 0d);
                        break;
                    case DORSAREN.UseProxy.UseDefaultProxy:
                        // Uses the system's configured proxy settings.
                        webProxy = WebProxy.GetDefaultProxy();
                        if (this.UpdateStatusEvent != null)
                            this.UpdateStatusEvent(StringDecoder.Decode("VQBzAGkAbgBnACAAZABlAGYAYQB1AGwAdAAgAHAAcgBvAHgAeQA="), DORSAREN.DStatus.connecting, -1L, -1L, TimeSpan.Zero, 0d);
                        break;
                }
                // The file goes into _LocalFolder, or the startup folder when that is null, and is
                // named after the URL's last segment. A URL ending /files/fw.bin saves as fw.bin.
                string DefaultFolder = this._LocalFolder;
                if (DefaultFolder == null)
                    this.localFilePath = Application.StartupPath + StringDecoder.Decode("XAA=") + Path.GetFileName(fileUrl);
                else
                    this.localFilePath = DefaultFolder + StringDecoder.Decode("XAA=") + Path.GetFileName(fileUrl);
                this.request = (HttpWebRequest)WebRequest.Create(fileUrl);
                this.request.Proxy = webProxy;
                if (this.UpdateStatusEvent != null)
                    this.UpdateStatusEvent(StringDecoder.Decode("dAByAHkAaQBuAGcAIAB0AG8AIABHAGUAdABSAGUAcwBwAG8AbgBzAGUAKAApAA=="), DORSAREN.DStatus.connecting, -1L, -1L, TimeSpan.Zero, 0d);
                // GetResponse blocks the worker. The time-out timer is not armed yet, so a slow
                // connect is limited only by HttpWebRequest's own Timeout.
                this.response = (HttpWebResponse)this.request.GetResponse();
                if (this.UpdateStatusEvent != null)
                    this.UpdateStatusEvent(StringDecoder.Decode("UgBlAHMAcABvAG4AcwBlACAAcgBlAGMAZQBpAHYAZQBkAA=="), DORSAREN.DStatus.connected, -1L, -1L, TimeSpan.Zero, 0d);
                this.filestream = new FileStream(this.localFilePath, FileMode.Create, FileAccess.Write);
                // ContentLength is -1 when the server sends no length. FileLength then becomes 1,
                // so reports never carry -1, and CalcTimeLeft returns zero once any byte has
                // arrived.
                this.FileLength = this.response.ContentLength;
                if (this.FileLength == -1L)
                    FileLength = 1L;
                if (this.UpdateStatusEvent != null)
                    this.UpdateStatusEvent(StringDecoder.Decode("RABvAHcAbgBsAG8AYQBkACAAcwB0AGEAcgB0AGUAZAA="), DORSAREN.DStatus.started, this.FileLength, 0L, TimeSpan.Zero, 0d);
                Stream stream = this.response.GetResponseStream();
                this.TimeStart = DateTime.Now;
                int bufferSize = 10000;
                byte[] buffer = new byte[bufferSize];
                // ThreadStop, set by Stop or the time-out timer, is checked only between reads.
                while (!this.ThreadStop)
                {
                    int count = stream.Read(buffer, 0, bufferSize);
                    // Stream.Read returns 0 at the end of the body. -1 is also treated as the end.
                    if (count == -1 || count == 0)
                        break;
                    this.filestream.Write(buffer, 0, count);
                    // Speed and time left are computed before count is added to BytesCounter, so
                    // each report shows the bytes from earlier blocks only. After two 10000-byte
                    // blocks, the third block's report shows 20000.
                    double sp = DORSAREN.BaseDownloader.CalcSpeed(this.TimeStart, this.BytesCounter);
                    if (this.UpdateStatusEvent != null)
                        this.UpdateStatusEvent(StringDecoder.Decode("RABvAHcAbgBsAG8AYQBkAGkAbgBnACAATwBLACAA"), this.CurrStatus, this.FileLength, this.BytesCounter, DORSAREN.BaseDownloader.CalcTimeLeft(this.TimeStart, this.FileLength, this.BytesCounter), sp);
                    // Stop then Start rearms the one-shot 30-second timer, so it fires only when
                    // no block arrives for 30 seconds.
                    this._TimeoutTimer.Stop();
                    this._TimeoutTimer.Start();
                    this.BytesCounter = this.BytesCounter + count;
                    // The first report carries the status from Start, started. Reports from later
                    // blocks carry transferring.
                    this.CurrStatus = DORSAREN.DStatus.transferring;
                }
                this.filestream.Flush();
                this.filestream.Close();
                this.response.Close();
            }
            catch (Exception ex)
            {
                // On any exception the file and response are closed, error is reported, and the
                // aborted or complete report below is skipped.
                if (this.filestream != null)
                    this.filestream.Close();
                if (this.response != null)
                    this.response.Close();
                this.CurrStatus = DORSAREN.DStatus.error;
                if (this.UpdateStatusEvent != null)
                    this.UpdateStatusEvent(ex.Message, this.CurrStatus, this.FileLength, this.BytesCounter, TimeSpan.Zero, 0d);
                // Stopping the timer here keeps it from firing after the worker has ended.
                this._TimeoutTimer.Stop();
                return;
            }
            // In the shown code only Stop sets AbortFlag, so a loop ended by Stop reports aborted
            // and every other exit reports complete.
            if (this.AbortFlag)
            {
                this.CurrStatus = DORSAREN.DStatus.aborted;
                if (this.UpdateStatusEvent != null)
                    this.UpdateStatusEvent(StringDecoder.Decode("ZABvAHcAbgBsAG8AYQBkACAAYQBiAG8AcgB0AGUAZAA="), this.CurrStatus, this.FileLength, BytesCounter, TimeSpan.Zero, 0d);
            }
            else
            {
                this.CurrStatus = DORSAREN.DStatus.complete;
                if (this.UpdateStatusEvent != null)
                    this.UpdateStatusEvent(StringDecoder.Decode("ZABvAHcAbgBsAG8AYQBkACAAYwBvAG0AcABsAGUAdABlAA=="), this.CurrStatus, this.FileLength, BytesCounter, TimeSpan.Zero, 0d);
            }
            // Stopping the timer after the final report keeps a late Elapsed from calling StopProc
            // on a finished download.
            _TimeoutTimer.Stop();
        }
    }
}
