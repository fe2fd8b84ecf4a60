/*
 * A serializable RGB colour kept as three ints that converts to and from a WPF Color; the
 * parameterless form is black.
 */
using System;
using System.Windows.Media;

namespace SnagitCommonDotNet
{
    [Serializable]
    public class InteropColor
    {
        public InteropColor()
            : this(0, 0, 0)
        {
        }

        public InteropColor(Color color)
            : this(color.R, color.G, color.B)
        {
        }

        public InteropColor(int r, int g, int b)
        {
            Red = r;
            Green = g;
            Blue = b;
        }

        public Color ToColor()
        {
            // Alpha is fixed at 255, so the result is always opaque; in an unchecked context each
            // byte cast keeps only the low eight bits, so 300 becomes 44.
            return new Color { R = (byte)Red, G = (byte)Green, B = (byte)Blue, A = 255 };
        }

        public int Red { get; set; }

        public int Green { get; set; }

        public int Blue { get; set; }
    }
}
