using System.Windows.Controls;
using System.Windows.Media;

namespace EditorDotNet.ToolThemes
{
    // Contrast calculations from https://stackoverflow.com/questions/37025941/select-most-contrast-color-for-the-back-color
    public class ContrastColor
    {
        public static Color GetContrastingColor(Color surroundingColor)
        {
            // If our color is grayscale
            if (surroundingColor.R == surroundingColor.G && surroundingColor.R == surroundingColor.B)
            {
                // Use white if we're below 50% black (127). Use black if we're closer to white
                return surroundingColor.R > 127 ? Colors.Black : Colors.White;
            }

            // Welcome to the magic zone
            // https://stackoverflow.com/questions/596216/formula-to-determine-brightness-of-rgb-color#596243
            // This will determine the relative luminatnce of the color specified
            double unweightedLuminatnceValue = (0.2126 * surroundingColor.ScR + 0.7152 * surroundingColor.ScG + 0.0722 * surroundingColor.ScB);

            // Determine where the luminance value falls on a 0-1 scale (below 0.5 goes white, otherwise black)
            bool isUnderBrightnessThreshold = unweightedLuminatnceValue < 0.5;

            return isUnderBrightnessThreshold ? Colors.White : Colors.Black;
        }
    }
}
