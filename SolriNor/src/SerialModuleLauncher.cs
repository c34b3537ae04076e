/*
 * Starts the external serial module program unless it is already serving. LaunchSerialModule first
 * probes the remoting endpoint, then looks for a process named SerialModule. Only if both checks
 * fail does it start whichever WaitScreen and SerialModule executables exist at the fixed paths
 * under both Program Files folders. It then blocks until a WaitScreen process exits or 20 seconds
 * pass. Failures are shown in a message box and are not thrown, so the caller continues either
 * way.
 */
using System;
using System.Diagnostics ;
using System.Runtime.Remoting ;
using System.Threading ;
using System.IO ;
using System.Windows.Forms ;

namespace SolriNor
{
	public class SerialModuleLauncher
    {
        /// <summary>
        /// The plain and x86 locations are each checked, so if both copies exist, both are started.
        /// </summary>
        private const string SerModule = @"C:\Program Files\MSCPL\SerialModule\SerialModule.exe" ;
        private const string SerModule64 = @"C:\Program Files (x86)\MSCPL\SerialModule\SerialModule.exe";
        
        private const string WaitFile = @"C:\Program Files\MSCPL\SerialModule\WaitScreen.exe" ;
        private const string WaitFile64 = @"C:\Program Files (x86)\MSCPL\SerialModule\WaitScreen.exe";
        
        public static void LaunchSerialModule ()
        {
            if (TestRemote())
                return ;
            if (IsRunning())
                return ;
            if (File.Exists(WaitFile))
            {
                LaunchFile (WaitFile) ;
            }
            if (File.Exists(SerModule))
            {
                LaunchFile(SerModule) ;
            }            
            if (File.Exists(WaitFile64))
            {
                LaunchFile(WaitFile64);
            }
            if (File.Exists(SerModule64))
            {
                LaunchFile(SerModule64);
            }

            // The short pause gives a just-started WaitScreen time to appear in the process list;
            // otherwise Wait could find none and return at once.
            Thread.Sleep (100) ;
            Wait () ;
        }
        private static bool IsRunning ()
        {
            try
            {
                // Matches on the process name without its extension, so any process with that name
                // counts, whatever folder it runs from.
                Process [] pList = Process.GetProcessesByName ("SerialModule" ) ;
                if (pList == null)
                    return false ;
                if (pList.Length == 0)
                    return false ;
                return true ;
            }
            catch (Exception ex)
            {
                MessageBox.Show (ex.Message) ;
            }
            return false ;
        }

        private static void Wait ()
        {
            try
            {
                Process [] pList = Process.GetProcessesByName ("WaitScreen" ) ;
                if (pList == null)
                    return ;
                if (pList.Length == 0)
                    return ;

                // Only the first WaitScreen found is waited on, and the wait ends after 20000 ms
                // even if that process is still running.
                pList[0].WaitForExit (20000) ;
            }
            catch ( Exception ex )
            {
                MessageBox.Show ("Wait(1) " + ex.Message) ;
            }
        }

        private static void LaunchFile (string FileName)
        {
            try
            {
                using (Process p = new Process ())
                {
                    // Starts the program with its own folder as the working directory. Disposing
                    // the Process object afterwards releases only the handle; the program keeps
                    // running.
                    p.StartInfo.WorkingDirectory = Path.GetDirectoryName (FileName) ;
                    p.StartInfo.FileName = Path.GetFileName (FileName) ;
                    p.Start () ;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show ("Can't start " + FileName + ex.Message) ;
            }
        }
        /// <summary>
        /// Because building the proxy contacts nothing, a real call to GetValue is what proves a
        /// listener exists. Any exception means not running, and the returned value is ignored.
        /// </summary>
        private static bool TestRemote ()
        {
            string ActivatorString = "tcp://127.0.0.1:" + 45877.ToString () + "/SerialModuleRemote";
            SerialRemotingObject o = (SerialRemotingObject) Activator.GetObject (typeof (SerialRemotingObject),
                ActivatorString);
            object val ;
            if (o == null) 
				return false ;
            try
            {
                val = o.GetValue ("");
            }
            catch (Exception)
            {
                return false ;
            }
            return true ;
		}
    }
}
