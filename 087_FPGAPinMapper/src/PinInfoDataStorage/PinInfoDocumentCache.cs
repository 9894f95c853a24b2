/*
 * Maps each DocumentId to a weak reference, so a cached document can still be garbage-collected.
 * The indexer returns null both for an unknown id and for a document that has been collected.
 * AddOrSet reuses the existing weak reference when the id is already present.
 */
using System;
using System.Collections.Generic;

namespace FPGA.PinMapper.PinInfoDataStorage
{
    internal class PinInfoDocumentCache
    {
        private readonly Dictionary<int, WeakReference> documents = new Dictionary<int, WeakReference>();
        
        internal PinInfoDocument this[int id]
        {
            get
            {
                if (!documents.TryGetValue(id, out WeakReference weakRef))
                {
                    return null;
                }

                return (PinInfoDocument) weakRef.Target;
            }
        }

        internal void AddOrSet(PinInfoDocument document)
        {
            var key = document.DocumentId;
            
            if (documents.TryGetValue(key, out WeakReference weakRef))
            {
                weakRef.Target = document;
                return;
            }
            
            documents.Add(key, new WeakReference(document));
        }
    }
}
