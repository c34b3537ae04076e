/*
 * Ranks logging verbosity, from none at zero up to all at three.
 */
namespace DORSAREN
{
	public enum LogLevel
	{
		none = 0,
		error = 1,
		info = 2,
		all = 3
	}
}
