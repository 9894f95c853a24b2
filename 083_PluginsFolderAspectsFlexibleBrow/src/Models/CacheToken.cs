/*
 * Wraps any object as a cache identifier. Validate throws InvalidOperationException when the
 * identifier is null or a blank string. None is the default value with a null CacheID, so
 * validating None throws.
 */
namespace Plugins.FolderAspects.FlexibleBrowseItems.Wpf.Models
{
    using System;

    public struct CacheToken
    {
        public static CacheToken None;

        public CacheToken(object cacheID)
        {
            CacheID = cacheID;
        }

        public object CacheID { get; private set; }

        public void Validate()
        {
            if (CacheID is null)
            {
                throw new InvalidOperationException("Cache ID cannot be null!");
            }
            if (CacheID is String && String.IsNullOrWhiteSpace((String)CacheID))
            {
                throw new InvalidOperationException("Cache ID cannot be empty!");
            }
        }
    }
}
