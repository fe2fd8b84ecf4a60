/*
 * Mutable value type holding hue, saturation and lightness as doubles.
 */
namespace SnagitCommonDotNet.Utilities
{
    public struct HSL
    {
        public double H;
        public double S;
        public double L;
    }
}
