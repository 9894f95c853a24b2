namespace MELMELIA.Collections
{
    /// <summary>Equality of the whole contents of an object, not only of its identity or key.</summary>
    public interface IDeepEquatable<in T>
    {
        bool DeepEquals(T other);
    }
}
