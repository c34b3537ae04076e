using System.Windows.Forms;

namespace DORSAREN
{	
	public class PollableDevice : BaseDevice
	{
		bool pollStarted;
		public PollableDevice( ValraraSDK core ) : base( core ){}
		public bool PollStarted { get { return pollStarted; } }
		public virtual void StartPolling() 
		{
			_sdkcore.Log( LogLevel.info, StringDecoder.Decode("UABvAGwAbABhAGIAbABlAEQAZQB2AGkAYwBlAC4AUwB0AGEAcgB0ACgAKQA=") );
			pollStarted = true; 
		}
		public virtual void StopPolling() 
		{ 
			_sdkcore.Log( LogLevel.info, StringDecoder.Decode("UABvAGwAbABhAGIAbABlAEQAZQB2AGkAYwBlAC4AUwB0AG8AcAAoACkA") );
			pollStarted = false; 
		}
		public virtual void Poll() {}
	}
}
