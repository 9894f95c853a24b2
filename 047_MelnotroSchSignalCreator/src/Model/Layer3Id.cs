/*
 * Value-type identifier wrapping a Guid. Create makes a new random id, while Empty wraps
 * Guid.Empty. Equality, ordering and hashing all delegate to the Guid, so ids can serve as
 * dictionary keys and sort keys.
 */
using System;

namespace Melnotro.Sch.SignalCreator.Model
{
    public readonly struct Layer3Id : IComparable, IComparable<Layer3Id>, IEquatable<Layer3Id>
    {
        /// <summary>
        /// A default(Layer3Id) also wraps Guid.Empty and so compares equal to Empty.
        /// </summary>
        public static Layer3Id Empty = new Layer3Id(Guid.Empty);
        private Guid Id { get; }

        public Layer3Id(Guid id)
        {
            Id = id;
        }

        public static Layer3Id Create()
        {
            return new Layer3Id(Guid.NewGuid());
        }

        public static bool operator ==(Layer3Id a, Layer3Id b)
        {
            return a.Id == b.Id;
        }

        public static bool operator !=(Layer3Id a, Layer3Id b)
        {
            return a.Id != b.Id;
        }

        public override string ToString()
        {
            return Id.ToString();
        }

        /// <summary>
        /// Null sorts before every id by returning 1; an object of another type throws
        /// ArgumentException.
        /// </summary>
        public int CompareTo(object obj)
        {
            if (obj == null)
                return 1;

            if (obj is Layer3Id other)
                return Id.CompareTo(other.Id);

            throw new ArgumentException($"{nameof(obj)} must be {nameof(Layer3Id)}");
        }

        public int CompareTo(Layer3Id other)
        {
            return Id.CompareTo(other.Id);
        }

        /// <summary>
        /// Null gives false, but a non-null object of another type throws ArgumentException instead
        /// of returning false.
        /// </summary>
        public override bool Equals(object o)
        {
            if (o == null)
                return false;

            if (o is Layer3Id other)
                return Id.Equals(other.Id);

            throw new ArgumentException($"obj must be {nameof(Layer3Id)}");
        }

        public bool Equals(Layer3Id other)
        {
            return Id.Equals(other.Id);
        }

        public override int GetHashCode()
        {
            return Id.GetHashCode();
        }
    }
}
