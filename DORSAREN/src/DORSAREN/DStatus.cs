/*
 * Names states a device or transfer can report, including error and timeout.
 */
namespace DORSAREN
{
	public enum DStatus 
	{ none, busy, wait, started, error, success, complete, transferring, aborted, connecting, connected, timeout, statbar }
}
