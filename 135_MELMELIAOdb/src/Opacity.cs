/*
 * An immutable opacity level stored as one byte from 0 (invisible) to 255 (opaque), compared,
 * hashed and printed by that byte alone.
 */
namespace MELMELIA.Odb
{
    public readonly struct Opacity : System.IEquatable<Opacity>
    {
        public byte Value { get; }

        /// <summary>
        /// Create a new instance.
        /// </summary>
        /// <param name="value">Value in range 0-255.</param>
        public Opacity(byte value)
        {
            this.Value= value;
        }

        /// <summary>
        /// Create a new instance.
        /// </summary>
        /// <param name="value">Value in range 0-255.</param>
        /// <exception cref="System.ArgumentOutOfRangeException"></exception>
        public Opacity(int value)
        {
            // Values outside 0-255 are rejected here because the cast below would wrap silently,
            // so 256 would otherwise become 0 and -1 would become 255.
            if((value < byte.MinValue) || (value > byte.MaxValue))
            {
                throw new System.ArgumentOutOfRangeException( nameof( value ) );
            }

            // After the range check the cast cannot change the number.
            this.Value= ( byte )value;
        }

        public bool Equals( Opacity other )
        {
            return this.Value.Equals( other.Value );
        }

        public override bool Equals( object obj )
        {
            // A null or any non-Opacity object yields false.
            return ( obj is Opacity a ) && this.Equals( a );
        }

        public override int GetHashCode()
        {
            return this.Value.GetHashCode();
        }

        public static bool operator==( Opacity x, Opacity y )
        {
            return x.Equals( y );
        }

        public static bool operator!=( Opacity x, Opacity y )
        {
            return !x.Equals( y );
        }

        public override string ToString()
        {
            return this.Value.ToString();
        }

        /// <summary>
        /// These two instances are built once, through the int constructor, and mark both ends of
        /// the range.
        /// </summary>
        public static Opacity Invisible { get; } = new Opacity( 0 );
        public static Opacity Opaque { get; } = new Opacity( 255 );
    }
}
