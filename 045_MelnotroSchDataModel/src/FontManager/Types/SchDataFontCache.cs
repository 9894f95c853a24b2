/*
 * Keeps up to 64 native font handles keyed by font id and screen size, in most-recently-used
 * order. On a miss it creates a handle through the handler's HandleIndirectFontCreating. When
 * full, it destroys the least recently used handle to make room. All list access is serialized by
 * locking the list itself. InitializeData supplies the handler, and FinalizeData destroys every
 * handle before dropping it.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Versioning;
using RT_SchDataModel;

namespace Melnotro.Sch.DataModel.FontManager.Types
{
    public class SchDataFontCache
    {
        /// <summary>
        /// Once this many handles are cached, adding one evicts the last.
        /// </summary>
        private const int CMaxCacheSize = 64;
        /// <summary>
        /// Index 0 holds the most recently used item, and the last item is evicted first.
        /// </summary>
        private readonly List<SchDataFontCacheItem> list;
        private ISchDataFontManagerEventHandler eventHandler;

        public SchDataFontCache()
        {
            list = new List<SchDataFontCacheItem>();
        }

        public void InitializeData(ISchDataFontManagerEventHandler argEventHandler)
        {
            eventHandler = argEventHandler;
        }
        
        public void FinalizeData()
        {
            lock (list)
            {
                try
                {
                    foreach (var item in list)
                    {
                        DestroyFont(item.Handle);
                    }
                }
                finally
                {
                    list.Clear();
                }
            }

            eventHandler = null;
        }

        /// <summary>
        /// A hit moves the item to the front. A miss creates a handle from fontInfo. Because the
        /// key is only id and screen size, a cached handle is returned even when fontInfo differs.
        /// </summary>
        public IntPtr GetFontHandle(int fontId, int screenSize, ISchDataFontInfo fontInfo)
        {
            lock (list)
            {
                var item = FindCacheItem(fontId, screenSize) ?? AddCacheItem(fontId, screenSize, fontInfo);
                return item.Handle;
            }
        }

        private IntPtr CreateFont(ISchDataFontInfo fontInfo)
        {
            if (eventHandler != null)
            {
                IntPtr result;
                eventHandler.HandleIndirectFontCreating(fontInfo, out result);
                return result;
            }
            return IntPtr.Zero;
        }

        private void DestroyFont(IntPtr handle)
        {
            if (handle != IntPtr.Zero && eventHandler != null)
            {
                eventHandler.HandleIndirectFontDestroying(handle);
            }
        }

        /// <summary>
        /// A hit past index 0 is moved to the front, which keeps the list in most-recently-used
        /// order.
        /// </summary>
        private SchDataFontCacheItem FindCacheItem(int fontId, int screenSize)
        {
            var index = list.FindIndex(i => i.FontId == fontId && i.ScreenSize == screenSize);
            if (index == -1)
            {
                return null;
            }
            var result = list[index];
            if (index > 0)
            {
                list.Remove(result);
                list.Insert(0, result);
            }
            return result;
        }

        /// <summary>
        /// Creates the handle first. At 64 items, the last item's handle is destroyed and the item
        /// removed, so the count never exceeds 64. The new item goes to the front.
        /// </summary>
        private SchDataFontCacheItem AddCacheItem(int fontId, int screenSize, ISchDataFontInfo fontInfo)
        {
            var result = new SchDataFontCacheItem
            {
                FontId =  fontId, 
                ScreenSize = screenSize,
                Handle = CreateFont(fontInfo)
            };
            
            if (list.Count >= CMaxCacheSize)
            {
                var last = list[list.Count - 1];
                DestroyFont(last.Handle);
                list.Remove(last);
            }
            list.Insert(0, result);
            
            return result;
        }
    }
}
