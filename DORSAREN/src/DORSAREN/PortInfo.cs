/*
 * Describes one port by name and number, with an array of DeviceInfo entries.
 */
namespace DORSAREN
{
	public sealed class PortInfo
	{
		public string PortName;
		public int PortNumber;
		public DeviceInfo[] DevicesInfo;
	}
}
