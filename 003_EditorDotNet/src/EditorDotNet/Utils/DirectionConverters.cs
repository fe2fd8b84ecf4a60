/*
 * Converts between a 2D offset and one of eight compass directions or None, with negative Y
 * meaning north. PointToDirection keeps only the signs of X and Y. DirectionToPoint rebuilds an
 * integer offset of the given magnitude on each moving axis, e.g. Point(-3, 5) gives SouthWest,
 * and SouthWest with magnitude 2 gives (-2, 2).
 */
using System;
using System.Windows;
using WPFCommonControls;

namespace EditorDotNet.Utils
{
    internal class DirectionConverters
    {
        public static Direction PointToDirection(Point size)
        {
            // Each axis is compared with zero exactly, so a component of exactly 0 counts as no
            // movement on that axis; Point(-3, 0) gives West.
            if (size.X < 0)
            {
                if (size.Y < 0)
                {
                    return Direction.NorthWest;
                }
                if (size.Y > 0)
                {
                    return Direction.SouthWest;
                }
                return Direction.West;
            }

            if (size.X > 0)
            {
                if (size.Y < 0)
                {
                    return Direction.NorthEast;
                }
                if (size.Y > 0)
                {
                    return Direction.SouthEast;
                }
                return Direction.East;
            }
            // Reached only when X is exactly zero, so the result is purely vertical or None.
            if (size.Y < 0)
            {
                return Direction.North;
            }
            if (size.Y > 0)
            {
                return Direction.South;
            }
            return Direction.None;
        }

        /// <summary>
        /// Diagonals use the full magnitude on both axes, so they are about 1.41 times longer than
        /// straight moves.
        /// </summary>
        public static Tuple<int, int> DirectionToPoint(Direction direction, int magnitude)
        {
            switch (direction)
            {
                case Direction.NorthWest:
                    return new Tuple<int, int>(-magnitude, -magnitude);
                case Direction.North:
                    return new Tuple<int, int>(0, -magnitude);
                case Direction.NorthEast:
                    return new Tuple<int, int>(magnitude, -magnitude);
                case Direction.West:
                    return new Tuple<int, int>(-magnitude, 0);
                case Direction.None:
                    return new Tuple<int, int>(0, 0);
                case Direction.East:
                    return new Tuple<int, int>(magnitude, 0);
                case Direction.SouthWest:
                    return new Tuple<int, int>(-magnitude, magnitude);
                case Direction.South:
                    return new Tuple<int, int>(0, magnitude);
                case Direction.SouthEast:
                    return new Tuple<int, int>(magnitude, magnitude);
            }

            // Any Direction value not matched above gives no offset, like None.
            return new Tuple<int, int>(0, 0);
        }
    }
}
