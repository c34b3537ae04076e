using System;
using System.IO;
using System.Threading;

namespace DORSAREN
{
	public delegate void UpdateStatusDel( string Message, DStatus Status, long FileLength, long BytesCounter, TimeSpan TimeLeft, double Speed );

	/// <summary>
	/// Runs a download (Worker_Thread) on a thread. Stop ends it as aborted; the time-out
	/// timer, which the worker arms at each block received, ends one stalled between blocks as
	/// timeout.
	/// </summary>
	public abstract class BaseDownloader
	{
		public UpdateStatusDel UpdateStatusEvent;
		public string _LocalFolder = null;
		protected DStatus CurrStatus = DStatus.none;
		protected long FileLength = 0;
		protected long BytesCounter = 0;
		protected FileStream filestream = null;
		protected DateTime TimeStart;
		protected bool ThreadStop = false;
		protected bool AbortFlag = false;
		protected System.Timers.Timer _TimeoutTimer = new System.Timers.Timer( 30000 );
		private Thread _Worker = null;

		protected BaseDownloader()
		{
			_TimeoutTimer.AutoReset = false;
			_TimeoutTimer.Elapsed += new System.Timers.ElapsedEventHandler( TimeoutTimer_Elapsed );
		}

		protected abstract void Worker_Thread();

		protected abstract void StopProc();

		public void Start()
		{
			ThreadStop = false;
			AbortFlag = false;
			CurrStatus = DStatus.started;
			_Worker = new Thread( new ThreadStart( Worker_Thread ) );
			_Worker.IsBackground = true;
			_Worker.Start();
		}

		// ends the download at the next block and waits for it
		public void Stop()
		{
			AbortFlag = true;
			ThreadStop = true;
			_Worker.Join();
			StopProc();
		}

		private void TimeoutTimer_Elapsed( object sender, System.Timers.ElapsedEventArgs e )
		{
			ThreadStop = true;
			CurrStatus = DStatus.timeout;
			StopProc();
		}

		public static double CalcSpeed( DateTime TimeStart, long BytesCounter )
		{
			double seconds = ( DateTime.Now - TimeStart ).TotalSeconds;
			return seconds > 0 ? BytesCounter / seconds : 0d;
		}

		public static TimeSpan CalcTimeLeft( DateTime TimeStart, long FileLength, long BytesCounter )
		{
			double speed = CalcSpeed( TimeStart, BytesCounter );
			if ( speed <= 0 || FileLength <= BytesCounter )
				return TimeSpan.Zero;
			return TimeSpan.FromSeconds( ( FileLength - BytesCounter ) / speed );
		}
	}
}
