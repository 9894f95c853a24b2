/*
 * Pairs a rotation in degrees with a mirror flag as an immutable value. Floats convert implicitly
 * to unmirrored orientations, and adding a float turns the rotation while keeping the flag.
 * Equality and hashing use both fields exactly.
 */
using System;

namespace MELMELIA.Odb.Features
{
    public struct Orientation : IEquatable<Orientation>
    {
        public float Rotation { get; }
        public bool IsMirrored { get; }

        public Orientation(float rotation, bool isMirrored)
        {
            Rotation = rotation;
            IsMirrored = isMirrored;
        }

        public static implicit operator Orientation(float rotation)
        {
            return new Orientation(rotation, false);
        }

        public static Orientation operator +(float rotation, Orientation orientation)
        {
            // C# float remainder keeps the dividend's sign, so 270 + 180 gives 90 but -90 + 0
            // stays -90; the constructor never normalizes either.
            return new Orientation((rotation + orientation.Rotation) % 360, orientation.IsMirrored);
        }

        public bool Equals(Orientation other)
        {
            return this == other;
        }

        public override bool Equals(object obj)
        {
            if (obj is Orientation other)
            {
                return this == other;
            }
            else
            {
                return false;
            }
        }

        public static bool operator ==(Orientation a, Orientation b)
        {
            // Exact float comparison, so 0 and 360 count as different orientations.
            return a.Rotation == b.Rotation && a.IsMirrored == b.IsMirrored;
        }

        public static bool operator !=(Orientation a, Orientation b)
        {
            return !(a == b);
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(Rotation, IsMirrored);
        }

        public override string ToString()
        {
            string mirror = IsMirrored ? " mirrored" : "";
            return $"{Rotation}°{mirror}";
        }

        /// <summary>
        /// Builds a new instance on each access, equal to default(Orientation).
        /// </summary>
        public static Orientation None => new Orientation(0, false);

        /// <summary>
        /// Index i holds rotation (i % 4) * 90, mirrored when i is 4 or more; index 6 is 180
        /// mirrored.
        /// </summary>
        public static readonly Orientation[] Legacy =
        {
            new Orientation(0, false),
            new Orientation(90, false),
            new Orientation(180, false),
            new Orientation(270, false),
            new Orientation(0, true),
            new Orientation(90, true),
            new Orientation(180, true),
            new Orientation(270, true)
        };
    }
}
