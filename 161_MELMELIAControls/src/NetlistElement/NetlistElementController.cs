/*
 * Builds sorted lists of nets, devices, pins and pin-net pairs from the subclass's Get overrides
 * and searches them by prefix to fill a drop-down. The Display flags choose which lists are
 * fetched. Population is lazy: the first call to AreBoardsDisplayed or Search runs Populate, which
 * raises Reset, fills and sorts the lists and derives a board list. Invalidate empties everything
 * and forces the next access to repopulate. Search counts the '.' characters in the trimmed term
 * to decide which scanners run, and caps the result at maxItems with an overflow flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MELMELIA.Common;

namespace MELMELIA.Controls.NetlistElement
{
    public abstract class NetlistElementController : INetlistElementController
    {

        #region Properties

        /// <summary>
        /// Flag set read only by Populate and the scanners; changing it after population does not
        /// refetch lists until Invalidate is called, because Populate only runs while m_populated
        /// is false.
        /// </summary>
        public NetlistElementDisplay Display { get; set; } = NetlistElementDisplay.Devices;


        /// <summary>
        /// True when more than one board name was collected, or when the ExternalBoards flag is
        /// set. Example: a single board without ExternalBoards gives false, so device and net texts
        /// are shown without a board part.
        /// </summary>
        public bool AreBoardsDisplayed
        {
            get
            {
                if(!m_populated)
                {
                    // Reading this property can trigger a full population, including the Reset
                    // event and the Get overrides.
                    Populate();
                }

                return m_displayBoards;
            }
        }


        /// <summary>
        /// Suppress board name string when is is clear that there is only one board.
        /// </summary>
        protected bool SuppressBoardNameWhenOneBoard { get; set; } = false;

        #endregion // Properties


        #region Reset event handler

        /// <summary>
        /// Raised at the start of every Populate, before any Get override is called.
        /// </summary>
        public event EventHandler Reset;

        #endregion // Reset event handler


        #region Population

        /// <summary>
        /// Set by Populate once the lists are filled; cleared by Invalidate, which SetAndOrderLists
        /// itself calls first.
        /// </summary>
        private bool m_populated = false;
        private bool m_displayBoards = false;
        /// <summary>
        /// Replaced wholesale at the end of SetAndOrderLists with one BoardDescriptor per distinct
        /// board name, sorted.
        /// </summary>
        private List<BoardDescriptor> m_boardList = new List<BoardDescriptor>();

        /// <summary>
        /// A list whose Display flag is clear is passed on as null rather than empty.
        /// SetAndOrderLists then skips it entirely, including when it picks the source of board
        /// names.
        /// </summary>
        private void Populate()
        {
            OnReset();
            // Example: Display = Nets | Devices calls GetNets and GetDevices only; pins and
            // pinNets stay null.
            IEnumerable<NetDescriptor> nets =      (Display & NetlistElementDisplay.Nets)      == 0 ? null : GetNets();
            IEnumerable<DeviceDescriptor> devices = (Display & NetlistElementDisplay.Devices)  == 0 ? null : GetDevices();
            IEnumerable<PinDescriptor> pins =      (Display & NetlistElementDisplay.Pins)      == 0 ? null : GetPins();
            IEnumerable<(PinDescriptor pin, NetDescriptor net)> pinNets =      (Display & NetlistElementDisplay.PinOnNets) == 0 ? null : GetPinsOnNets();

            SetAndOrderLists(nets, devices, pins, pinNets);

            // Computed after SetAndOrderLists, because it depends on the board list built there.
            m_displayBoards = m_boardList.Count > 1 || (Display & NetlistElementDisplay.ExternalBoards) != 0;
            m_populated = true;
        }


        /// <summary>
        /// Default overrides return empty sequences, so a flag set without an override yields an
        /// empty but non-null list.
        /// </summary>
        protected virtual IEnumerable<NetDescriptor> GetNets()
        {
            return Enumerable.Empty<NetDescriptor>();
        }
        protected virtual IEnumerable<DeviceDescriptor> GetDevices()
        {
            return Enumerable.Empty<DeviceDescriptor>();
        }
        protected virtual IEnumerable<PinDescriptor> GetPins()
        {
            return Enumerable.Empty<PinDescriptor>();
        }
        protected virtual IEnumerable<(PinDescriptor pin, NetDescriptor net)> GetPinsOnNets()
        {
            return Enumerable.Empty<(PinDescriptor, NetDescriptor)>();
        }

        #endregion // Population

        /// <summary>
        /// Leaves m_displayBoards as it is; the next Search or AreBoardsDisplayed repopulates and
        /// recomputes it.
        /// </summary>
        public void Invalidate()
        {
            m_boardList.Clear();
            m_netList.Clear();
            m_deviceList.Clear();
            m_pinList.Clear();
            m_pinNetList.Clear();
            m_populated = false;
        }



        /// <summary>
        /// Search the netlist for content that matches the supplied text.
        /// </summary>
        /// <param name="maxItems">Maximum number of items in returned list</param>
        /// <param name="text">Text to search for</param>
        /// <param name="tooManyResults">Set to true if there are more matching results than items returned</param>
        /// <returns>List of items that match search text</returns>
        public IEnumerable<NetlistElementDropDownItem> Search(int maxItems, string text, out bool tooManyResults, bool boardsIncluded = true)
        {
            // Population is deferred to the first search, so the Get overrides run only when
            // results are needed.
            if(!m_populated)
            {
                Populate();
            }

            IEnumerable<NetlistElementDropDownItem> items;
            // Trimmed before use, so surrounding spaces affect neither the prefix match nor the
            // '.' count that chooses scanners.
            text = text.Trim();
            // With PinOnNets set, a separate scanner set is used that pairs pins with their net
            // names.
            if((Display & NetlistElementDisplay.PinOnNets) == 0)
            {
                items = ScanLists(text, boardsIncluded);
            }
            else
            {
                items = ScanListsPinNets(text, boardsIncluded);
            }
            // Takes one item more than allowed to detect overflow without scanning everything; the
            // scanners are lazy iterators, so matching stops once enough items exist. Example:
            // maxItems 10 takes up to 11; if 11 come back, tooManyResults is set and the 11th is
            // dropped.
            List<NetlistElementDropDownItem> itemList = new List<NetlistElementDropDownItem>(items.Take(maxItems + 1));


            // Set flag is there are more matching entries available than will be shown
            if(itemList.Count > maxItems)
            {
                tooManyResults = true;
                itemList.RemoveAt(maxItems);    // Do not return the overflow item
            }
            else
            {
                tooManyResults = false;
            }


            return itemList;
        }



        #region Lists

        /// <summary>
        /// Filled and sorted only by SetAndOrderLists and emptied by Invalidate; the scanners read
        /// these lists in their sorted order.
        /// </summary>
        private readonly List<NetDescriptor> m_netList = new List<NetDescriptor>();
        private readonly List<DeviceDescriptor> m_deviceList = new List<DeviceDescriptor>();
        private readonly List<PinDescriptor> m_pinList = new List<PinDescriptor>();
        private readonly List<(PinDescriptor pin, NetDescriptor net)> m_pinNetList = new List<(PinDescriptor, NetDescriptor)>();
        
        


        /// <summary>
        /// Clears, fills and sorts each non-null source, then gathers distinct board names from one
        /// source chosen by priority: devices if present, else nets, else pins. Pin-net pairs never
        /// add board names.
        /// </summary>
        private void SetAndOrderLists(
            IEnumerable<NetDescriptor> nets, 
            IEnumerable<DeviceDescriptor> devices, 
            IEnumerable<PinDescriptor> pins,
            IEnumerable<(PinDescriptor pin, NetDescriptor net)> pinNets)
        {
            Invalidate();

            // Case-insensitive under the current culture; shared by every sort below so that names
            // and board names order consistently.
            NumStringComparer numStringComparer = new NumStringComparer(StringComparison.CurrentCultureIgnoreCase);
            PinComparer pinComparer = PinComparer.Instance;
            List<string> boardList = new List<string>();
            
            if(nets != null)
            {
                // OfType drops null entries from the supplied sequence.
                m_netList.AddRange(nets.OfType<NetDescriptor>());

                // Order lists
                m_netList.Sort(
                    delegate (NetDescriptor x, NetDescriptor y)
                    {
                        // Orders by net name, then by board name, so equal net names on different
                        // boards sit next to each other.
                        int result = numStringComparer.Compare(x.NetName, y.NetName);
                        if (result == 0)
                        {
                            result = numStringComparer.Compare(x.BoardName, y.BoardName);
                        }
                        return result;
                    }
                );

                // Don't loop again to determine if boards are required, if a deviceList has to be there, anyway.
                if(devices == null)
                {
                    // Board names come from nets only when no device list exists; the device loop
                    // below covers boards otherwise.
                    foreach (NetDescriptor net in m_netList)
                    {
                        // Linear Contains keeps the first occurrence only, so each board name
                        // appears once.
                        if (!boardList.Contains(net.BoardName))
                        {
                            boardList.Add(net.BoardName);
                        }
                    }
                }
            }

            if(devices != null)
            {
                // Make device list
                m_deviceList.AddRange(devices.OfType<DeviceDescriptor>());

                // Order lists
                m_deviceList.Sort(
                    delegate (DeviceDescriptor x, DeviceDescriptor y)
                    {
                        // Orders by reference, then by board name.
                        int result = numStringComparer.Compare(x.Reference, y.Reference);
                        if (result == 0)
                        {
                            result = numStringComparer.Compare(x.BoardName, y.BoardName);
                        }
                        return result;
                    }
                );


                // Make a board list that contains the required boards only
                foreach (DeviceDescriptor device in m_deviceList)
                {
                    if (!boardList.Contains(device.BoardName))
                    {
                        boardList.Add(device.BoardName); 
                    }
                }
            }

            if(pins != null)
            {
                // Make a pin list
                m_pinList.AddRange(pins.OfType<PinDescriptor>());

                // Order list
                m_pinList.Sort(
                    delegate (PinDescriptor x, PinDescriptor y)
                    {
                        // Orders by the pin key through PinComparer, then by owning device
                        // reference, then by that device's board name.
                        int result = pinComparer.Compare(x.PinKey, y.PinKey);
                        if (result == 0)
                        {
                            result = numStringComparer.Compare(x.Device.Reference, y.Device.Reference);
                            if (result == 0)
                            {
                                result = numStringComparer.Compare(x.Device.BoardName, y.Device.BoardName);
                            }
                        }
                        return result;
                    }
                );

                // Don't loop again to determine if boards are required, if a deviceList has to be there, anyway.
                if (devices == null && nets == null)
                {
                    foreach (PinDescriptor pin in m_pinList)
                    {
                        if (!boardList.Contains(pin.Device.BoardName))
                        {
                            boardList.Add(pin.Device.BoardName);
                        }
                    }
                }
            }

            if(pinNets != null)
            {
                // Make a pin-net list
                m_pinNetList.AddRange(pinNets.Where(m => m.pin != null && m.net != null));

                // Order the lists
                m_pinNetList.Sort(
                    delegate ((PinDescriptor pin, NetDescriptor net) x, (PinDescriptor pin, NetDescriptor net) y)
                    {
                        // Sorted on the pin alone; List.Sort is not stable, so pairs with the same
                        // pin on different nets have no fixed relative order.
                        int result = pinComparer.Compare(x.pin.PinKey, y.pin.PinKey);
                        if (result == 0)
                        {
                            result = numStringComparer.Compare(x.pin.Device.Reference, y.pin.Device.Reference);
                            if (result == 0)
                            {
                                result = numStringComparer.Compare(x.pin.Device.BoardName, y.pin.Device.BoardName);
                            }
                        }
                        return result;
                    }
                );
            }
            


            // Sort the board list    
            boardList.Sort(
                delegate(string x, string y)
                {
                // Board names use the same comparer as the other lists, so the drop-down shows
                // boards in the same order style.
                return numStringComparer.Compare(x, y);
                }
            );


            // Make final board list
            m_boardList = new List<BoardDescriptor>(boardList.Count);
            m_boardList.AddRange(boardList.Select(b => new BoardDescriptor(b)));
        }

        #endregion


        #region Searching


        /// <summary>
        /// Add a matching item to the matched list
        /// </summary>
        /// <param name="item">Object represented</param>
        /// <param name="displayText">Text to display</param>
        /// <param name="matchText">Matching text (may include extra info such as number of '.'s present)</param>
        /// <param name="searchTerm">Search term</param>
        /// <param name="rhsExtra">RHS information to display. If not supplied, the item type is used unless pins on nets are displayed</param>
        /// <param name="checkForPerfectMatch">Check if the match is a peefect match. Useful when searching only for devices</param>
        /// <returns></returns>
        private NetlistElementDropDownItem CreateDropDownItem(IDescriptor item, string displayText, string matchText, string searchTerm, string rhsExtra = "", bool checkForPerfectMatch = true)
        {
            // Splits displayText into three parts: the text before its final matchText.Length
            // characters, the matched prefix and the remainder. Example: displayText "B1.U12",
            // matchText "U12", searchTerm "U1" gives lhs "B1.", matchStr "U1", rhs "2".
            string lhs = displayText.Substring(0, displayText.Length - matchText.Length);
            string rhs = matchText.Substring(searchTerm.Length);
            // Taken from matchText, so the item's own casing is shown rather than the casing the
            // user typed.
            string matchStr = matchText.Substring(0, searchTerm.Length);

            // In PinOnNets mode the caller passes the net name instead, so the item-type label is
            // not used there.
            if(rhsExtra.Length == 0 && (Display & NetlistElementDisplay.PinOnNets) == 0)
            {
                rhsExtra = GetRhsExtraString(item);
            }

            if(rhsExtra.Length > 0)
            {
                // Example: "device" becomes "   (device)", appended after the unmatched remainder.
                rhsExtra = "   (" + rhsExtra + ")";
            }


            // If a device matches the data fully, set the match level to PerfectMatch
            bool perfectMatch = false;
            // Set when matchText also ends with the search term. Example: term "u12" against "U12"
            // is perfect, while "U1" against "U12" is not.
            if (checkForPerfectMatch && matchText.EndsWith(searchTerm, StringComparison.InvariantCultureIgnoreCase))
            {
                perfectMatch = true;
            }
            // The item is attached whether or not there is extra right-hand text.
            return new NetlistElementDropDownItem(lhs, matchStr, rhs + rhsExtra, displayText, item, true, perfectMatch);
        }


        /// <summary>
        /// The first matching case wins, so a JtagDeviceDescriptor is labelled "core" or "device"
        /// by whether its CoreName is set, ahead of the general device case.
        /// </summary>
        private static string GetRhsExtraString(IDescriptor item)
        {
            switch (item)
            {
                case BoardDescriptor _:
                    return "board";
                case JtagDeviceDescriptor jtagDevice:
                    return jtagDevice.CoreName != null ? "core" : "device";
                case DeviceDescriptor _:
                    return "device";
                case PinDescriptor _:
                    return "pin";
                case NetDescriptor _:
                    return "net";
            }

            return string.Empty;
        }


        /// <summary>
        /// Case-insensitive prefix test on matchText; returns null on no match. When
        /// checkForPerfectMatch is not given, the perfect-match check is on only outside PinOnNets
        /// mode.
        /// </summary>
        protected virtual NetlistElementDropDownItem MatchItem(IDescriptor item, string matchText, string displayText, string searchTerm, string rhsExtra = "", bool? checkForPerfectMatch = null)
        {
            if(matchText.StartsWith(searchTerm, StringComparison.InvariantCultureIgnoreCase))
            {
                return CreateDropDownItem(item, displayText, matchText, searchTerm, rhsExtra, checkForPerfectMatch:checkForPerfectMatch ?? ((Display & NetlistElementDisplay.PinOnNets) == 0));
            }
            else
            {
                return null;
            }
        }


        /// <summary>
        /// Boards are never perfect matches, because the perfect-match check is passed as false.
        /// </summary>
        private IEnumerable<NetlistElementDropDownItem> ScanBoardList(string searchTerm)
        {
            // With suppression enabled and exactly one board, no board items are produced at all.
            if (SuppressBoardNameWhenOneBoard && m_boardList.Count == 1)
            {
                yield break;
            }
            
            foreach (BoardDescriptor board in m_boardList)
            {
                NetlistElementDropDownItem ret = MatchItem(board, board.BoardName, board.BoardName, searchTerm, checkForPerfectMatch: false);
                if(ret != null)
                {
                    yield return ret;
                }
            }
        }



        /// <summary>
        /// parts is the number of '.'-separated segments the term is treated as having. Case 1
        /// matches the bare reference; case 2 matches and shows ToString(true). Any other value
        /// yields nothing. Devices flagged IsMcdCore are left to ScanCoresInDeviceList.
        /// </summary>
        private IEnumerable<NetlistElementDropDownItem> ScanDeviceList(string searchTerm, int parts)
        {
            foreach(var device in m_deviceList.Where(d => !d.IsMcdCore))
            {
                NetlistElementDropDownItem ret = null;
                switch (parts)
                {
                    case 1:
                        ret = MatchItem(device, device.Reference, device.ToString(AreBoardsDisplayed), searchTerm);
                        break;
                    case 2:
                        ret = MatchItem(device, device.ToString(true), device.ToString(true), searchTerm);
                        break;
                }

                if(ret != null)
                {
                    yield return ret;
                }
            }
        }



        private IEnumerable<NetlistElementDropDownItem> ScanCoresInDeviceList(string searchTerm, int parts)
        {
            // Cores are searched only when the Cores flag is set in Display.
            if ((Display & NetlistElementDisplay.Cores) == 0)
            {
                yield break;
            }

            foreach (var device in m_deviceList.OfType<JtagDeviceDescriptor>().Where(d => d.IsMcdCore))
            {
                NetlistElementDropDownItem ret = null;
                switch (parts)
                {
                    case 1:
                        // Each case tries a shorter text first and falls back to a longer one, so
                        // a core yields at most one item per call.
                        ret = MatchItem(device, device.CoreName, device.ToString(AreBoardsDisplayed, true), searchTerm);
                        if(ret == null)
                        {
                            ret = MatchItem(device, device.ToString(false, true), device.ToString(false, true), searchTerm);
                        }
                        break;
                    case 2:
                        ret = MatchItem(device, device.ToString(false, true), device.ToString(AreBoardsDisplayed, true), searchTerm);
                        if (ret == null)
                        {
                            ret = MatchItem(device, device.ToString(true, true), device.ToString(true, true), searchTerm);
                        }
                        break;
                    case 3:
                        ret = MatchItem(device, device.ToString(true, true), device.ToString(true, true), searchTerm);
                        break;
                }

                if (ret != null)
                {
                    yield return ret;
                }
            }
        }
        


        protected virtual IEnumerable<NetlistElementDropDownItem> ScanNetList(string searchTerm, int parts)
        {
            foreach (var net in m_netList)
            {
                // Matching and display use ToString(true) once the term has a '.'. With a single
                // part, matching uses ToString(false) and display adds the board only if boards
                // are displayed.
                NetlistElementDropDownItem ret = MatchItem(net, net.ToString(parts > 1), net.ToString(parts > 1 || AreBoardsDisplayed), searchTerm);
                if (ret != null)
                {
                    yield return ret;
                }
            }
        }


        /// <summary>
        /// Pins are only matched from two parts upward; part counts of 1 or above 3 produce
        /// nothing.
        /// </summary>
        private IEnumerable<NetlistElementDropDownItem> ScanPinList(string searchTerm, int parts)
        {
            foreach (PinDescriptor pin in m_pinList)
            {
                NetlistElementDropDownItem ret = null;
                switch (parts)
                {
                    case 2:
                        ret = MatchItem(pin, pin.ToString(false), pin.ToString(AreBoardsDisplayed), searchTerm);
                        break;
                    case 3:
                        ret = MatchItem(pin, pin.ToString(true), pin.ToString(true), searchTerm);

                        break;
                }

                if (ret != null)
                {
                    yield return ret;
                }
            }
        }


        /// <summary>
        /// Scans every pin, with no check of the Cores flag; parts 2 and 3 share the shorter form
        /// and part 4 uses the fullest form.
        /// </summary>
        private IEnumerable<NetlistElementDropDownItem> ScanCoresInPinList(string searchTerm, int parts)
        {
            foreach (PinDescriptor pin in m_pinList)
            {
                NetlistElementDropDownItem ret = null;
                switch (parts)
                {
                    case 2:
                    case 3:
                        ret = MatchItem(pin, pin.ToString(false, true, true), pin.ToString(AreBoardsDisplayed, true, true), searchTerm);
                        break;
                    case 4:
                        ret = MatchItem(pin, pin.ToString(true, true, true), pin.ToString(true, true, true), searchTerm);
                        break;
                }

                if (ret != null)
                {
                    yield return ret;
                }
            }
        }
        

        private IEnumerable<NetlistElementDropDownItem> ScanPinNetList(string searchTerm, int parts)
        {
            foreach ((PinDescriptor pin, NetDescriptor net) in m_pinNetList)
            {
                NetlistElementDropDownItem ret = null;
                switch (parts)
                {
                    case 2:

                        // The net name becomes the bracketed right-hand text, and the
                        // perfect-match check is forced on even in PinOnNets mode.
                        ret = MatchItem(pin, pin.ToString(false), pin.ToString(AreBoardsDisplayed), searchTerm, net.NetName, checkForPerfectMatch:true);
                        break;
                    case 3:
                        ret = MatchItem(pin, pin.ToString(true), pin.ToString(true), searchTerm, net.NetName, checkForPerfectMatch: true);

                        break;
                }

                if(ret != null)
                {
                    yield return ret;
                }
            }
        }





        /// <summary>
        /// Returns a lazy chain of scanners whose order is the result order: boards first if
        /// included, then devices, cores and nets. Capacity 13 is only a size hint.
        /// </summary>
        protected virtual IEnumerable<NetlistElementDropDownItem> ScanLists(string searchTerm, bool boardsIncluded)
        {
            if(string.IsNullOrEmpty(searchTerm))
            {
                return Enumerable.Empty<NetlistElementDropDownItem>();
            }


            // Single-part scanners always run, even when the term contains dots.
            List<IEnumerable<NetlistElementDropDownItem>> matched = new List<IEnumerable<NetlistElementDropDownItem>>(13)
            {
                ScanDeviceList(searchTerm, 1),
                ScanCoresInDeviceList(searchTerm,1),
                ScanNetList(searchTerm, 1),
            };

            if (boardsIncluded)
            {
                matched.Insert(0, ScanBoardList(searchTerm));
            }

            // Each further '.' adds scanners for longer qualified forms. Example: "B1.U3.5" has
            // two dots and adds the part-2 and part-3 scanners but not the part-4 one.
            int sepOffset = searchTerm.IndexOf('.');
            if (sepOffset >= 0)
            {
                matched.Add(ScanDeviceList(searchTerm, 2));
                matched.Add(ScanCoresInDeviceList(searchTerm, 2));
                matched.Add(ScanNetList(searchTerm, 2));
                matched.Add(ScanPinList(searchTerm, 2));
                matched.Add(ScanCoresInPinList(searchTerm, 2));
                int sepOffset2 = searchTerm.IndexOf('.', sepOffset + 1);
                // sepOffset2 is searched from sepOffset + 1, so any hit is at least 1 and the > 0
                // test means "found".
                if (sepOffset2 > 0)
                {
                    matched.Add(ScanCoresInDeviceList(searchTerm, 3));
                    matched.Add(ScanCoresInPinList(searchTerm, 3));
                    matched.Add(ScanPinList(searchTerm, 3));

                    int sepOffset3 = searchTerm.IndexOf('.', sepOffset2 + 1);
                    if (sepOffset3 > 0)
                    {
                        matched.Add(ScanCoresInPinList(searchTerm, 4));
                    }
                }
            }


            // Distinct, using the item type's equality, removes items produced by more than one
            // scanner while keeping the first occurrence's position.
            return matched.SelectMany(x => x).Distinct();
        }


        /// <summary>
        /// PinOnNets counterpart of ScanLists: only boards, devices and pin-net pairs are scanned,
        /// and the result is not de-duplicated, so a pin appears once for each net it is paired
        /// with.
        /// </summary>
        private IEnumerable<NetlistElementDropDownItem> ScanListsPinNets(string searchTerm, bool boardsIncluded)
        {
            if (string.IsNullOrEmpty(searchTerm))
            {
                return Enumerable.Empty<NetlistElementDropDownItem>();
            }


            List<IEnumerable<NetlistElementDropDownItem>> matched = new List<IEnumerable<NetlistElementDropDownItem>>(5)
            {
                ScanDeviceList(searchTerm, 1),
            };

            if (boardsIncluded)
            {
                matched.Insert(0, ScanBoardList(searchTerm));
            }

            // One dot adds part-2 device and pin-net scanners; a second dot adds the part-3
            // pin-net scanner.
            int sepOffset = searchTerm.IndexOf('.');
            if (sepOffset >= 0)
            {
                matched.Add(ScanDeviceList(searchTerm, 2));
                matched.Add(ScanPinNetList(searchTerm, 2));

                int sepOffset2 = searchTerm.IndexOf('.', sepOffset + 1);
                if (sepOffset2 > 0)
                {
                    matched.Add(ScanPinNetList(searchTerm, 3));
                }
            }


            return matched.SelectMany(x => x);
        }
        #endregion



        /// <summary>
        /// Called only from Populate, so listeners learn about every rebuild before the new lists
        /// are fetched.
        /// </summary>
        private void OnReset()
        {
            Reset?.Invoke(this, EventArgs.Empty);
        }


    }
}
