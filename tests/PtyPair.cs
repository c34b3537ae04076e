using System;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace Tests
{
    /// <summary>
    /// A socat pseudo-terminal pair: the host end at /tmp/NAME, the device end at /tmp/NAME-d.
    /// </summary>
    public sealed class PtyPair : IDisposable
    {
        private readonly Process _Socat;
        public readonly string HostPath;
        public readonly string DevicePath;
        // one stream a direction: Mono's read/write FileStream on a pty writes its read buffer back
        private FileStream _DeviceIn;
        private FileStream _DeviceOut;

        public PtyPair(string name, bool openDevice)
        {
            HostPath = "/tmp/" + name;
            DevicePath = HostPath + "-d";
            File.Delete(HostPath);
            File.Delete(DevicePath);
            _Socat = Process.Start(new ProcessStartInfo("socat",
                "pty,raw,echo=0,link=" + HostPath + " pty,raw,echo=0,link=" + DevicePath) { UseShellExecute = false });
            for (int i = 0; i < 100 && !(File.Exists(HostPath) && File.Exists(DevicePath)); i++)
                Thread.Sleep(50);
            // socat turns echo off just after it makes the links
            Thread.Sleep(200);
            if (openDevice)
            {
                _DeviceIn = new FileStream(DevicePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite, 1);
                _DeviceOut = new FileStream(DevicePath, FileMode.Open, FileAccess.Write, FileShare.ReadWrite, 1);
            }
        }

        public byte[] Read(int count)
        {
            byte[] buf = new byte[count];
            for (int n = 0; n < count; )
                n += _DeviceIn.Read(buf, n, count - n);
            return buf;
        }

        public void Write(params byte[] data)
        {
            _DeviceOut.Write(data, 0, data.Length);
            _DeviceOut.Flush();
        }

        public void Dispose()
        {
            if (!_Socat.HasExited)
                _Socat.Kill();
            _Socat.WaitForExit();
            if (_DeviceIn != null)
            {
                _DeviceIn.Dispose();
                _DeviceOut.Dispose();
            }
        }
    }
}
