/*
 * Keeps an in-memory list of (from, to) pairs that mark which mated-part rows are shown in detail
 * view. All lookups go through GetBookmark, a linear scan for the first entry whose two members
 * both match by reference. Add, update and remove therefore all act on that first match. Adding a
 * pair that is already present does nothing.
 */
using System.Collections.Generic;
using System.Linq;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Components;

namespace Melnotro.Designer.SystemDesign.UI.InteractiveProperties.Adapters.Entries
{
    public class BookmarkManager<T>
        where T : class
    {
        /// <summary>
        /// Insertion order is kept, and AddBookmark is the only path that appends.
        /// </summary>
        private readonly List<DetailBookmark> bookmarks = new List<DetailBookmark>();
        
        private class DetailBookmark
        {
            public DetailBookmark(T from, T to)
            {
                FromComponent = from;
                ToComponent = to;
            }

            public T FromComponent { get; set; }

            public T ToComponent { get; set; }
        }

        private DetailBookmark GetBookmark(T from, T to)
        {
            // Because T is constrained to class, == compares references here, so two distinct
            // objects with equal values never match; a null member matches null.
            return bookmarks.FirstOrDefault(x => x.FromComponent == from && x.ToComponent == to);
        }

        public bool IsBookmarkExist(T from, T to)
        {
            return GetBookmark(from, to) != null;
        }

        public void AddBookmark(T from, T to)
        {
            if (!IsBookmarkExist(from, to))
            {
                bookmarks.Add(new DetailBookmark(from, to));
            }
        }

        public void UpdateBookmark(T oldFrom, T oldTo, T newFrom, T newTo)
        {
            var bookmark = GetBookmark(oldFrom, oldTo);

            if (bookmark != null)
            {
                bookmark.FromComponent = newFrom;
                bookmark.ToComponent = newTo;
            }
        }

        public void RemoveBookmark(T from, T to)
        {
            var bookmark = GetBookmark(from, to);

            if (bookmark != null)
            {
                bookmarks.Remove(bookmark);
            }
        }
    }
}
