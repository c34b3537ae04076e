/*
 * Selects the communication protocol, stored as an int starting at zero.
 */
namespace DORSAREN
{
	public enum Protocols : int
	{ cctalk = 0, nama = 1 }
}
