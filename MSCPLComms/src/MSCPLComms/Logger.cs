using System;
using System.Diagnostics;

namespace MSCPLComms
{
    /// <summary>
    /// Writes the comms layer's log lines to the trace listeners (App.config names the file).
    /// </summary>
    public class Logger
    {
        public static void Log(ErrorLevel Level, string Text)
        {
            Trace.WriteLine(DateTime.Now.ToString("HH:mm:ss.fff") + "," + Level.ToString() + "," + Text);
        }
    }
}
