/*
 * Finds where a netlist element (a device, net or pin) appears in the schematic PDF and lets the
 * user step through those hits. Setting SearchDescriptor resets all state. The first SelectNext or
 * SelectPrevious then runs Search, which sends the descriptor to DeviceSearch, NetSearch or
 * PinSearch, puts saved overrides ahead of the matches, drops hits before SearchFromPageStart or
 * near a page corner, and builds the navigation cursor. SearchProgress is a 1-based counter for
 * the UI and moves alongside that cursor. OverrideSearchResult stores the current hit in the
 * override settings so that later searches for the same element list it first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MELMELIA.Collections;
using MELMELIA.Controls.NetlistElement;
using MELMELIA.Common;
using MELMELIA.SchematicViewer.BusinessLayer.PDFParsing;
using MELMELIA.SchematicViewer.BusinessLayer.UserFeedback;

namespace MELMELIA.SchematicViewer.BusinessLayer.Search
{
    internal class NetlistSearchController : NetlistElementController, INetlistSearchController, INavigationDisplayer,
        INetlistElementController, IDisposable
    {
        private readonly IBoardQueryController m_boardQueryController;
        private readonly ISearchOverrideSettings m_overrideSettings;
        private readonly IPdfSearcher m_viewer;
        /// <summary>
        /// Element being searched for. It is null after ResetSearch, and Search then yields no
        /// results.
        /// </summary>
        private IDescriptor m_elementDescriptorSearchItem;
        private bool m_isDisposed;
        /// <summary>
        /// Device references and net names cached by EnsureNetlistDevicesAndNetsCached;
        /// DeviceSearch uses them to drop words that are net names but not device names.
        /// </summary>
        private HashSet<string> m_deviceNames;
        private HashSet<string> m_netNames;
        /// <summary>
        /// Cursor over m_searchResults built by Search. It is null before the first search and
        /// after a reset; SelectNext and SelectPrevious dereference it only after QueryForSearch
        /// has built it.
        /// </summary>
        private SearchResultCollection m_searchResultNavigation;
        private readonly List<SearchResult> m_searchResults = new List<SearchResult>();
        /// <summary>
        /// Hits already stored as overrides for the current element, so OverrideSearchResult never
        /// stores the same hit twice. GetOverrides replaces its contents with the overrides it
        /// loads.
        /// </summary>
        private readonly List<SearchResult> m_currentSearchOverrides = new List<SearchResult>();
        /// <summary>
        /// Stays true until QueryForSearch has run Search once for the current descriptor;
        /// ResetSearch sets it back to true.
        /// </summary>
        private bool m_newSearch = true;

        public NetlistSearchController(string boardName, IBoardQueryController boardQueryController,
            ISearchOverrideSettings overrideSettings, IPdfSearcher viewer)
        {
            BoardName = boardName;
            NumSearchResults = 0;
            SearchProgress = 0;
            m_boardQueryController = boardQueryController;
            m_overrideSettings = overrideSettings;
            m_viewer = viewer;
            Display = NetlistElementDisplay.Devices | NetlistElementDisplay.Nets | NetlistElementDisplay.Pins;
        }

        public void Dispose()
        {
            Dispose(disposing: true);
        }

        /// <summary>
        /// Results are cleared and the cursor disposed only on the first call with disposing true,
        /// but the flag is set on every call.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!m_isDisposed && disposing)
            {
                m_searchResults?.Clear();
                m_searchResultNavigation?.Dispose();
            }

            m_isDisposed = true;
        }

        public event EventHandler ResultsFound;
        public event EventHandler NetListSearchResultChanged;

        /// <summary>
        /// False when the viewer has no bookmark parse result.
        /// </summary>
        public bool HasMelnotroBookmarks => m_viewer.BookmarkParseResult?.HasResults ?? false;

        public IDescriptor SearchDescriptor
        {
            get { return m_elementDescriptorSearchItem; }
            set
            {
                // The reset runs before the null check, so even a rejected null value still clears
                // the previous search and may save its current hit as a session-only override.
                ResetSearch(removeHighlight: true);
                m_elementDescriptorSearchItem = value
                                                ?? throw new ArgumentException("Argument cannot be null");
            }
        }

        public string BoardName { get; set; }
        public int NumSearchResults { get; private set; }
        public int SearchProgress { get; private set; }
        public bool OverrideEnabled => m_overrideSettings.OverridesEnabled;
        public bool StartNewSearchFromPage { get;  set; }
        public int SearchFromPageStart { get; set; }

        public string CurrentNetSearchPin
        {
            get
            {
                // Only net searches carry pin names, which come from the pin fallback in
                // NetSearch. SearchProgress is 1-based, so progress 1 reads m_searchResults[0].
                if (!(SearchDescriptor is NetDescriptor)
                    || !m_searchResults.Any())
                {
                    return null;
                }

                return m_searchResults[SearchProgress - 1].PinName;
            }
        }

        /// <summary>
        /// Saves the hit under the cursor as an override for the current element. It does nothing
        /// when there is no current hit or when that hit is already stored.
        /// </summary>
        public void OverrideSearchResult(bool isSessionOnly)
        {
            if (m_searchResultNavigation == null
                || m_searchResultNavigation.Current == null)
            {
                return;
            }

            var result = m_searchResultNavigation.Current;

            if (m_currentSearchOverrides.Contains(result))
            {
                return;
            }

            var descriptor = m_elementDescriptorSearchItem;
            var position = result.Position;

            // Converts the merged document's page index into the source PDF and its local page
            // number, which is what the stored override records.
            var page = m_viewer.MergedPdfInfo.GetPdfPage(result.Page, out var pdf);

            var searchOverride = new SearchOverride
            {
                Board = BoardName, ElementType = m_elementDescriptorSearchItem.GetDescriptorType().ToString(),
                ElementReference = descriptor.ToString(outputAlphaOnly: false), Text = result.Text,
                Position = new UserFeedback.Position
                {
                    FileName = pdf.Path, Page = page, BLX = position.BottomLeftX,
                    BLY = position.BottomRightY, TRX = position.TopRightX, TRY = position.TopRightY
                },
                IsSessionOnly = isSessionOnly, PinName = result.PinName
            };

            // For a pin, the override either becomes a device override or carries the owning
            // device's text and position (see AddDeviceResultToPinSearchOverride).
            if (descriptor is PinDescriptor pin)
            {
                AddDeviceResultToPinSearchOverride(searchOverride, pin, result);
            }

            m_currentSearchOverrides.Add(result);
            m_overrideSettings.AddSearchOverride(searchOverride);
        }

        public void ResetSearch(bool removeHighlight)
        {
            if (m_elementDescriptorSearchItem != null)
            {
                // Before clearing, the hit the user was viewing is kept as a session-only
                // override; this does nothing if no search has run.
                OverrideSearchResult(isSessionOnly: true);
            }

            m_searchResults.Clear();
            m_currentSearchOverrides.Clear();

            if (removeHighlight)
            {
                m_viewer.ClearSearchResultHighlights();
            }

            if (m_searchResultNavigation != null)
            {
                m_searchResultNavigation.Dispose();
                m_searchResultNavigation = null;
            }

            m_elementDescriptorSearchItem = null;
            m_newSearch = true;
            NumSearchResults = 0;
            SearchProgress = 0;
            // Raised even when nothing was found, so listeners can refresh the counter to 0.
            NetListSearchResultChanged?.Invoke(sender: this, EventArgs.Empty);
        }

        /// <summary>
        /// Clears the base class's cached elements and rebuilds the device and net name sets from
        /// the board query controller.
        /// </summary>
        public void Repopulate()
        {
            Invalidate();
            EnsureNetlistDevicesAndNetsCached(forceReset: true);
        }

        public bool SelectNext()
        {
            // The search runs lazily on the first step after a reset.
            QueryForSearch();

            // With 3 results, progress 3 gives 4 % 4 = 0, which wraps to 1. With 0 results, 1 % 1
            // = 0, which also becomes 1.
            SearchProgress = (SearchProgress + 1) % (NumSearchResults + 1);

            if (SearchProgress == 0)
            {
                SearchProgress = 1;
            }

            NetListSearchResultChanged?.Invoke(sender: this, EventArgs.Empty);

            // Returns false when the cursor cannot move; SearchProgress has already changed by
            // then.
            return Select(m_searchResultNavigation.Next);
        }

        public bool SelectPrevious()
        {
            QueryForSearch();

            // With 3 results, 1 becomes 0, which maps to 3; from 0 (no prior step) the C#
            // remainder is -1 % 4 = -1, which also maps to 3.
            SearchProgress = (SearchProgress - 1) % (NumSearchResults + 1);

            // With 0 results, -1 % 1 is 0, so progress is set to NumSearchResults, which is 0.
            if (SearchProgress <= 0)
            {
                SearchProgress = NumSearchResults;
            }

            NetListSearchResultChanged?.Invoke(sender: this, EventArgs.Empty);

            return Select(m_searchResultNavigation.Previous);
        }

        /// <summary>
        /// Uses the base class search with a prefix match, asking for one item.
        /// NetlistSearchTextSanitiser calls this to test candidate terms.
        /// </summary>
        public bool HasMatchingNetlistElement(string text)
        {
            IEnumerable<NetlistElementDropDownItem> results = this.Search(amount: 1, text, exactMatch: out _,
                searchFromStart: true);

            return results.Any();
        }

        private void QueryForSearch()
        {
            if (m_newSearch)
            {
                Search();
            }

            m_newSearch = false;
        }

        private delegate bool Navigation();

        /// <summary>
        /// The delegate moves the cursor. Only when it succeeds does the viewer select and scroll
        /// to the new current hit and ResultsFound fire.
        /// </summary>
        private bool Select(Navigation navigation)
        {
            if (navigation())
            {
                m_viewer.SelectNetlistSearchResult(m_searchResultNavigation.Current, forceMove: true);
                ResultsFound?.Invoke(sender: this, EventArgs.Empty);
                return true;
            }
            return false;
        }

        // Implementation of abstract methods below
        protected override IEnumerable<DeviceDescriptor> GetDevices()
        {
            // Manually added devices are appended after the board's own devices.
            return m_boardQueryController.GetDeviceDescriptors(BoardName).Concat(m_boardQueryController.GetManualDeviceDescriptors(BoardName));
        }

        protected override IEnumerable<PinDescriptor> GetPins()
        {
            return m_boardQueryController.GetPinDescriptors(BoardName);
        }

        protected override IEnumerable<NetDescriptor> GetNets()
        {
            return m_boardQueryController.GetNetDecriptors(BoardName);
        }

        private void EnsureNetlistDevicesAndNetsCached(bool forceReset)
        {
            // With forceReset false, each set is built only when it is still null; Repopulate
            // passes true to rebuild both.
            m_deviceNames = forceReset || m_deviceNames == null ? new HashSet<string>(GetDevices().Select(d => d.Reference)) : m_deviceNames;
            m_netNames = forceReset || m_netNames == null ? new HashSet<string>(GetNets().Select(n => n.NetName)) : m_netNames;
        }

        // Implementation below

        private void AddDeviceResultToPinSearchOverride(SearchOverride searchOverride, PinDescriptor pin,
            SearchResult result)
        {
            // only override with device override if the match was not a pin override
            if (!result.Descriptor.Equals(DescriptorType.Pin))
            {
                // "Normal" component
                searchOverride.ElementReference = pin.Device.ToString(outputAlphaOnly: false);
                return;
            }

            // get device (parent) text and pos.
            searchOverride.DeviceText = result.OwningDeviceResult.Text;
            // The device box shares the pin's file and page and uses the same corner-to-field
            // mapping as the pin position.
            searchOverride.DevicePosition = new UserFeedback.Position
            {
                FileName = searchOverride.Position.FileName, Page = searchOverride.Position.Page,
                BLX = result.OwningDeviceResult.Position.BottomLeftX,
                BLY = result.OwningDeviceResult.Position.BottomRightY,
                TRX = result.OwningDeviceResult.Position.TopRightX,
                TRY = result.OwningDeviceResult.Position.TopRightY
            };
        }

        /// <summary>
        /// Loads the stored overrides for the descriptor, keeps those still found in the document,
        /// converts them to results and records them in m_currentSearchOverrides. Returns an empty
        /// sequence, without touching that list, when none are stored.
        /// </summary>
        private IEnumerable<SearchResult> GetOverrides(IDescriptor descriptor)
        {
            var searchOverrides = m_overrideSettings.GetOverrides(descriptor);

            if (!searchOverrides.Any())
            {
                return Enumerable.Empty<SearchResult>();
            }

            searchOverrides = ValidateOverrides(searchOverrides);

            var searchResultOverrides =
                searchOverrides.Select(or => CreateSearchResultFromOverride(or, descriptor));

            m_currentSearchOverrides.Clear();
            m_currentSearchOverrides.AddRange(searchResultOverrides);

            return searchResultOverrides;
        }

        /// <summary>
        /// ElementType is parsed back into a DescriptorType. A pin override that has device text
        /// and position becomes a pin result owning a device result; otherwise the result is typed
        /// only if parsing succeeds.
        /// </summary>
        private SearchResult CreateSearchResultFromOverride(SearchOverride searchOverride, IDescriptor descriptor)
        {
            var isDescriptorType =
                Enum.TryParse(searchOverride.ElementType, out DescriptorType descriptorType);

            // Maps the stored file and local page back to the merged page index.
            var page = m_viewer.MergedPdfInfo.GetPage(searchOverride.Position.FileName,
                searchOverride.Position.Page);

            var text = searchOverride.Text;

            var position = new Coordinates(searchOverride.Position.BLX, searchOverride.Position.BLY,
                searchOverride.Position.TRX, searchOverride.Position.TRY);

            SearchResult searchResult;
            if (descriptor is PinDescriptor && searchOverride.DevicePosition != null && searchOverride.DeviceText != null)
            {
                var devicePosition = new Coordinates(searchOverride.DevicePosition.BLX, searchOverride.DevicePosition.BLY,
                    searchOverride.DevicePosition.TRX, searchOverride.DevicePosition.TRY);

                var deviceSearchResult = new SearchResult(page, searchOverride.DeviceText, devicePosition, DescriptorType.Device);
                searchResult = new SearchResult(page, text, position, DescriptorType.Pin, deviceSearchResult);
            }
            else
            {
                searchResult = isDescriptorType ? new SearchResult(page, text, position, descriptorType) :
                    new SearchResult(page, text, position);
            }

            return searchResult.WithPinName(searchOverride.PinName);
        }

        /// <summary>
        /// Lazily keeps overrides whose file and page still map into the merged document (GetPage
        /// does not return -1) and which the word index reports as present on that page.
        /// </summary>
        private IEnumerable<SearchOverride> ValidateOverrides(IEnumerable<SearchOverride> overrides)
        {
            foreach (var o in overrides)
            {
                var page = m_viewer.MergedPdfInfo.GetPage(o.Position.FileName, o.Position.Page);

                if (page != -1 && m_viewer.Words.Contains(o, page))
                {
                    yield return o;
                }
            }
        }

        private IEnumerable<SearchResult> OverrideResults(IEnumerable<SearchResult> results,
            IDescriptor descriptor)
        {
            // Union keeps the override results first, then adds search results not equal to any
            // earlier item, so the list also loses exact duplicates.
            return GetOverrides(descriptor).Union(results).ToList();
        }

        private void Search()
        {
            m_searchResults.Clear();

            if (m_elementDescriptorSearchItem != null)
            {
                // Board descriptors yield nothing. Results on pages before SearchFromPageStart are
                // dropped before the corner filter.
                var allDescriptorSearchResults =
                    m_elementDescriptorSearchItem.Switch(DeviceSearch, NetSearch, PinSearch,
                            (BoardDescriptor _) => Enumerable.Empty<SearchResult>())
                        .Where(x => x.Page >= SearchFromPageStart);
                // Materialised so that the lazy searches run only once.
                allDescriptorSearchResults = RemoveCornerResults(allDescriptorSearchResults).ToList();
                m_searchResults.AddRange(allDescriptorSearchResults);
            }

            NumSearchResults = m_searchResults.Count;
            // NumSearchResults and the cursor are rebuilt from the same list, so the counter and
            // the navigation agree.
            m_searchResultNavigation = m_searchResults.ToSearchResultCollection();
        }

        /// <summary>
        /// Searches in layers: multi-part word matches, bookmark locations, then whole-word
        /// matches, or starts-with matches if there are no whole-word ones. A contains search runs
        /// only when all of those are empty.
        /// </summary>
        private IEnumerable<SearchResult> DeviceSearch(DeviceDescriptor device)
        {
            var results = m_viewer.Words.Search(device.Reference, SearchType.MultiPart);

            // If the results include any subpin results, ensure that only 
            // the exact text for those search results appear in the results
            // List, to disallow displaying sub results in the results
            // drop down list which navigation cannot handle.
            EnsureNetlistDevicesAndNetsCached(forceReset: false);

            // A word is kept unless it is a net name that is not also a device reference.
            results = results.Where(r => !m_netNames.Contains(r.Text) || m_deviceNames.Contains(r.Text));

            // Add bookmark (for Altiums) results before word results, as
            // word search results are to be ranked higher for this device.
            results = results.Concat(m_viewer.BookmarkParseResult.GetDeviceLocations(device, m_viewer).Select(sr =>
            {
                // Bookmark hits are marked WholeWord, which also makes RankPinSearchResults treat
                // pins near them as exact device matches.
                sr.DeviceSearchType = SearchType.WholeWord; //must treat them as "whole word" because we don't know where they contain multi-part text
                return sr;
            }));

            var wholeWordSearchResults = m_viewer.Words.Search(device.Reference, SearchType.WholeWord);

            if (wholeWordSearchResults.Any())
            {
                results = results.Concat(wholeWordSearchResults);
            }
            else
            {
                results = results.Concat(m_viewer.Words.Search(device.Reference, SearchType.StartsWith));
            }

            if (!results.Any())
            {
                results = results.Concat(m_viewer.Words.Search(device.Reference, SearchType.Contains));
            }

            // Overrides go first; then, among results close to one another, only the first is
            // kept.
            return RemoveDuplicateResults(OverrideResults(results, device));
        }

        /// <summary>
        /// Uses bookmark net locations (deduplicated) plus whole-word matches of the net name. If
        /// both are empty, it searches every pin on the net; if that also finds nothing, it returns
        /// a contains search.
        /// </summary>
        private IEnumerable<SearchResult> NetSearch(NetDescriptor net)
        {
            IEnumerable<SearchResult> results = RemoveDuplicateResults(m_viewer.BookmarkParseResult.GetNetLocations(net, m_viewer));
            var wholeWordSearchResults = m_viewer.Words.Search(net.NetName, SearchType.WholeWord);
            results = results.Concat(wholeWordSearchResults);

            if (!results.Any())
            {
                var pins = m_boardQueryController.GetNetPins(net);
                results = pins.ZipMany(PinSearch);

                if (!results.Any())
                {
                    // This last fallback is returned directly, without overrides being merged in.
                    return m_viewer.Words.Search(net.NetName, SearchType.Contains);
                }
            }

            return OverrideResults(results, net);
        }

        /// <summary>
        /// Finds the owning device first. For devices with three or fewer pins, the device hits
        /// count as pin hits, with device overrides ahead of them. Pin-key words on each device
        /// hit's page are then appended, exact device matches before partial ones, each group
        /// ordered by distance. Every result is tagged with the pin's name.
        /// </summary>
        private IEnumerable<SearchResult> PinSearch(PinDescriptor pin)
        {
            var deviceResults = DeviceSearch(pin.Device);
            IEnumerable<SearchResult> results = RemoveDuplicateResults(m_viewer.BookmarkParseResult.GetPinLocations(pin, m_viewer));

            if (m_boardQueryController.IsThreeOrFewerPinDevice(pin.Device))
            {
                var deviceOverrideResults = GetOverrides(pin.Device);

                if (deviceOverrideResults.Any())
                {
                    // Union drops device hits that equal a device override already in the list.
                    results = deviceOverrideResults.Concat(results).Union(deviceResults);
                }
                else
                {
                    results = results.Concat(deviceResults);
                }
            }

            SearchResult AddPinName(SearchResult result) => result.WithPinName(pin.ToString());

            var pinDescriptorSearchResults = new List<SearchResult>();
            foreach (var deviceResult in deviceResults)
            {
                // The pin key is searched only on the page where that device hit lies.
                var pinMatches = m_viewer.Words.Search(pin.PinKey, SearchType.WholeWord, deviceResult.Page);
                pinDescriptorSearchResults.AddRange(pinMatches.Select(p => new SearchResult(p.Page, p.Text, p.Position,
                    DescriptorType.Pin, deviceResult)));
            }

            var rankings = RankPinSearchResults(pinDescriptorSearchResults);

            // Appends one match type in rank order; calling it for Exact and then Partial puts all
            // exact matches first.
            void AddRankedResults(SearchRank.DeviceMatchType type)
            {
                results = results.Concat(rankings
                    .OrderBy(rank => rank.Rank)
                    .Where(rank => rank.MatchType == type)
                    .Select(rank => rank.Result));
            }

            AddRankedResults(SearchRank.DeviceMatchType.Exact);
            AddRankedResults(SearchRank.DeviceMatchType.Partial);

            return OverrideResults(results, pin).Select(AddPinName);
        }

        /// <summary>
        /// A pin counts as Exact when its device was found by a multi-part or whole-word match,
        /// otherwise Partial. Its rank is its distance from that device hit, so nearer pins sort
        /// earlier.
        /// </summary>
        private IEnumerable<SearchRank> RankPinSearchResults(IEnumerable<SearchResult> pinSearchResults)
        {
            var result = new List<SearchRank>();

            if (!pinSearchResults.Any())
            {
                return result;
            }

            foreach (var pin in pinSearchResults)
            {
                bool isExact = pin.OwningDeviceResult.DeviceSearchType.Equals(SearchType.MultiPart) ||
                               pin.OwningDeviceResult.DeviceSearchType.Equals(SearchType.WholeWord);
                var match = isExact ? SearchRank.DeviceMatchType.Exact : SearchRank.DeviceMatchType.Partial;
                result.Add(new SearchRank(pin, pin.DistanceFrom(pin.OwningDeviceResult), match));
            }

            return result.OrderBy(rank => rank.Rank);
        }

        /// <summary>
        /// Keeps the first of any results that are close to one another and preserves the input
        /// order; each result is compared against every result kept so far.
        /// </summary>
        private IEnumerable<SearchResult> RemoveDuplicateResults(IEnumerable<SearchResult> results)
        {
            var resultsCopy = new List<SearchResult>();

            foreach (var result in results)
            {
                if (!resultsCopy.Any(r => r.IsCloseTo(result)))
                {
                    resultsCopy.Add(result);
                }
            }

            return resultsCopy;
        }

        /// <summary>
        /// Page-unit distance below which a hit counts as touching a corner.
        /// </summary>
        private const double m_minDistanceFromCorner = 1.5;
        /// <summary>
        /// Drops any hit whose box lies within 1.5 of any of the four page corners, with the origin
        /// at the bottom-left and the far corners taken from the viewer's page dimensions.
        /// </summary>
        private IEnumerable<SearchResult> RemoveCornerResults(IEnumerable<SearchResult> results)
        {
            var resultsCopy = new List<SearchResult>(0);
            foreach (var result in results)
            {
                var pageMaxDimensions = m_viewer.GetPageDimensions(result.Page);
                var bottomLeftDistance = result.Position.GetShortestDistanceToPoint((0, 0));
                if (bottomLeftDistance < m_minDistanceFromCorner)
                    continue;
                var bottomRightDistance = result.Position.GetShortestDistanceToPoint((pageMaxDimensions.width, 0));
                if (bottomRightDistance < m_minDistanceFromCorner)
                    continue;
                var topLeftDistance = result.Position.GetShortestDistanceToPoint((0, pageMaxDimensions.height));
                if (topLeftDistance < m_minDistanceFromCorner)
                    continue;
                var topRightDistance = result.Position.GetShortestDistanceToPoint((pageMaxDimensions.width, pageMaxDimensions.height));
                if (topRightDistance < m_minDistanceFromCorner)
                    continue;
                resultsCopy.Add(result);
            }

            return resultsCopy;
        }
    }
}
