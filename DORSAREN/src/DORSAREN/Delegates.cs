/*
 * Delegate signatures for coin and note events, SDK errors and percentage progress reports.
 */
namespace DORSAREN
{
	public delegate void CoinOrNoteEventDelegate( string DeviceType, int SerNumber, int Category, string CCTalkName, double CurrencyValue, Status stat );

	public delegate void SDKError_Delegate( int Code, string Message );

	public delegate void ProgressDel( int Percent );
}
