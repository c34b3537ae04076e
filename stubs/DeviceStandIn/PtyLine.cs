// Part of the device stand-in (see Program.cs): the device end of a socat pseudo-terminal.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Threading;

namespace DeviceStandIn
{
    class PtyLine
    {
        // one stream a direction: Mono's read/write FileStream on a pty writes its read buffer back
        private FileStream _In;
        private FileStream _Out;
        private BlockingCollection<byte> _Received = new BlockingCollection<byte>();

        public PtyLine(string path)
        {
            _In = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite, 1);
            _Out = new FileStream(path, FileMode.Open, FileAccess.Write, FileShare.ReadWrite, 1);
            Thread reader = new Thread(Read);
            reader.IsBackground = true;
            reader.Start();
        }

        private void Read()
        {
            byte[] buf = new byte[256];
            for (;;)
            {
                int n = _In.Read(buf, 0, buf.Length);
                for (int i = 0; i < n; i++)
                    _Received.Add(buf[i]);
            }
        }

        // the next byte, or -1 when the line stays silent for GapMs
        public int Next(int GapMs)
        {
            byte b;
            return _Received.TryTake(out b, GapMs) ? b : -1;
        }

        public void Write(byte[] data)
        {
            _Out.Write(data, 0, data.Length);
            _Out.Flush();
        }
    }
}
