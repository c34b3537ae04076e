/*
 * Carries one scanned device's product code, serial number and device id to AddDevice.
 */
namespace DORSAREN
{
	public sealed class DeviceInfo
	{
		public string ProductCode;
		public int SerialNumber;
		public int DeviceID;
	}
}
