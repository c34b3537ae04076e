/*
 * Chooses between FullScan, fixed at zero, and OnlyCollect, which follows as one.
 */
namespace DORSAREN
{
	public enum ScanOptions
	{
		FullScan = 0,
		OnlyCollect
	}
}
