/*
 * ccTalk header bytes used for the hopper commands and the manufacturer id request.
 */
namespace DORSAREN
{
	// ccTalk headers
	public enum DeviceCommandTypes : byte
	{
		RequestHopperStatus = 166,
		DispenseCoin = 167,
		GetTotalNumberCoinsDispensed = 168,
		ReadOptoStates = 236,
		GetManufactureID = 246
	}
}
