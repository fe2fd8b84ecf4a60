// Stand-in for the maker's WPFCommonControls.Direction (library not available).
// The nine positions in compass order, Center in the middle; the compass names are the same values.
namespace WPFCommonControls
{
    public enum Direction
    {
        Undefined = -1,
        TopLeft = 0,
        Top = 1,
        TopRight = 2,
        Left = 3,
        Center = 4,
        Right = 5,
        BottomLeft = 6,
        Bottom = 7,
        BottomRight = 8,
        NorthWest = TopLeft,
        North = Top,
        NorthEast = TopRight,
        West = Left,
        East = Right,
        SouthWest = BottomLeft,
        South = Bottom,
        SouthEast = BottomRight,
        MiddleCenter = Center,

        // The editor's names for the same positions: WC1* (the shadow-direction picker), None (centred, no offset), Down.
        WC1TopLeft = TopLeft,
        WC1Top = Top,
        WC1TopRight = TopRight,
        WC1Left = Left,
        WC1Center = Center,
        WC1Right = Right,
        WC1BottomLeft = BottomLeft,
        WC1Bottom = Bottom,
        WC1BottomRight = BottomRight,
        None = Center,
        Down = Bottom
    }
}
