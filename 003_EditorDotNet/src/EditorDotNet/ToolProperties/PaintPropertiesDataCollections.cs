/*
 * Holds two static lists of ShapeShape values, each listing Rectangle, RoundedRectangle and
 * Ellipse in that order.
 */
using System.Collections.Generic;

namespace EditorDotNet.ToolProperties
{
    static class PaintPropertiesDataCollections
    {
        /// <summary>
        /// The getter returns the same list instance on every call, so edits made through it are
        /// seen by all callers.
        /// </summary>
        public static List<ShapeShape> MagnifyShapes { get; } = new List<ShapeShape>()
        {
            ShapeShape.Rectangle,
            ShapeShape.RoundedRectangle,
            ShapeShape.Ellipse
        };

        /// <summary>
        /// This is a separate list instance from MagnifyShapes, so editing one leaves the other
        /// unchanged.
        /// </summary>
        public static List<ShapeShape> BlurShapes { get; } = new List<ShapeShape>()
        {
            ShapeShape.Rectangle,
            ShapeShape.RoundedRectangle,
            ShapeShape.Ellipse
        };
    }
}
