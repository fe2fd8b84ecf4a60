/*
 * Enumerates four units, pixels, inches, centimeters and percent, backed by int.
 */
namespace BottomPanel
{
	[CodeGeneration.GenerateInteropDataObject()]
	public enum SizeUnits: int
	{
		Pixels,
		Inches,
		Centimeters,
		Percent,
	}
}
