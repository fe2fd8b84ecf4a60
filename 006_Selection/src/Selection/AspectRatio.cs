using System;

namespace Selection
{
    /// <summary>The aspect ratio a dragged region can be locked to (width : height).</summary>
    public enum AspectRatio
    {
        None,
        Ratio1x1,
        Ratio4x3,
        Ratio3x2,
        Ratio16x10,
        Ratio16x9,
        Ratio21x9
    }

    public static class AspectRatioExtensions
    {
        /// <summary>Width divided by height; throws for <see cref="AspectRatio.None"/>, which has no ratio.</summary>
        public static double Ratio(this AspectRatio aspectRatio)
        {
            switch (aspectRatio)
            {
                case AspectRatio.Ratio1x1: return 1.0;
                case AspectRatio.Ratio4x3: return 4.0 / 3.0;
                case AspectRatio.Ratio3x2: return 3.0 / 2.0;
                case AspectRatio.Ratio16x10: return 16.0 / 10.0;
                case AspectRatio.Ratio16x9: return 16.0 / 9.0;
                case AspectRatio.Ratio21x9: return 21.0 / 9.0;
                default: throw new ArgumentOutOfRangeException(nameof(aspectRatio), aspectRatio, "No ratio for this value.");
            }
        }
    }
}
