using System.Collections.Generic;
using System.Linq;
using MELMELIA.SchematicViewer.BusinessLayer.PDFParsing.Bookmarks;
using MELMELIA.SchematicViewer.BusinessLayer.Search;

namespace MELMELIA.SchematicViewer.BusinessLayer.PDFParsing
{
    /// <summary>
    /// Places the device bookmarks on the pages: a device is where its bookmark's search word is
    /// written on the bookmark's page (on any page when the bookmark names none).
    /// </summary>
    internal class MelnotroBookmarkLocator
    {
        /// <summary>Results by page; each result carries the device's label at the position of the word.</summary>
        public Dictionary<int, List<SearchResult>> FindLocations(IEnumerable<SearchResult> words, IEnumerable<DeviceLocation> devices)
        {
            var wordsByText = words.ToLookup(w => w.Text);
            var result = new Dictionary<int, List<SearchResult>>();

            foreach (var device in devices.Where(d => d.Id != null))
            {
                foreach (var word in wordsByText[device.Id].Where(w => device.Page < 0 || w.Page == device.Page))
                {
                    if (!result.TryGetValue(word.Page, out var onPage))
                    {
                        result[word.Page] = onPage = new List<SearchResult>();
                    }
                    onPage.Add(new SearchResult(word.Page, device.Label, word.Position, DescriptorType.Device));
                }
            }

            return result;
        }
    }
}
