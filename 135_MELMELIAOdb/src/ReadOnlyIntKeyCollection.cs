/*
 * Supplies one shared, empty, zero-capacity collection per element type, created once in a nested
 * generic static class and reused by every call.
 */
namespace MELMELIA.Odb
{
    internal static class ReadOnlyIntKeyCollection
    {
        public static IReadOnlyIntKeyCollection<T> Empty<T>()
        {
            return EmptyIReadOnlyIntKeyCollection<T>.Instance;
        }

        private static class EmptyIReadOnlyIntKeyCollection<T>
        {
            public static readonly IReadOnlyIntKeyCollection<T> Instance = new IntKeyCollection<T>(0);
        }
    }
}
