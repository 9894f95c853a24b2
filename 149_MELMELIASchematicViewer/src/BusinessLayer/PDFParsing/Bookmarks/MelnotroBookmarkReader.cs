using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using MELMELIA.Common;

namespace MELMELIA.SchematicViewer.BusinessLayer.PDFParsing.Bookmarks
{
    /// <summary>
    /// Class responsible for parsing pdf bookmarks for a pdf document.
    /// This version works with bookmarks created from Melnotro Designer PDF export.
    /// </summary>
    internal class MelnotroBookmarkReader : IBookmarkReader
    {
        /// <summary>
        /// May be shared with a caller-supplied result, so several readers can accumulate into one
        /// object.
        /// </summary>
        private readonly BookmarkParseResult m_result;

        /// <summary>
        /// Regular expression options for parsing location locations found in the Melnotro Designer PDF bookmarks.
        /// </summary>
        private static readonly Regex[] m_regexOptions =
        {
            new Regex(@"^_FindWord\(([0-9]+), ""([^\r\n]+)""\);$", RegexOptions.Compiled),
            new Regex(@"^_FindWords\(([0-9]+),new Array\(""([^\r\n]+)""\)\);$", RegexOptions.Compiled)
        };

        /// <summary>
        /// When set, the Nets subtree and pin children are skipped and only component entries are
        /// read.
        /// </summary>
        public bool DeviceIdsOnly { get; set; } = false;

        /// <summary>
        /// Constructor.
        /// </summary>
        public MelnotroBookmarkReader()
        {
            m_result = new BookmarkParseResult();
        }

        /// <summary>
        /// Create a new parser that works against an existing parser.
        /// </summary>
        /// <param name="existingResults">Partial bookmarks to add to. Must not be null.</param>
        /// <exception cref="ArgumentNullException">If <paramref name="existingResults"/> is null.</exception>
        public MelnotroBookmarkReader(BookmarkParseResult existingResults)
        {
            // Throws ArgumentNullException for a null result, as the documentation states.
            Guard.AgainstNull(existingResults, nameof(existingResults));
            m_result = existingResults;
        }

        /// <summary>
        /// Read the bookmarks from a PDF document.
        /// </summary>
        public BookmarkParseResult Parse(pdftron.PDF.Bookmark firstBookmark, CancellationToken cancelToken)
        {
            // Walks siblings; unrecognised titles are searched recursively, so Components and Nets
            // may sit at any depth.
            for (; firstBookmark.IsValid(); firstBookmark = firstBookmark.GetNext())
            {
                if (cancelToken.IsCancellationRequested)
                {
                    // Cancellation returns null instead of a partial result, so callers must
                    // handle null.
                    return null;
                }

                string title = firstBookmark.GetTitle();

                if (title == "Components")
                {
                    ParseComponentsBookmark(firstBookmark, cancelToken);
                }
                else if (!DeviceIdsOnly && title == "Nets")
                {
                    ParseNetsBookmark(firstBookmark, cancelToken);
                }
                else
                {
                    if (firstBookmark.HasChildren())
                    {
                        // The recursive call's return value is ignored; its results are written
                        // into the shared m_result.
                        Parse(firstBookmark.GetFirstChild(), cancelToken);
                    }
                }
            }

            return m_result;
        }

        private void ParseNetsBookmark(pdftron.PDF.Bookmark netMark, CancellationToken token)
        {
            if (!netMark.HasChildren())
            {
                return;
            }

            for (pdftron.PDF.Bookmark mark = netMark.GetFirstChild();
                mark.IsValid();
                mark = mark.GetNext())
            {
                if (token.IsCancellationRequested)
                {
                    return;
                }

                // Each child of Nets is one net; its title becomes the net name.
                ParseNetBookmark(mark, token);
            }
        }

        private void ParseNetBookmark(pdftron.PDF.Bookmark netMark, CancellationToken cancelToken)
        {
            if (!netMark.HasChildren())
            {
                return;
            }

            pdftron.PDF.Bookmark mark = netMark.GetFirstChild();
            string netName = netMark.GetTitle();

            for (; mark.IsValid(); mark = mark.GetNext())
            {
                if (cancelToken.IsCancellationRequested)
                {
                    return;
                }

                var title = mark.GetTitle();
                if (title == "Pins")
                {
                    ParseNetLocations(netName, mark);
                }
                else if (title == "NetLabels" ||
                         title == "Ports")
                {
                    // ignore as they usually aren't searchable
                }
                else
                {
                    if (mark.HasChildren())
                    {
                        // Nested groups recurse with their own title as the net name, so locations
                        // attach to the innermost named node.
                        ParseNetBookmark(mark, cancelToken);
                    }
                    else
                    {
                        TryAddUniqueId(mark, (text, id, page) =>
                        {
                            // The empty first argument means nets are keyed by name only, which
                            // matches NetComparer.
                            var net = new NetDescriptor(string.Empty, netName);
                            if (m_result.NetIDs.ContainsKey(net))
                            {
                                m_result.NetIDs[net].Add(id);
                            }
                            else
                            {
                                m_result.NetIDs.Add(net, new HashSet<string> { id });
                            }
                        });
                    }
                }
            }
        }

        private void ParseNetLocations(string netName, pdftron.PDF.Bookmark netLocationsBookmark)
        {
            if (!netLocationsBookmark.HasChildren())
            {
                return;
            }

            for (pdftron.PDF.Bookmark mark = netLocationsBookmark.GetFirstChild();
                 mark.IsValid();
                 mark = mark.GetNext())
            {
                // Pin locations for a net are merged into that net's search-term set; the set
                // removes duplicate terms.
                TryAddUniqueId(mark, (title, id, page) =>
                {
                    var net = new NetDescriptor(string.Empty, netName);
                    if (m_result.NetIDs.ContainsKey(net))
                    {
                        m_result.NetIDs[net].Add(id);
                    }
                    else
                    {
                        m_result.NetIDs.Add(net, new HashSet<string> { id });
                    }
                });
            }
        }

        private void ParseComponentsBookmark(pdftron.PDF.Bookmark componentMark, CancellationToken cancelToken)
        {
            if (!componentMark.HasChildren())
            {
                return;
            }

            for (pdftron.PDF.Bookmark mark = componentMark.GetFirstChild();
                mark.IsValid();
                mark = mark.GetNext())
            {
                if (cancelToken.IsCancellationRequested)
                {
                    return;
                }

                ParseDeviceBookmark(mark);
            }
        }

        private void ParseDeviceBookmark(pdftron.PDF.Bookmark deviceMark)
        {
            // HashSet.Add returns false for a duplicate location, so the same device bookmark
            // never creates two entries.
            TryAddUniqueId(deviceMark, (title, id, page) =>
            {
                // if a device is already added it's safe to eat the error; we don't want it in 2 different pages!
                m_result.DeviceIDs.Add(new DeviceLocation(title, id, page));
            });

            if (!DeviceIdsOnly)
            {
                if (deviceMark.HasChildren())
                {
                    ParsePinBookmarks(deviceMark);
                }
            }
        }

        private void ParsePinBookmarks(pdftron.PDF.Bookmark deviceMark)
        {
            if (!deviceMark.HasChildren())
            {
                return;
            }
            pdftron.PDF.Bookmark pinMark = deviceMark.GetFirstChild();

            while (pinMark.IsValid())
            {
                // A child that has children of its own is treated as a nested device and is parsed
                // recursively.
                if (pinMark.HasChildren())
                {
                    ParseDeviceBookmark(pinMark);
                }
                else
                {
                    TryAddUniqueId(pinMark, (title, id, page) =>
                    {
                        // Pin titles are expected as "Device-Pin"; titles without exactly one '-'
                        // are dropped.
                        string[] identityParts = title.Split('-');

                        if (identityParts.Length == 2)
                        {
                            DeviceDescriptor device = new DeviceDescriptor(string.Empty, identityParts[0]);
                            PinDescriptor pinDescriptor = new PinDescriptor(device, identityParts[1]);
                            // The first search term seen for a pin is kept and later duplicates
                            // are ignored.
                            if (!m_result.PinIDs.ContainsKey(pinDescriptor))
                            {
                                m_result.PinIDs.Add(pinDescriptor, id);
                            }
                        }
                    });
                }

                pinMark = pinMark.GetNext();
            }
        }

        /// <summary>
        /// Attempt to get the unique ID data from a bookmark.
        /// </summary>
        /// <param name="add">Delegate to perform add action or log failure.</param>
        private void TryAddUniqueId(pdftron.PDF.Bookmark bookmark, Action<string, string, string> add)
        {
            pdftron.PDF.Action act = bookmark.GetAction();

            // Only GoTo actions are read; the JavaScript sits in a nested dictionary within the
            // action.
            if (act.IsValid() && act.GetType() == pdftron.PDF.Action.Type.e_GoTo)
            {
                pdftron.SDF.Obj actSDF = act.GetSDFObj();
                if (!actSDF.IsDict())
                {
                    return;
                }

                // Get the encoded values for devices (device ID and page number) and nets (search string).
                using (pdftron.SDF.DictIterator itr = act.GetSDFObj().GetDictIterator())
                {
                    while (itr.HasNext())
                    {
                        try
                        {
                            // get the values
                            pdftron.SDF.Obj val = itr.Value();

                            // If this object is a dictionary and the keys inside include "JS" then this is the Javascript which runs when this action is triggered. e.g. clicking the link
                            if (val.IsDict())
                            {
                                // Find returns an iterator positioned on the key; HasNext reports
                                // whether the key is present.
                                pdftron.SDF.DictIterator net = val.Find("JS");
                                if (net?.HasNext() == true)
                                {
                                    // These are the parameters we are interested in - these are the encoded locations to extract data from the pdf.
                                    (string searchtext, string pageNum) searchData = ExtractSearchString(net.Value().GetAsPDFText().Trim());
                                    // Either field is null if the script matches neither known
                                    // form; the null is passed on to the add delegate.
                                    string pageNumber = searchData.pageNum;
                                    string searchString = searchData.searchtext;

                                    string text = bookmark.GetTitle();
                                    if (text != null)
                                    {
                                        add(text, searchString, pageNumber);
                                        // Stops at the first usable script, so each bookmark adds
                                        // at most one entry.
                                        return;
                                    }
                                }
                            }
                        }
                        catch (pdftron.Common.PDFNetException)
                        {
                            // entries that cannot be read are skipped
                        }

                        // Advancing sits outside the try block so an unreadable entry is still
                        // stepped past rather than retried forever.
                        itr.Next();
                    }
                }
            }
        }

        /// <summary>
        /// Works on text which looks like this:
        ///
        /// e.g.: "_FindWord(6, "XC5");"
        /// or:   "_FindWords(6,new Array("XC5","_PI01","C770","+"));"
        ///
        /// to extract the page number and the device name
        /// </summary>
        /// <param name="javascriptSource">The search string containing the device/net name and expected page number.</param>
        /// <returns>A tuple containing the device or net name and the page number.</returns>
        private (string, string) ExtractSearchString(string javascriptSource)
        {
            string searchText = null;
            string page = null;

            foreach (Regex regexMatch in m_regexOptions)
            {
                Match regex = regexMatch.Match(javascriptSource);
                if (regex.Success)
                {
                    // Example: _FindWord(6, "XC5"); gives page "6" and search text "XC5".
                    page = regex.Groups[1].Value;
                    // For _FindWords the whole array body is kept, e.g. XC5","_PI01","C770","+,
                    // quotes and commas included.
                    searchText = regex.Groups[2].Value;

                    break;
                }
            }

            return (searchText, page);
        }
    }
}
