using SharpDX;
using SharpDX.Mathematics.Interop;
using System;
using System.Linq;

namespace MELMELIA.LayoutViewer.BusinessLayer
{
    /// <summary>
    /// Spatial index implementation.
    /// Based on https://stackoverflow.com/a/1301884/37966
    /// </summary>
    internal struct SpatialKey : IComparable<SpatialKey>, IEquatable<SpatialKey>
    {
        /// <summary>
        /// Encoded bits:
        /// 0-12 (0x00001fff) y coord
        /// 13-25 (0x03ffe000) x coord
        /// 26-30 (0x7c000000) Key scale
        /// </summary>
        private int m_bits;

        private const int CoordMask = 0x00001fff;
        /// <summary>
        /// Coordinates are stored biased by this offset, so each axis holds -4096 to 4095 in 13
        /// bits.
        /// </summary>
        private const int CoordOffset = 0x00001000;
        public const int NumKeyBits = 13;
        public const int MinKeyScale = 0;
        public const int MaxKeyScale = 31;

        // 0.48 mm occupies one tile
        public const float MinSquareSize = 0.00048828125f;

        // 1 Mm occupies one tile
        public const float MaxSquareSize = (1L << MaxKeyScale) * 0.00048828125f;

        //  KeyScale 0-31: one tile 0.4mm->1Mm
        public readonly int KeyScale => (int)((uint)m_bits >> (NumKeyBits * 2)) & MaxKeyScale;

        public readonly int X => ((int)((uint)m_bits >> NumKeyBits) & CoordMask) - CoordOffset;

        public readonly int Y => (m_bits & CoordMask) - CoordOffset;

        public SpatialKey(int scale, int x, int y)
        {
            if (scale < MinKeyScale || scale > MaxKeyScale)
                throw new System.ArgumentException("length is not valid");
            if (x >= CoordOffset || x < -CoordOffset)
                throw new System.ArgumentException("x is out of range");
            if (y >= CoordOffset || y < -CoordOffset)
                throw new System.ArgumentException("y is out of range");
            // Shifts bind looser than additions, so scale lands in bits 26-30, x plus offset in
            // 13-25 and y plus offset in 0-12.
            m_bits = (((scale << NumKeyBits) + (x + CoordOffset) << NumKeyBits) + (y + CoordOffset));
        }

        private static bool CheckParams(int scale, int x, int y)
        {
            return (scale >= MinKeyScale && scale <= MaxKeyScale)
                && (x < CoordOffset && x >= -CoordOffset)
                && (y < CoordOffset && y >= -CoordOffset);
        }

        public int CompareTo(SpatialKey other)
        {
            // These are tile centres in units of a quarter MinSquareSize. Each is an odd number
            // times 2^scale, so keys of different scales never match, and CompareTo returns 0 only
            // for equal keys.
            long aX = 2L * X + 1L << KeyScale;
            long aY = 2L * Y + 1L << KeyScale;
            long bX = 2L * other.X + 1L << other.KeyScale;
            long bY = 2L * other.Y + 1L << other.KeyScale;

            // Finds the most significant bit using integer downsampling
            // as described in https://stackoverflow.com/a/1301884/37966
            //
            // and using the optimisation mentioned in the comment preceeding it

            var x = unchecked((ulong)(aX ^ bX));
            var y = unchecked((ulong)(aY ^ bY));

            // true if x and y have the same most significant bit
            bool samexand0y = ((x ^ y) < x) && ((x ^ y) < y);

            // If the most significant bit in x is the same as or above the one in y
            if (samexand0y || x > y)
            {
                // The highest differing bit of x is at least as high as that of y, so x decides.
                // This orders keys along a Z-order curve of their centres, with x winning ties.
                return aX.CompareTo(bX);
            }

            return aY.CompareTo(bY);
        }

        public bool Equals(SpatialKey other)
        {
            return this.m_bits.Equals(other.m_bits);
        }

        override public bool Equals(System.Object obj)
        {
            if (obj is SpatialKey)
            {
                var keyObj = (SpatialKey)obj;
                return Equals(keyObj);
            }
            return false;
        }

        override public int GetHashCode()
        {
            return m_bits;
        }

        override public string ToString()
        {
            return $"(({Left},{Right}),({Top},{Bottom}))";
        }

        public readonly float SquareSize => MinSquareSize * (1L << KeyScale);

        /// <summary>
        /// Tiles step by half their size but span a full size, so neighbours overlap by half. For
        /// scale 0 and X 0, the centre is MinSquareSize/4 and the span runs from -MinSquareSize/4
        /// to 3*MinSquareSize/4.
        /// </summary>
        public readonly float CentreX => (2 * X + 1) * (SquareSize / 4);

        public readonly float CentreY => (2 * Y + 1) * (SquareSize / 4);

        public readonly RawVector2 Centre => new RawVector2(CentreX, CentreY);

        public readonly float Left => CentreX - (SquareSize / 2);

        public readonly float Right => CentreX + (SquareSize / 2);

        public readonly float Top => CentreY - (SquareSize / 2);

        public readonly float Bottom => CentreY + (SquareSize / 2);

        public readonly RawRectangleF Rectangle
        {
            get
            {
                var x = X;
                var y = Y;
                var wh = SquareSize * 0.25f;
                // These are the same edges as Left, Right, Top and Bottom: the centre minus or
                // plus two quarters of the size.
                float left = (2 * x - 1) * wh;
                float top = (2 * y - 1) * wh;
                float right = (2 * x + 3) * wh;
                float bottom = (2 * y + 3) * wh;

                return new RawRectangleF(left, top, right, bottom);
            }
        }

        public SpatialKey(SpatialKey spatialKey, float squareSize)
        {
            var newScale = (int)(Math.Log(squareSize / MinSquareSize, 2) + 0.5);

            if(newScale < MinKeyScale || newScale > MaxKeyScale)
            {
                throw new System.ArgumentException($"Square size {squareSize} is not in the valid range");
            }

            var bits = spatialKey.m_bits;
            var origScale = spatialKey.KeyScale;

            // A key already at this scale or coarser is kept as it is and is never narrowed.
            if (newScale <= origScale)
            {
                m_bits = bits;
            }
            else
            {
                // Arithmetic shifts floor negative values too, giving the coarser tile whose
                // middle half holds this tile's middle half.
                m_bits = new SpatialKey(
                    newScale,
                    spatialKey.X >> (newScale - origScale),
                    spatialKey.Y >> (newScale - origScale)).m_bits;
            }

        }

        public SpatialKey(Vector2 point, float squareSize)
        {
            var scale = (int)(Math.Log(squareSize / MinSquareSize, 2) + 0.5);

            // Only an exact power-of-two multiple of MinSquareSize is accepted.
            if (new SpatialKey(scale, 0, 0).SquareSize != squareSize)
            {
                throw new System.ArgumentException($"Square size {squareSize} is not in the valid range");
            }

            // The point lands in the middle half of tile x, at least a quarter of the size from
            // each edge.
            var x = (int)Math.Floor(point.X / (squareSize / 2));
            var y = (int)Math.Floor(point.Y / (squareSize / 2));

            // Step up a scale until x and y fit in 13 bits. This stops at MaxKeyScale, where the
            // constructor throws if they still don't fit.
            for (; scale < MaxKeyScale && !CheckParams(scale, x, y); ++scale, x >>= 1, y >>= 1) ;

            m_bits = new SpatialKey(scale, x, y).m_bits;
        }

        public bool Intersects(RawRectangleF r)
        {
            return r.IntersectsRectangle(Rectangle);
        }

        public bool Contains(RawRectangleF r)
        {
            return Left <= r.Left && Right >= r.Right && Top <= r.Top && Bottom >= r.Bottom;
        }

        /// <summary>
        /// Create the *best* spatial key that entirely covers the rectangle
        /// </summary>
        /// <param name="rectangle"></param>
        public SpatialKey(RawRectangleF rectangle)
        {
            // Create a spatial key for the Square that contains the rectangle
            // and is the highest resolution possible

            Vector2 centre = new Vector2(0.5f * (rectangle.Left + rectangle.Right), 0.5f * (rectangle.Bottom + rectangle.Top));

            // Gets the size of the largest side of the rectangle
            float squareSize = Math.Max(rectangle.Right - rectangle.Left, rectangle.Bottom - rectangle.Top);

            // Special case for 0 size rectangles: use min square size
            if (squareSize < MinSquareSize)
                squareSize = MinSquareSize;
 
            // Inverted version of SquareSize = MinSquareSize * (1 << KeyScale);
            int newScale = (int)(Math.Log(squareSize / MinSquareSize, 2) + 0.0001);

            // Need to get back to an actual float that is equivalent to a power of 2
            squareSize = MinSquareSize * (1L << newScale);
            SpatialKey sKey = new SpatialKey(centre, squareSize);
            // Re-read the size, since the point constructor may have moved to a coarser scale.
            squareSize = sKey.SquareSize;

            // Past MaxKeyScale, the resizing constructor throws, so a rectangle too large for any
            // tile ends in ArgumentException.
            while (!sKey.Contains(rectangle))
            {
                squareSize *= 2;
                sKey = new SpatialKey(sKey, squareSize);
            }

            m_bits = sKey.m_bits;
        }
    }
}
