/*
 * Top-level pin-info container. It holds component infos keyed by string and a numeric DocumentId
 * that is distinct within the process. When a file-name provider is attached, the document listens
 * for rename events. On each rename it moves every component's pin-report path from the old base
 * path to the new one, so relative paths still point to the same file. Keys must be unique within
 * a document, and CreateComponentInfo generates a GUID when no key is given.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using FPGA.PinMapper.Helpers;
using FPGA.PinMapper.ServerDocument;

namespace FPGA.PinMapper.PinInfoDataStorage
{
    public class PinInfoDocument : BaseDataObject
    {
        /// <summary>
        /// Shared by all documents and incremented atomically, so each instance gets its own id,
        /// starting at 1.
        /// </summary>
        private static int documentIdCounter;
        
        private readonly List<ComponentInfo> componentInfos = new List<ComponentInfo>();
        private IFileNameProvider fileNameProvider;

        public PinInfoDocument()
        {
            DocumentId = Interlocked.Increment(ref documentIdCounter);
        }
        
        public string UniqueId { get; set; }
        public int DocumentId { get; }

        public string FileName => FileNameProvider?.FileName;

        public IFileNameProvider FileNameProvider
        {
            get { return fileNameProvider;  }
            set
            {
                // Assigning the same provider again does not unsubscribe and resubscribe it.
                if (fileNameProvider == value)
                {
                    return;
                }                
                if (fileNameProvider != null)
                {
                    // Unsubscribes the old provider so its later renames no longer rewrite this
                    // document's paths.
                    fileNameProvider.FileNameChanged -= OnFileNameChangedEvent;
                }
                fileNameProvider = value;
                if (fileNameProvider != null)
                {
                    fileNameProvider.FileNameChanged += OnFileNameChangedEvent;
                }
            }
        }

        private void OnFileNameChangedEvent(IFileNameProvider sender, FileNameChangedEventArgs e)
        {
            // Names equal by SameText need no path rewrite.
            if (e.OldName.SameText(e.NewName))
            {
                return;
            }

            foreach (var componentInfo in ComponentInfos)
            {
                // Components without a pin table are skipped.
                componentInfo.PinTable?.SetNewBasePath(e.OldName, e.NewName);
            }
        }

        internal IEnumerable<ComponentInfo> ComponentInfos => componentInfos;

        public int ComponentInfoCount => componentInfos.Count;

        public ComponentInfo GetComponentInfo(int index)
        {
            return componentInfos[index];
        }

        internal void AddComponentInfo(ComponentInfo componentInfo)
        {
            // A duplicate key throws before the list is changed.
            if (FindComponentInfo(componentInfo.Key) != null)
            {
                throw new Exception("ComponentInfo with same a key already exists: " + componentInfo.Key);
            }
            componentInfos.Add(componentInfo);
        }

        public ComponentInfo CreateComponentInfo(string key)
        {
            // A null or empty key is replaced by a fresh GUID string.
            if (string.IsNullOrEmpty(key))
            {
                key = Guid.NewGuid().ToString();
            }

            var newComponentInfo = new ComponentInfo(this, key);
            AddComponentInfo(newComponentInfo);
            return newComponentInfo;
        }
        
        public ComponentInfo FindComponentInfo(string key)
        {
            // Returns null when no key matches.
            return componentInfos.FirstOrDefault(ci => ci.KeyIs(key));
        }

        public void RemoveComponentInfo(string key)
        {
            // Removes every matching entry and does nothing when none match; removed infos still
            // reference this document through Document.
            componentInfos.RemoveAll(ci => ci.KeyIs(key));
        }
    }
}
