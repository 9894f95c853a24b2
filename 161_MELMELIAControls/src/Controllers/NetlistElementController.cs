/*
 * Builds sorted lists of nets, devices, pins, pin-net pairs and board names from descriptor
 * sources that subclasses override, fills them lazily, and runs case-insensitive prefix searches
 * over them for a drop-down. The first call to Search or AreBoardsDisplayed runs Populate, which
 * raises Reset, fetches only the kinds selected in Display and sorts them. Invalidate clears
 * everything, so the next call repopulates. Search counts the dots in the trimmed text to choose
 * which scanners run, chains their lazy results, and takes at most maxItems plus one to detect
 * overflow. Each hit becomes a drop-down item that splits the display text around the matched
 * part.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using MELMELIA.Common;

namespace MELMELIA.Controls.Controllers
{
	public abstract class NetlistElementController : INetlistElementController
	{
		#region Public Properties and Events

		/// <summary>
		/// Setting this leaves the cached lists in place; the new selection takes effect only after
		/// Invalidate lets the next call repopulate.
		/// </summary>
		public NetlistElementDisplay Display { get; set; } = NetlistElementDisplay.Devices;

		public bool AreBoardsDisplayed
		{
			get
			{
				if (!m_populated)
				{
					Populate();
				}

				return m_displayBoards;
			}
		}

		/// <summary>
		/// When set and exactly one board exists, ScanBoardList returns no board matches.
		/// </summary>
		protected bool SuppressBoardNameWhenOneBoard { get; set; }

		public event EventHandler Reset;

		#endregion

		#region Private and Protected Methods

		private void Populate()
		{
			OnReset();

			// A kind is fetched only when its flag is set; null means "not requested", which
			// SetAndOrderLists uses to decide where board names come from.
			IEnumerable<NetDescriptor> nets = ((Display & NetlistElementDisplay.Nets) != NetlistElementDisplay.None) ? GetNets() : null;
			IEnumerable<DeviceDescriptor> devices = ((Display & NetlistElementDisplay.Devices) != NetlistElementDisplay.None) ? GetDevices() : null;
			IEnumerable<PinDescriptor> pins = ((Display & NetlistElementDisplay.Pins) != NetlistElementDisplay.None) ? GetPins() : null;
			IEnumerable<(PinDescriptor Item1, NetDescriptor Item2)> pinNets = ((Display & NetlistElementDisplay.PinOnNets) != NetlistElementDisplay.None) ? GetPinsOnNets() : null;

			SetAndOrderLists(nets, devices, pins, pinNets);

			// Boards are shown when more than one distinct board name was collected or
			// ExternalBoards is set; for example, nets on boards "A" and "B" give a count of 2, so
			// the result is true.
			m_displayBoards = m_boardList.Count > 1 || (Display & NetlistElementDisplay.ExternalBoards) != NetlistElementDisplay.None;

			// This must come after SetAndOrderLists, because that method calls Invalidate, which
			// resets the flag to false.
			m_populated = true;
		}

		protected virtual IEnumerable<NetDescriptor> GetNets() => Enumerable.Empty<NetDescriptor>();

		protected virtual IEnumerable<DeviceDescriptor> GetDevices() => Enumerable.Empty<DeviceDescriptor>();

		protected virtual IEnumerable<PinDescriptor> GetPins() => Enumerable.Empty<PinDescriptor>();

		protected virtual IEnumerable<(PinDescriptor Item1, NetDescriptor Item2)> GetPinsOnNets() => Enumerable.Empty<(PinDescriptor Item1, NetDescriptor Item2)>();

		public void Invalidate()
		{
			m_boardList.Clear();
			m_netList.Clear();
			m_deviceList.Clear();
			m_pinList.Clear();
			m_pinNetList.Clear();

			m_populated = false;
		}

		public IEnumerable<NetlistElementDropDownItem> Search(int maxItems, string text, out bool tooManyResults, bool boardsIncluded = true)
		{
			if (!m_populated)
			{
				Populate();
			}

			// text must not be null, since Trim is called on it directly.
			text = text.Trim();

			IEnumerable<NetlistElementDropDownItem> matches = ((Display & NetlistElementDisplay.PinOnNets) == NetlistElementDisplay.None) ? ScanLists(text, boardsIncluded) : ScanListsPinNets(text, boardsIncluded);

			// The scanners are lazy, so Take stops scanning once it has maxItems + 1 hits. With
			// maxItems 10, an 11th hit sets tooManyResults, and the 11th item is removed, leaving
			// 10.
			List<NetlistElementDropDownItem> firstNMatches = new List<NetlistElementDropDownItem>(System.Linq.Enumerable.Take(matches, maxItems + 1));

			if (firstNMatches.Count > maxItems)
			{
				tooManyResults = true;

				firstNMatches.RemoveAt(maxItems);
			}
			else
			{
				tooManyResults = false;
			}

			return firstNMatches;
		}

		private void SetAndOrderLists(
			IEnumerable<NetDescriptor> nets,
			IEnumerable<DeviceDescriptor> devices,
			IEnumerable<PinDescriptor> pins,
			IEnumerable<(PinDescriptor Item1, NetDescriptor Item2)> pinNets
		)
		{
			// Clearing first ensures that repeated population never appends to the previous
			// contents.
			Invalidate();

			NumStringComparer numComparer = new NumStringComparer(StringComparison.CurrentCultureIgnoreCase);
			PinComparer pinComparer = PinComparer.Instance;

			List<string> boardNames = new List<string>();

			if (nets != null)
			{
				// OfType drops null entries before sorting.
				m_netList.AddRange(nets.OfType<NetDescriptor>());

				m_netList.Sort((x, y) => {
					int result = numComparer.Compare(x.NetName, y.NetName);
					if (result == 0)
						result = numComparer.Compare(x.BoardName, y.BoardName);
					return result;
				});

				// Board names come from nets only when devices were not requested; otherwise the
				// device loop below supplies them.
				if (devices == null)
				{
					foreach (NetDescriptor net in m_netList)
					{
						if (!boardNames.Contains(net.BoardName))
						{
							boardNames.Add(net.BoardName);
						}
					}
				}
			}

			if (devices != null)
			{
				m_deviceList.AddRange(devices.OfType<DeviceDescriptor>());

				m_deviceList.Sort((x, y) => {
					int result = numComparer.Compare(x.Reference, y.Reference);
					if (result == 0)
						result = numComparer.Compare(x.BoardName, y.BoardName);
					return result;
				});

				foreach (DeviceDescriptor device in m_deviceList)
				{
					if (!boardNames.Contains(device.BoardName))
					{
						boardNames.Add(device.BoardName);
					}
				}
			}

			if (pins != null)
			{
				m_pinList.AddRange(pins.OfType<PinDescriptor>());

				m_pinList.Sort((x, y) => {
					int result = pinComparer.Compare(x.PinKey, y.PinKey);
					if (result == 0)
					{
						result = numComparer.Compare(x.Device.Reference, y.Device.Reference);

						if (result == 0)
						{
							result = numComparer.Compare(x.Device.BoardName, y.Device.BoardName);
						}
					}

					return result;
				});

				// Pins supply board names only when neither devices nor nets were requested;
				// pin-net pairs never supply any.
				if (devices == null && nets == null)
				{
					foreach (PinDescriptor pin in m_pinList)
					{
						if (!boardNames.Contains(pin.Device.BoardName))
						{
							boardNames.Add(pin.Device.BoardName);
						}
					}
				}
			}

			if (pinNets is not null)
			{
				// Pairs with a null pin or a null net are dropped, so the scanners can dereference
				// both.
				m_pinNetList.AddRange(pinNets.Where(pn => pn.Item1 is not null && pn.Item2 is not null));

				// Pairs are ordered by pin key, then device reference, then board; the net itself
				// is not compared.
				m_pinNetList.Sort((x, y) => {
					int result = pinComparer.Compare(x.Item1.PinKey, y.Item1.PinKey);
					if (result == 0)
					{
						result = numComparer.Compare(x.Item1.Device.Reference, y.Item1.Device.Reference);
						if (result == 0)
						{
							result = numComparer.Compare(x.Item1.Device.BoardName, y.Item1.Device.BoardName);
						}
					}

					return result;
				});
			}

			boardNames.Sort((x, y) => {
				return numComparer.Compare(x, y);
			});

			// m_boardList is replaced here rather than cleared, which is why the field is not
			// readonly.
			m_boardList = new List<BoardDescriptor>(boardNames.Count);
			m_boardList.AddRange(boardNames.Select(b => new BoardDescriptor(b)));
		}

		/// <summary>
		/// Assumes matchText is a suffix of displayText and starts with searchTerm, as MatchItem
		/// ensures. Example: displayText "B1.U12", matchText "U12", searchTerm "u1" gives pre
		/// "B1.", matched "U1" and post "2".
		/// </summary>
		private NetlistElementDropDownItem CreateDropDownItem(IDescriptor item, string displayText, string matchText, string searchTerm, string rhsExtra = "", bool checkForPerfectMatch = true)
		{
			string preMatchText = displayText.Substring(0, displayText.Length - matchText.Length);
			string postMatchText = matchText.Substring(searchTerm.Length);
			string matchStr = matchText.Substring(0, searchTerm.Length);

			// A type label such as "device" is added only when the caller gave no suffix and
			// PinOnNets is off.
			if (rhsExtra.Length == 0 && (Display & NetlistElementDisplay.PinOnNets) == NetlistElementDisplay.None)
			{
				rhsExtra = GetRhsExtraString(item);
			}

			if (rhsExtra.Length > 0)
			{
				// For example, "device" becomes "   (device)" and is appended after the post-match
				// text.
				rhsExtra = "   (" + rhsExtra + ")";
			}

			bool isPerfectMatch = false;

			// With the prefix test in MatchItem, this holds when the match text equals the search
			// term, e.g. match text "U1" for term "u1".
			if (checkForPerfectMatch && matchText.EndsWith(searchTerm, StringComparison.InvariantCultureIgnoreCase))
			{
				isPerfectMatch = true;
			}

			// The descriptor is attached whether or not there is a bracketed suffix.
			return new NetlistElementDropDownItem(preMatchText, matchStr, postMatchText + rhsExtra, displayText, item, true, isPerfectMatch);
		}

		/// <summary>
		/// Cases are tested in order, so a JtagDeviceDescriptor is labelled before the general
		/// DeviceDescriptor case; an unknown type yields "", which means no suffix.
		/// </summary>
		private static string GetRhsExtraString(IDescriptor item)
		{
			switch (item)
			{
				case BoardDescriptor _:
					return "board";

				case JtagDeviceDescriptor jtagDev:
				{
					if (jtagDev.CoreName is not null)
						return "core";

					return "device";
				}

				case DeviceDescriptor _:
					return "device";

				case PinDescriptor _:
					return "pin";

				case NetDescriptor _:
					return "net";
			}

			return "";
		}

		/// <summary>
		/// Returns null when matchText does not start with searchTerm (invariant culture, case
		/// ignored). When no perfect-match setting is given, the check is on unless PinOnNets is
		/// set.
		/// </summary>
		protected virtual NetlistElementDropDownItem MatchItem(IDescriptor item, string matchText, string displayText, string searchTerm, string rhsExtra = "", bool? checkForPerfectMatch = null)
		{
			if (matchText.StartsWith(searchTerm, StringComparison.InvariantCultureIgnoreCase))
			{
				return CreateDropDownItem(item, displayText, matchText, searchTerm, rhsExtra, checkForPerfectMatch ?? ((Display & NetlistElementDisplay.PinOnNets) == NetlistElementDisplay.None));
			}

			return null;
		}

		private IEnumerable<NetlistElementDropDownItem> ScanBoardList(string searchTerm)
		{
			if (SuppressBoardNameWhenOneBoard && m_boardList.Count == 1)
				yield break;

			foreach (BoardDescriptor board in m_boardList)
			{
				// Board hits are never marked as perfect matches.
				NetlistElementDropDownItem match = MatchItem(board, board.BoardName, board.BoardName, searchTerm, "", false);

				if (match is not null)
				{
					yield return match;
				}
			}
		}

		private IEnumerable<NetlistElementDropDownItem> ScanDeviceList(string searchTerm, int parts)
		{
			// Devices flagged IsMcdCore are left to ScanCoresInDeviceList, so they are not
			// reported twice.
			foreach (DeviceDescriptor device in m_deviceList.Where(d => !d.IsMcdCore))
			{
				NetlistElementDropDownItem match = null;

				// With one part, the term is matched against Reference alone; with two, it is
				// matched against ToString(true), which is also displayed. Any other part count
				// yields nothing.
				switch (parts)
				{
					case 1:
						match = MatchItem(device, device.Reference, device.ToString(AreBoardsDisplayed), searchTerm);
						break;

					case 2:
						match = MatchItem(device, device.ToString(true), device.ToString(true), searchTerm);
						break;
				}

				if (match is not null)
				{
					yield return match;
				}
			}
		}

		private IEnumerable<NetlistElementDropDownItem> ScanCoresInDeviceList(string searchTerm, int parts)
		{
			if ((Display & NetlistElementDisplay.Cores) == NetlistElementDisplay.None)
				yield break;

			foreach (JtagDeviceDescriptor parent in m_deviceList.OfType<JtagDeviceDescriptor>().Where(d => d.IsMcdCore))
			{
				NetlistElementDropDownItem match = null;

				// Each case first tries the shorter form and falls back to a longer one, so a core
				// can be found either by its core name or by its qualified text.
				switch (parts)
				{
					case 1:
						match = MatchItem(parent, parent.CoreName, parent.ToString(AreBoardsDisplayed, true), searchTerm);

						if (match is null)
						{
							match = MatchItem(parent, parent.ToString(false, true), parent.ToString(false, true), searchTerm);
						}

						break;

					case 2:
						match = MatchItem(parent, parent.ToString(false, true), parent.ToString(AreBoardsDisplayed, true), searchTerm);

						if (match is null)
						{
							match = MatchItem(parent, parent.ToString(true, true), parent.ToString(true, true), searchTerm);
						}

						break;

					case 3:
						match = MatchItem(parent, parent.ToString(true, true), parent.ToString(true, true), searchTerm);
						break;
				}

				if (match is not null)
				{
					yield return match;
				}
			}
		}

		protected virtual IEnumerable<NetlistElementDropDownItem> ScanNetList(string searchTerm, int parts)
		{
			foreach (NetDescriptor net in m_netList)
			{
				// Beyond one part, the term is matched against the ToString(true) form; with one
				// part, the board is still shown if AreBoardsDisplayed is true.
				NetlistElementDropDownItem match = MatchItem(net, net.ToString((parts > 1)), net.ToString((parts > 1) || AreBoardsDisplayed), searchTerm);

				if (match is not null)
				{
					yield return match;
				}
			}
		}

		private IEnumerable<NetlistElementDropDownItem> ScanPinList(string searchTerm, int parts)
		{
			foreach (PinDescriptor pin in m_pinList)
			{
				NetlistElementDropDownItem match = null;

				// Pins match only when the term has at least one dot, i.e. two or three parts.
				switch (parts)
				{
					case 2:
						match = MatchItem(pin, pin.ToString(false), pin.ToString(AreBoardsDisplayed), searchTerm);
						break;

					case 3:
						match = MatchItem(pin, pin.ToString(true), pin.ToString(true), searchTerm);
						break;
				}

				if (match is not null)
				{
					yield return match;
				}
			}
		}

		private IEnumerable<NetlistElementDropDownItem> ScanCoresInPinList(string searchTerm, int parts)
		{
			foreach (PinDescriptor pin in m_pinList)
			{
				NetlistElementDropDownItem match = null;

				// Two and three parts use the same form; four parts use the fully qualified one.
				switch (parts)
				{
					case 2:
					case 3:
						match = MatchItem(pin, pin.ToString(false, true, true), pin.ToString(AreBoardsDisplayed, true, true), searchTerm);
						break;

					case 4:
						match = MatchItem(pin, pin.ToString(true, true, true), pin.ToString(true, true, true), searchTerm);
						break;
				}

				if (match is not null)
				{
					yield return match;
				}
			}
		}

		private IEnumerable<NetlistElementDropDownItem> ScanPinNetList(string searchTerm, int parts)
		{
			foreach ((PinDescriptor pin, NetDescriptor net) in m_pinNetList)
			{
				NetlistElementDropDownItem match = null;

				switch (parts)
				{
					case 2:
						// The net name is passed as the suffix, so it appears in brackets instead
						// of a type label, and perfect-match checking is forced on.
						match = MatchItem(pin, pin.ToString(false), pin.ToString(AreBoardsDisplayed), searchTerm, net.NetName, true);
						break;

					case 3:
						match = MatchItem(pin, pin.ToString(true), pin.ToString(true), searchTerm, net.NetName, true);
						break;
				}

				if (match is not null)
				{
					yield return match;
				}
			}
		}

		protected virtual IEnumerable<NetlistElementDropDownItem> ScanLists(string searchTerm, bool boardsIncluded)
		{
			// An empty term, which includes all-whitespace text after Search trims it, returns no
			// items.
			if (string.IsNullOrEmpty(searchTerm))
				return Enumerable.Empty<NetlistElementDropDownItem>();

			// List order sets result order, so when boards are included they are inserted at the
			// front and come first.
			List<IEnumerable<NetlistElementDropDownItem>> enums = new List<IEnumerable<NetlistElementDropDownItem>>(13)
			{
				// one part matches
				ScanDeviceList(searchTerm, 1),
				ScanCoresInDeviceList(searchTerm, 1),
				ScanNetList(searchTerm, 1),
			};

			if (boardsIncluded)
			{
				enums.Insert(0, ScanBoardList(searchTerm));
			}

			// Example: "B1.U1.3" has dots at 2 and 5 and no third, so the one-, two- and
			// three-part scanners run, but not the four-part one.
			int nextDotIx = searchTerm.IndexOf('.');

			if (nextDotIx >= 0)
			{
				// two part matches
				enums.Add(ScanDeviceList(searchTerm, 2));
				enums.Add(ScanCoresInDeviceList(searchTerm, 2));
				enums.Add(ScanNetList(searchTerm, 2));
				enums.Add(ScanPinList(searchTerm, 2));
				enums.Add(ScanCoresInPinList(searchTerm, 2));

				int nextNextDotIx = searchTerm.IndexOf('.', nextDotIx + 1);

				if (nextNextDotIx > 0)
				{
					// three part matches
					enums.Add(ScanCoresInDeviceList(searchTerm, 3));
					enums.Add(ScanCoresInPinList(searchTerm, 3));
					enums.Add(ScanPinList(searchTerm, 3));

					if (searchTerm.IndexOf('.', nextNextDotIx + 1) > 0)
					{
						// four part matches
						enums.Add(ScanCoresInPinList(searchTerm, 4));
					}
				}
			}

			// Distinct drops repeated items using NetlistElementDropDownItem's own equality and
			// stays lazy, so Search's Take still ends the scan early.
			return enums.SelectMany(x => x).Distinct();
		}

		private IEnumerable<NetlistElementDropDownItem> ScanListsPinNets(string searchTerm, bool boardsIncluded)
		{
			if (string.IsNullOrEmpty(searchTerm))
				return Enumerable.Empty<NetlistElementDropDownItem>();

			List<IEnumerable<NetlistElementDropDownItem>> enums = new List<IEnumerable<NetlistElementDropDownItem>>(5)
			{
				// one part matches
				ScanDeviceList(searchTerm, 1),
			};

			if (boardsIncluded)
			{
				enums.Insert(0, ScanBoardList(searchTerm));
			}

			int nextDotIx = searchTerm.IndexOf('.');

			if (nextDotIx >= 0)
			{
				// two part matches
				enums.Add(ScanDeviceList(searchTerm, 2));
				enums.Add(ScanPinNetList(searchTerm, 2));

				int nextNextDotIx = searchTerm.IndexOf('.', nextDotIx + 1);

				if (nextNextDotIx > 0)
				{
					// three part matches
					enums.Add(ScanPinNetList(searchTerm, 3));
				}
			}

			// Results are chained in list order without removing repeats.
			return enums.SelectMany(x => x);
		}

		private void OnReset() => Reset?.Invoke(this, EventArgs.Empty);

		#endregion

		#region Private and Protected Fields

		/// <summary>
		/// False until Populate completes, and reset by Invalidate.
		/// </summary>
		private bool m_populated = false;
		private bool m_displayBoards = false;

		private List<BoardDescriptor> m_boardList = new List<BoardDescriptor>();
		private readonly List<NetDescriptor> m_netList = new List<NetDescriptor>();
		private readonly List<DeviceDescriptor> m_deviceList = new List<DeviceDescriptor>();
		private readonly List<PinDescriptor> m_pinList = new List<PinDescriptor>();
		private readonly List<(PinDescriptor Item1, NetDescriptor Item2)> m_pinNetList = new List<(PinDescriptor Item1, NetDescriptor Item2)>();

		#endregion
	}
}
