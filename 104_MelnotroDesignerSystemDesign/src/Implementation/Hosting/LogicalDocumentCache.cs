/*
 * Keeps logical documents by integer id through weak references, so the cache never keeps a
 * document alive by itself. AddOrSet repoints an existing entry instead of adding a second key,
 * which Dictionary.Add would reject. The indexer returns null for an unknown id or a collected
 * document.
 */
using System;
using System.Collections.Generic;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation;

namespace Melnotro.Designer.SystemDesign.Implementation.Hosting
{
    internal class LogicalDocumentCache
    {
        private readonly Dictionary<int, WeakReference> documents = new Dictionary<int, WeakReference>();

        internal LogicalDocumentCache()
        {
        }

        internal void AddOrSet(LogicalDocument document)
        {
            int id = document.DocumentId;
            WeakReference existingReference;
            if (documents.TryGetValue(id, out existingReference))
            {
                existingReference.Target = document;
            }
            else
            {
                documents.Add(id, new WeakReference(document, false));
            }
        }

        internal LogicalDocument this[int id] => 
            documents.TryGetValue(id, out WeakReference reference) ? (LogicalDocument)reference.Target : null;
    }
}
