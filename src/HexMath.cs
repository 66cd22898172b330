using System;
using System.Drawing;

namespace Genesis
{
    // Represents a spiral approximating a circle around the center of the
    // hex grid
    public class HexSpiral
    {
        Int32 _x, _y;
        Int32 _counter;
        MoveState _state = MoveState.LAST;
        Int32 _ring = 1;
        public Int32 Ring
        {
            get { return _ring; }
            set
            {
                // Just chose start in appropriate corner
                _ring = value;
                // Setting Ring moves Y up by ring - 1, placing the start on the top corner of that
                // ring; MoveNext then walks its six sides.
                _y += (_ring - 1);
                if (value == 1)
                    _state = MoveState.LAST;
                else
                    _state = MoveState.DownRight;
            }
        }


        public HexSpiral()
        {
        }

        public HexSpiral(Int32 x, Int32 y)
        {
            _x = x;
            _y = y;
        }

        public Int32 X
        {
            get { return _x; }
        }

        public Int32 Y
        {
            get { return _y; }
        }

        public void MoveNext()
        {
            // Use a state machine approach so that we can pause and resume the spiral

            if (_state == MoveState.LAST)
            {
                // Ready to start the next onion layer
                _y++;
                _state = MoveState.DownRight;
                _ring++;
                _counter = 0;
                return;
            }
            else if (_state == MoveState.DownRight)
            {
                _x++;
                // Odd columns sit half a cell higher in GetUnitHexCenter, so entering one changes
                // the row index.
                _y -= (_x & 1); // Odd ones drop down half a cell
            }
            else if (_state == MoveState.Down)
            {
                _y--;
            }
            else if (_state == MoveState.DownLeft)
            {
                _x--;
                _y -= (_x & 1);
            }
            else if (_state == MoveState.UpLeft)
            {
                _y += (_x & 1);
                _x--;
            }
            else if (_state == MoveState.Up)
            {
                _y++;
            }
            else if (_state == MoveState.UpRight)
            {
                _y += (_x & 1);
                _x++;
            }

            _counter++;
            // Each side of ring n has n - 1 steps; after the last side the state reaches LAST.
            if (_counter == _ring - 1)
            {
                _counter = 0;
                // Relies on the enum order, which follows the hexagon's sides clockwise and ends
                // with LAST.
                _state = _state + 1;
                // The last side ends on the ring's top cell, where the ring began, so the walk
                // steps straight out to the next ring's top instead of giving that cell twice.
                if (_state == MoveState.LAST)
                    MoveNext();
            }
        }

        enum MoveState
        {
            DownRight,
            Down,
            DownLeft,
            UpLeft,
            Up,
            UpRight,
            LAST,
        }
    }

    // Represents basic geometry calculations with a hex grid
    public class HexMath
    {
        public static readonly Double Sin60 = Math.Sqrt(3.0) * 0.5;

        public static Point GetHexCoordinates(Double x, Double y)
        {
            // Algorithm works by first finding the corner hex coordinates.  Then compares the distance
            // to each of the 2 corners closest to the point to figure out which is correct

            // Col is X coordinate
            Double col = Math.Floor(x / 1.5);

            // IsOdd is used for calculations.  Instead of using an "if", it uses a numeric value as 0 or 1
            // Odd columns are shifted half a cell up.
            Double isOdd = 0;
            if (((Int32)(Math.Abs(col)) & 1) == 1)
                isOdd = 1.0;

            // Calculate Row and Index
            Double row = Math.Floor((y + (1.0 - isOdd)) / 2.0);
            Double index = (-1.0 * (1.0 - isOdd)) + (2.0 * row);

            // Calculate Direction;
            Double direction = 0;
            Double boundIndex = index + 1;
            if (y > boundIndex)
                direction = 1;

            // We now have "corner" hex coordinates
            // The first corner (the smaller of which translates into row in this code) is a pair of coordinates X=col, Y=index
            // Other corner is X=col+1, Y=boundIndex

            // Now that we have the bounding corners, we compute the squared distances to them, then 
            // choose the smallest one to determine the final hex coordinates
            Double centerX = 1.5 * col;

            // Result is now ready to be checked
            Double diffX = x - centerX;
            // Only two candidate centers need comparing: the left column's center and the
            // neighbouring column's center above or below it, picked by direction.
            Double diffY = y - boundIndex;

            Double diffX2 = diffX - 1.5;
            Double diffY2 = y - (boundIndex - 1 + (2.0 * direction));

            Double dist1 = diffX * diffX + diffY * diffY;
            Double dist2 = diffX2 * diffX2 + diffY2 * diffY2;

            if (dist1 < dist2)
                return new Point((Int32)col, (Int32)row);
            else
            {
                // Falls into the neighbouring column, whose row shifts by the column parity and
                // the direction.
                return new Point((Int32)col + 1, (Int32)(row - (1.0 - isOdd) + direction));
            }
        }

        public static void GetUnitHexCenter(Int32 hexX, Int32 hexY, out Double xCenter, out Double yCenter)
        {
            xCenter = 1.5 * hexX;
            // Odd columns sit one unit higher. Example: (1,0) gives (1.5, 1); (2,0) gives (3, 0).
            yCenter = hexY * 2.0 + (hexX & 1) * 1.0;
        }
    }
}
