using System;
using System.Collections.Generic;
using System.Linq;
using MELMELIA.Common;
using MELMELIA.SchematicViewer.BusinessLayer.Search;

namespace MELMELIA.SchematicViewer.BusinessLayer.PDFParsing.Bookmarks
{
    /// <summary>
    /// Simple class to hold parse results in a composed way.
    /// </summary>
    internal class BookmarkParseResult
    {
        private class DeviceComparer : IEqualityComparer<DeviceDescriptor>
        {
            public bool Equals(DeviceDescriptor x, DeviceDescriptor y)
            {
                if (x == null && y == null)
                {
                    return true;
                }

                // one or both are null
                if (x == null || y == null)
                {
                    return false;
                }

                return x.Reference == y.Reference;
            }

            public int GetHashCode(DeviceDescriptor obj)
            {
                return obj.Reference.GetHashCode();
            }
        }

        private class PinComparer : IEqualityComparer<PinDescriptor>
        {
            public bool Equals(PinDescriptor x, PinDescriptor y)
            {
                if (x == null && y == null)
                {
                    return true;
                }

                // one or both are null
                if (x == null || y == null)
                {
                    return false;
                }

                // Pins are equal only when both device references and pin keys match exactly.
                return m_dc.Equals(x.Device, y.Device) && x.PinKey == y.PinKey;
            }

            public int GetHashCode(PinDescriptor obj)
            {
                // Hashes the device with the same comparer used in Equals, so equal pins always
                // hash alike.
                HashCode hash = new HashCode();
                hash.Add(obj.Device, m_dc);
                hash.Add(obj.PinKey);
                return hash.ToHashCode();
            }
            private DeviceComparer m_dc = new DeviceComparer();
        }

        private class NetComparer : IEqualityComparer<NetDescriptor>
        {
            public bool Equals(NetDescriptor x, NetDescriptor y)
            {
                // both are null
                if (x == null && y == null)
                {
                    return true;
                }

                // one or both are null
                if (x == null || y == null)
                {
                    return false;
                }

                return x.NetName == y.NetName;
            }

            public int GetHashCode(NetDescriptor obj)
            {
                // Hashes the net name only; a null NetName would throw here.
                return obj.NetName.GetHashCode();
            }
        }

        public bool HasResults => (DeviceIDs.Count > 0 || PinIDs.Count > 0 || NetIDs.Count > 0);

        /// <summary>
        /// Collection of device IDs, and their page locations
        /// </summary>
        public HashSet<DeviceLocation> DeviceIDs { get; private set; }

        /// <summary>
        /// A collection of device pins and their search terms.
        /// </summary>
        public Dictionary<PinDescriptor, string> PinIDs { get; private set; }

        /// <summary>
        /// A collection of Net names, and their search terms (which can be applied cross device by matching for an exact device and pin).
        /// </summary>
        public Dictionary<NetDescriptor, HashSet<string>> NetIDs { get; private set; }

        public BookmarkParseResult()
        {
            DeviceIDs = new HashSet<DeviceLocation>();
            PinIDs = new Dictionary<PinDescriptor, string>(new PinComparer());
            NetIDs = new Dictionary<NetDescriptor, HashSet<string>>(new NetComparer());
        }

        public IEnumerable<SearchResult> GetDeviceLocations(DeviceDescriptor device, IPdfSearcher searcher)
        {
            // we need some kind of intelligence to distinguish between devices with contextual labels that are considered ordinal
            // e.g. with values of C1 and C2. For that reason, we need to match the page to the device if possible
            IEnumerable<DeviceLocation> locationSearchCandidates = DeviceIDs.Where(dl => dl.Label.Equals(device.Reference, System.StringComparison.CurrentCultureIgnoreCase));
            if (!locationSearchCandidates.Any())
            {
                // if this device does not have one directly matched against it (e.g. U41 is an option case), then
                // we perform a blanket (but not generalised) search for anything with the word U41, e.g. U41, U41-1, U41-2.
                locationSearchCandidates = DeviceIDs.Where(dl => dl.IsCandidateFor(device));
            }

            // presumption that unique ids have been already generated but not guaranteed unique
            var finalResults = locationSearchCandidates
                .SelectMany(sd => SearchForBookmarkId(sd.Id, searcher));

            return finalResults;
        }

        public IEnumerable<SearchResult> GetPinLocations(PinDescriptor pin, IPdfSearcher searcher)
        {
            string searchTerm = null;
            if (PinIDs.TryGetValue(pin, out searchTerm))
            {
                return SearchForBookmarkId(searchTerm, searcher);
            }

            return Enumerable.Empty<SearchResult>();
        }

        public IEnumerable<SearchResult> GetNetLocations(NetDescriptor net, IPdfSearcher searcher)
        {
            HashSet<string> searchTerms = null;
            if (NetIDs.TryGetValue(net, out searchTerms))
            {
                // Lazy: searches run only when enumerated, and again on every enumeration.
                return searchTerms.SelectMany(i => SearchForBookmarkId(i, searcher));
            }

            return Enumerable.Empty<SearchResult>();
        }

        private IEnumerable<SearchResult> SearchForBookmarkId(string id, IPdfSearcher searcher)
        {
            // presumption that unique ids have been already generated but not guaranteed unique
            var results = searcher.Words.Search(id, SearchType.WholeWord);
            // The fallback runs only when the whole-word search finds nothing, so substring hits
            // never mix with exact hits.
            if (!results.Any())
            {
                // sometimes exact matches will fail because multiple pages will have copies of the same identifier on it
                // e.g. when you have an ASIC with 700 pins and 12 pages assigned to it
                results = searcher.Words.Search(id, SearchType.Contains);
            }

            return results;
        }
    }
}
