/*
 * Reports whether a line cap can be sized: Round and Flat cannot, every other cap can.
 */
namespace EditorDotNet.ToolProperties
{
	internal static class LineCapExtension
	{
		public static bool IsSizable(this LineCap lineCap)
		{
			switch (lineCap)
			{
				case LineCap.Round:
				case LineCap.Flat:
					return false;
				default:
					return true;
			}
		}
	}
}
