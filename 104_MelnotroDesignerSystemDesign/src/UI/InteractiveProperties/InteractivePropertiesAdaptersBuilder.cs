/*
 * Turns the selected drawing items of a document UI into property adapters, reusing adapters
 * cached per document and per item Id. GetAdapters merges the current and previous selection and
 * resolves linked property items to their parent. For each item it takes a live cached adapter or
 * builds one through DrawingObjectAdapterFactory, then sets its selection flag. A one-shot timer,
 * re-armed after every sweep, drops cache entries left untouched for the adapter lifetime.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Threading;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Helpers;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Document;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Geometry;
using Melnotro.Designer.SystemDesign.Helpers;
using Melnotro.Designer.SystemDesign.Interfaces.UI;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Entries;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Modules;
using Melnotro.Designer.SystemDesign.UI.InteractiveProperties.Adapters;
using Melnotro.Designer.SystemDesign.UI.InteractiveProperties.Adapters.Connection;
using Melnotro.Designer.SystemDesign.UI.InteractiveProperties.Adapters.Entries.ConnectionEntries;
using Melnotro.Designer.SystemDesign.UI.InteractiveProperties.Adapters.Entries.ModuleEntry;
using Melnotro.Designer.SystemDesign.UI.InteractiveProperties.Adapters.Geometry;
using Melnotro.Designer.SystemDesign.UI.InteractiveProperties.Adapters.Module;
using Melnotro.Infrastructure.Composition;
using Rt_SystemDesign;

namespace Melnotro.Designer.SystemDesign.UI.InteractiveProperties
{
    [Export(typeof(IInteractivePropertiesAdaptersBuilder))]
    public class InteractivePropertiesAdaptersBuilder : IInteractivePropertiesAdaptersBuilder
    {
        /// <summary>
        /// The outer key is the drawing document and the inner key is the drawing object's Id; each
        /// item records when it was last handed out. The timer sweep runs on a thread-pool thread
        /// while GetAdapters may be running on the caller's thread.
        /// </summary>
        private readonly ConcurrentDictionary<DrawingDocument, ConcurrentDictionary<int, AdapterCacheItem>> docToAdaptersCache = new ConcurrentDictionary<DrawingDocument, ConcurrentDictionary<int, AdapterCacheItem>>();
        private readonly IComponentCompositionService componentCompositionService;
        private const int AdapterLifetimeInMinutes = 3;

        private readonly Timer cleanUpTimer;
        /// <summary>
        /// Two minutes serves as both the first delay and the gap between sweeps. An entry idle for
        /// three minutes is therefore removed within about five minutes of its last use.
        /// </summary>
        private readonly TimeSpan timeout = new TimeSpan(0, 0, 2, 0);

        [ImportingConstructor]
        public InteractivePropertiesAdaptersBuilder([Import] IComponentCompositionService componentCompositionService)
        {
            Contract.Requires<NullReferenceException>(componentCompositionService != null);
            this.componentCompositionService = componentCompositionService;
            // An infinite period makes the timer fire once; CleanUpCache re-arms it when done, so
            // sweeps never overlap.
            cleanUpTimer = new Timer(CleanUpCache, null, timeout, Timeout.InfiniteTimeSpan);
        }

        private void CleanUpCache(object state)
        {
            var now = DateTime.Now;
            foreach (var asd in docToAdaptersCache.Values)
            {
                var keysToRemove = new List<AdapterCacheItem>();

                foreach (var adapterCache in asd.Values)
                {
                    // Example: a sweep at minute 10 removes items last used at minute 7 or
                    // earlier.
                    if (adapterCache.DateTime <= now.AddMinutes(-AdapterLifetimeInMinutes))
                    {
                        keysToRemove.Add(adapterCache);
                    }
                }

                foreach (var key in keysToRemove)
                {
                    AdapterCacheItem removedItem;
                    // Removal uses the adapter's GetIdentity(), so that value must equal the
                    // drawing object Id the adapter was cached under.
                    asd.TryRemove(key.Adapter.GetIdentity(), out removedItem);
                }
            }

            cleanUpTimer.Change(timeout, Timeout.InfiniteTimeSpan);
        }

        public IList<IDrawingPrimitive> GetAdapters(IDrawingDocumentUI ui, DrawingDocumentItem[] selectedItems)
        {
            return GetAdapters(ui, selectedItems, null);
        }

        public IList<IDrawingPrimitive> GetAdapters(IDrawingDocumentUI ui, DrawingDocumentItem[] selectedItems, DrawingDocumentItem[] oldSelectedItems)
        {
            var result = new List<IDrawingPrimitive>();
            if (ui == null)
            {
                return result;
            }

            // Old selections are processed too, so their adapters get IsSelected set to false.
            // Distinct below ensures an item present in both lists is handled only once.
            var allItems = new List<DrawingObject>();
            if (!selectedItems.IsNullOrEmpty())
            {
                allItems.AddRange(selectedItems);
            }
            
            if (!oldSelectedItems.IsNullOrEmpty())
            {
                allItems.AddRange(oldSelectedItems);
            }

            // A fresh document adapter is built on each call but is passed only to newly created
            // adapters; cached adapters keep the one they were made with.
            var doc = new DrawingDocumentAdapter(ui.ServerDocument, ui.DrawingDocument);
            componentCompositionService.SatisfyImportsOnce(doc);

            foreach (var selectedItem in allItems.Distinct())
            {
                var drawingObject = selectedItem;

                if (drawingObject is LinkedPropertyDocumentItem)
                {
                    // A linked property item stands for its parent, which is skipped when it is
                    // missing or detached from a document.
                    drawingObject = ((LinkedPropertyDocumentItem)drawingObject).Parent;

                    if (drawingObject?.Document == null)
                    {
                        continue;
                    }
                }

                ConcurrentDictionary<int, AdapterCacheItem> docAdaptersCache;
                AdapterCacheItem adapterCacheItem;

                bool adapterIsNotInCache = true;
                // An item counts as selected when it is listed in selectedItems directly or is the
                // parent of a selected linked property item; items found only in oldSelectedItems
                // end up false.
                var isSelected = selectedItems != null && (selectedItems.Contains(drawingObject) || selectedItems.OfType<LinkedPropertyDocumentItem>().Any(i => Equals(i.Parent, drawingObject)));
                if (drawingObject.Document != null && docToAdaptersCache.TryGetValue(drawingObject.Document, out docAdaptersCache))
                {
                    if (docAdaptersCache.TryGetValue(drawingObject.Id, out adapterCacheItem))
                    {
                        adapterCacheItem.DateTime = DateTime.Now;
                        var cachedAdapter = adapterCacheItem.Adapter;
                        // A cache hit refreshes the timestamp even when the adapter turns out
                        // dead, and a dead adapter is rebuilt below.
                        adapterIsNotInCache = cachedAdapter.Model.Page == null; // be sure adapter is alive

                        if (!adapterIsNotInCache)
                        {
                            cachedAdapter.IsSelected = isSelected;

                            result.Add(cachedAdapter);
                        }
                    }
                }

                if (adapterIsNotInCache)
                {
                    var adapter = DrawingObjectAdapterFactory.GetGraphicalObjectAdapter(drawingObject, doc);
                    if (adapter != null)
                    {
                        componentCompositionService.SatisfyImportsOnce(adapter);
                        adapter.IsSelected = isSelected;

                        if (drawingObject.Document != null)
                        {
                            // Objects with no document are never cached, so they get a new adapter
                            // on every call.
                            docToAdaptersCache.GetOrAdd(drawingObject.Document, key => new ConcurrentDictionary<int, AdapterCacheItem>()).TryAdd(drawingObject.Id, new AdapterCacheItem(adapter));
                        }

                        result.Add(adapter);
                    }
                }
            }

            // Distinct drops repeats. For example, when an item and its linked property are both
            // selected, the parent is visited twice and the second visit returns the same cached
            // adapter.
            return result.Distinct().ToList();
        }

        public IDrawingDocument GetDocumentAdapter(IDrawingDocumentUI ui)
        {
            var document = new DrawingDocumentAdapter(ui.ServerDocument, ui.DrawingDocument);
            componentCompositionService.SatisfyImportsOnce(document);
            return document;
        }

        /// <summary>
        /// Pairs an adapter with its last access time, which is set on creation and refreshed on
        /// each cache hit; the sweep compares this time against the lifetime.
        /// </summary>
        private class AdapterCacheItem
        {
            public AdapterCacheItem(DrawingObjectAdapter adapter)
            {
                Adapter = adapter;
                DateTime = DateTime.Now;
            }

            public DateTime DateTime { get; set; }

            public DrawingObjectAdapter Adapter { get; }
        }
    }
}
