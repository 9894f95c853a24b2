namespace Melnotro.VersionControl.Contracts.Interfaces.Cache
{
    /// <summary>
    /// Interface that must be implemented for every item to use with our managed caches
    /// </summary>
    public interface ICacheObject
    {
        /// <summary>
        /// Unique key that will be used to store the object in the cache
        /// </summary>
        string Key { get; }
    }
}
