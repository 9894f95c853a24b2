using System;

namespace MELMELIA.Common
{
    /// <summary>Event data carrying one value (made by <see cref="ValueEventArgs.Create{T}"/>).</summary>
    public class ValueEventArgs<T> : EventArgs
    {
        public ValueEventArgs(T value)
        {
            Value = value;
        }

        public T Value { get; }
    }
}
