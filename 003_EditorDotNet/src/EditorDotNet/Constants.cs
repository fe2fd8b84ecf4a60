/*
 * Holds one shared integer constant, 25000, usable at compile time.
 */
namespace EditorDotNet
{
	public class Constants
	{
		public const int PixelMaxDefault = 25000;
	}
}
