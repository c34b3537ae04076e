/*
 * Extends BaseDevice with a polling flag that StartPolling sets and StopPolling clears, each
 * logging at info level. Poll does nothing until a subclass overrides it. RaiseCoinOrNoteEvent
 * hands event data to the SDK core along with DeviceEvent.
 */
using System.Windows.Forms;

namespace DORSAREN
{	
	public class PollableDevice : BaseDevice
	{
		bool pollStarted;
		public PollableDevice( ValraraSDK core ) : base( core ){}
		public bool PollStarted { get { return pollStarted; } }
		/// <summary>
		/// Overrides must call this base method, or PollStarted stays false.
		/// </summary>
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

		// the device's own coin or note event, raised beside the SDK's CoinOrNoteEvent
		protected virtual CoinOrNoteEventDelegate DeviceEvent { get { return null; } }

		protected void RaiseCoinOrNoteEvent( string DeviceType, int SerNumber, int Category, string CCTalkName, double CurrencyValue, Status stat )
		{
			_sdkcore.RaiseCoinOrNoteEvent( DeviceEvent, DeviceType, SerNumber, Category, CCTalkName, CurrencyValue, stat );
		}
	}
}
