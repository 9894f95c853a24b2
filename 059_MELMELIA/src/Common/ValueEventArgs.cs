namespace MELMELIA.Common
{
    /// <summary>
    /// Convenience class for passing around an arbitrary value in an Event-style argument
    /// </summary>
    public static class ValueEventArgs
    {
        /// <summary>
        /// Create a new ValueEventArgs object with given value
        /// </summary>
        public static ValueEventArgs<T> Create<T>(T value)
        {
            // Lets the type argument be inferred from the value.
            return new ValueEventArgs<T>(value);
        }
    }
}
