using System.Windows.Media;

namespace EditorDotNet.Utils
{
    /// <summary>
    /// An ARGB colour as the host sends it. It converts to and from the WPF colour where a view needs one, so that
    /// the state it lives in (<see cref="EditorStateManager"/>) stays free of the WPF rendering assemblies.
    /// </summary>
    public struct ArgbColor
    {
        public ArgbColor(byte a, byte r, byte g, byte b)
        {
            A = a;
            R = r;
            G = g;
            B = b;
        }

        public byte A { get; }
        public byte R { get; }
        public byte G { get; }
        public byte B { get; }

        /// <summary>
        /// Both conversions copy the same four bytes, so a round trip through the WPF colour loses
        /// nothing.
        /// </summary>
        public static implicit operator Color(ArgbColor color) => Color.FromArgb(color.A, color.R, color.G, color.B);

        public static implicit operator ArgbColor(Color color) => new ArgbColor(color.A, color.R, color.G, color.B);

        /// <summary>
        /// Alpha comes first, two hex digits per channel. For example, (255, 255, 0, 0) gives
        /// #FFFF0000.
        /// </summary>
        public override string ToString() => $"#{A:X2}{R:X2}{G:X2}{B:X2}";
    }
}
