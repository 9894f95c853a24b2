/*
 * Keeps the extra state a wire or bus needs while it is being placed interactively: the current
 * net name, a list of candidate names the user can cycle through, which edge carries the net
 * label, and counters that number connections made through bus entries.
 * IsValidPlacementFromHotSpots is the main path. It collects the highlighted hot objects through
 * the data-model helper and decides whether a bus is being placed. It rejects kind conflicts and
 * bus-width mismatches, then feeds the hot objects' names into the candidate list and picks a
 * default. GetReplicatedWireOrBusObject later creates a wire or bus object and passes it to
 * CopyFieldsTo. Reset clears the per-segment state, and a full reset also forgets the bus-entry
 * numbering.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using DXP_SafeInterfaceList = RT_SafeInterfaceList.ISafeInterfaceList;
using Rt_Schematic;
using Rt_Util;
using Basic;
using rt_basic;
using Melnotro.Sch.DataModel.EngineObjects.BaseObjects;
using Melnotro.Sch.DataModel.EngineObjects.Iterator;
using Melnotro.Sch.DataModel.EngineObjects.Utils.HotSpot;
using Melnotro.Sch.DataModel.Objects;
using Melnotro.Sch.DataModel.Utils;
using Melnotro.Edp.Classes.Utils;
using Melnotro.Sch.Base.Utils;
using SCHInterfaces;
using TLookupDepth = RT_SchDataModel.TLookupDepth;

namespace Melnotro.Sch.DataModel.EngineObjects
{
	/// <summary>
	/// Instances are made through Create, because the constructor is protected.
	/// </summary>
	internal class SchIntelligentWire : SchWire, IIntelligentWire
	{
		#region fields
		/// <summary>
		/// Only cleared by a full Reset and passed on by CopyFieldsTo. While it is true,
		/// ShouldReplicateAsBus never picks a hot object to borrow color and line width from.
		/// </summary>
		private bool editedProperties;
		/// <summary>
		/// When false, GetNetLabelDisplayText returns an empty string instead of the net name.
		/// </summary>
		private bool showNetLabel = true;
		/// <summary>
		/// Set when the user types a name or steps the port number. It stops DefaultNetLabelState
		/// and ChangeObjectType from replacing the name automatically.
		/// </summary>
		private bool editedNetName;

		/// <summary>
		/// One-based index of the edge that carries the label, running from vertex n to vertex n+1.
		/// Zero means the last edge.
		/// </summary>
		private int netLabelEdge;
		/// <summary>
		/// Last port number handed out for a connection on a bus entry. Min and max hold the range
		/// parsed from the bus's name.
		/// </summary>
		private int lastBusEntryPortNo;
		private int minBusEntryPortNo;
		private int maxBusEntryPortNo;

		private TLocation netLabelLocation;

		private TObjectId objectType;
		private string netName;
		private string busOnBusEntryPrefix;
		/// <summary>
		/// Kept equal to netNameToggleArray.Count by AddNetNameToToggleArrayIfUnique.
		/// netNameTogglePos indexes the current entry in that list.
		/// </summary>
		private int netNameToggleCount;
		private int netNameTogglePos;
		private readonly List<string> netNameToggleArray = new List<string>();

		/// <summary>
		/// Bus entries that already received a name. A later hot-spot pass over the same entry
		/// reuses the number instead of advancing it.
		/// </summary>
		private int wiredBusEntryCount;
		private readonly List<IGraphicalObject> wiredBusEntryAddresses = new List<IGraphicalObject>();
		#endregion

        protected SchIntelligentWire(SchDataWire dataObject)
            : base(dataObject)
        {
        }

        /// <summary>
        /// Init must run after construction, so this is the only public way to get an instance.
        /// </summary>
        public static SchIntelligentWire Create(SchDataWire dataObject)
        {
            var obj = new SchIntelligentWire(dataObject);
            obj.Init();
            return obj;
        }

	    protected override void Init()
	    {
	        base.Init();
	    }

		#region ISCH_IntelligentWire members
		public void SetStateFromStartLocation(ISchDocument schDocument)
		{
			SchDataModel.Instance.Helper.TIntelligentWire_SetStateFromStartLocation(this, schDocument);
		}

		public void SetState_ShowNetLabel(bool value)
		{
			showNetLabel = value;
		}

		public void SetState_ObjectType(TObjectId value)
		{
			objectType = value;
		}

		public void SetState_NetName(string value)
		{
			netName = value;
		}

		public void SetState_BusOnBusEntryPrefix(string value)
		{
			busOnBusEntryPrefix = value;
		}

		public void SetState_NetLabelLocation(TLocation value)
		{
			netLabelLocation = value;
		}

		public void SetState_LastBusEntryPortNo(int value)
		{
			lastBusEntryPortNo = value;
		}

		public void SetState_MinBusEntryPortNo(int value)
		{
			minBusEntryPortNo = value;
		}

		public void SetState_MaxBusEntryPortNo(int value)
		{
			maxBusEntryPortNo = value;
		}

		public void SetState_NetLabelEdge(int value)
		{
			netLabelEdge = value;
		}

		public void SetState_NetNameTogglePos(int value)
		{
			netNameTogglePos = value;
		}

		public void SetState_NetNameToggleCount(int value)
		{
			netNameToggleCount = value;
		}

		public void SetState_WiredBusEntryCount(int value)
		{
			wiredBusEntryCount = value;
		}

		/// <summary>
		/// A mid-placement reset keeps the bus-entry prefix, the wired entries and
		/// editedProperties, so numbering continues across segments. Both kinds of reset clear the
		/// name, the candidate list and the label edge. Port numbers, showNetLabel and
		/// netLabelLocation are left as they are.
		/// </summary>
		public void Reset(bool isMidPlacement)
		{
			if (!isMidPlacement)
			{
				editedProperties = false;
				wiredBusEntryCount = 0;
				wiredBusEntryAddresses.Clear();
				busOnBusEntryPrefix = string.Empty;
			}
			objectType = TObjectId.eNoObject;
			editedNetName = false;
			netName = string.Empty;
			netLabelEdge = 0;
			netNameTogglePos = 0;
			netNameToggleCount = 0;
			netNameToggleArray.Clear();
		}

		/// <summary>
		/// Puts the label at the grid-snapped midpoint of the chosen edge, shifted back by half the
		/// text's height on a vertical edge or half its width on a horizontal one. Example: edge
		/// (0,0) to (100,0) with text 40 wide gives adjustX 20, so X snaps from 30 and Y from 0.
		/// </summary>
		public void PositionNetLabel(ILabel netLabel, ISchDocument schDocument, ISCH_GraphicalViewInterface view, TLocation location, bool isAbortedPlacement)
		{
			int numsVertices = GetState_VerticesCount();
			// An aborted placement leaves a floating last vertex, which is left out of the edge
			// count.
			if (isAbortedPlacement)
			{
				numsVertices -= 1;
			}
			// With fewer than two vertices there is no edge to hold the label.
			if (numsVertices < 2)
			{
				return;
			}
			// Zero maps to the last edge. With three vertices that is edge 2, from vertex 2 to
			// vertex 3.
			int edgeNum = netLabelEdge == 0 ? numsVertices - 1 : netLabelEdge;
			TLocation endPoint = GetState_Vertex(numsVertices);
			// True when the cursor is away from the last vertex. In that case a stored edge index
			// that reaches the vertex count is kept; otherwise it is pulled back to the last edge.
			bool flag = !isAbortedPlacement && (endPoint.X != location.X || endPoint.Y != location.Y);
			if (edgeNum >= numsVertices && !flag)
			{
				edgeNum = numsVertices - 1;
			}
			TLocation edgeLocation1 = GetState_Vertex(edgeNum);  // The DXP labels are on the next edge rather than the previous
			TLocation edgeLocation2 = GetState_Vertex(edgeNum + 1);
			if (edgeLocation2.X != edgeLocation1.X && edgeLocation2.Y != edgeLocation1.Y)  // it's not a horizontal or a vertical edge - just set to the second vertex (DXP doesn't seem to orient the label to the leg, so will).
			{
				netLabelLocation = edgeLocation2;
			}
			else
			{
				int adjustX = 0;
				int adjustY = 0;
				var stringblock = netName;
				if (stringblock.IndexOf('\\') != -1)  // seem to handle overbars here in DXP
				{
					stringblock = stringblock.Replace("\\", string.Empty);
				}
				TCoordRect rect = new TCoordRect();
				// Fills rect with the extent of the string drawn at the edge start in the label's
				// font. Only the rect's width and height are used below.
				view.GetStringMaxMin(edgeLocation1, stringblock, netLabel.GetState_FontId(), ref rect);
				if (edgeLocation2.X == edgeLocation1.X)  // vertical edge - move text up
				{
					adjustY = Math.Abs(rect.Top - rect.Bottom) / 2;
				}
				else if (edgeLocation2.Y == edgeLocation1.Y)  // horizontal edge - move text left
				{
					adjustX = Math.Abs(rect.Right - rect.Left) / 2;
				}
				// The midpoint is computed in double, rounded with RoundStd, then snapped to the
				// nearest grid coordinate.
				netLabelLocation.X = schDocument.GridCoordinateClosest((int)(edgeLocation1.X + (edgeLocation2.X - edgeLocation1.X) / 2d - adjustX).RoundStd());
				netLabelLocation.Y = schDocument.GridCoordinateClosest((int)(edgeLocation1.Y + (edgeLocation2.Y - edgeLocation1.Y) / 2d - adjustY).RoundStd());
			}
			netLabel.SetState_Location(netLabelLocation);
		}

		/// <summary>
		/// Cycles netLabelEdge over 1 to count-1, counting the segment under the cursor when it is
		/// off the last vertex. Example: three vertices with the cursor away gives a count of 4, so
		/// edge 0 becomes 3, then 1, 2, 3, 1. With the cursor on the last vertex, edge 0 becomes 1,
		/// then 2, then 1.
		/// </summary>
		public void ToggleNetLabelPosition(TLocation location)
		{
			int numsVertices = GetState_VerticesCount();
			TLocation endPoint = GetState_Vertex(numsVertices);
			bool flag = endPoint.X != location.X || endPoint.Y != location.Y;
			if (flag)
			{
				numsVertices += 1;
			}
			if (netLabelEdge == 0 & flag)
			{
				netLabelEdge = numsVertices - 1;
			}
			else if (netLabelEdge == 0 || netLabelEdge + 1 >= numsVertices)
			{
				netLabelEdge = 1;
			}
			else
			{
				netLabelEdge += 1;
			}
		}

		public void ToggleShowNetLabel()
		{
			showNetLabel = !showNetLabel;
		}

		/// <summary>
		/// Steps round-robin through the candidates. With three candidates, position 2 goes back to
		/// 0. An empty list leaves the name unchanged.
		/// </summary>
		public void ToggleNetName()
		{
			if (netNameToggleCount == 0)
			{
				return;
			}
			if (netNameTogglePos + 1 >= netNameToggleCount)
			{
				netNameTogglePos = 0;
			}
			else
			{
				netNameTogglePos++;
			}
			netName = netNameToggleArray[netNameTogglePos];
		}

		/// <summary>
		/// Fills an empty name from the first candidate, if there is one.
		/// </summary>
		public void DefaultNetName()
		{
			if (string.IsNullOrEmpty(netName) && netNameToggleCount > 0)
			{
				netName = netNameToggleArray[0];
			}
		}

		/// <summary>
		/// Empty names are ignored entirely. Names are compared without regard to case, so "Data"
		/// and "DATA" share one entry. With setAsCurrent, netName takes the spelling passed in even
		/// when the stored entry differs in case, and the position moves to the match or to the
		/// appended index.
		/// </summary>
		public void AddNetNameToToggleArrayIfUnique(string toggleNetName, bool setAsCurrent)
		{
			if (string.IsNullOrEmpty(toggleNetName))
			{
				return;
			}
			if (setAsCurrent)
			{
				netName = toggleNetName;
			}
			int num = this.netNameToggleArray.FindIndex((string s) => string.Equals(s, toggleNetName, StringComparison.OrdinalIgnoreCase));
			if (num != -1)
			{
				if (setAsCurrent)
				{
					netNameTogglePos = num;
				}
				return;
			}
			if (setAsCurrent)
			{
				netNameTogglePos = netNameToggleCount;
			}
			netNameToggleArray.Add(toggleNetName);
			netNameToggleCount = netNameToggleArray.Count;
		}

		/// <summary>
		/// Each array is copied whole into a list before the private overload runs.
		/// </summary>
		public void DefaultNetLabelState(bool isPlacingBus, IGraphicalObject[] wireArray, int wireCount, IGraphicalObject[] busArray, int busCount, IGraphicalObject[] wireObjectArray, int wireObjCount, IGraphicalObject[] busObjectArray, int busObjCount, IGraphicalObject lastNetNameObject)
		{
            DefaultNetLabelState(isPlacingBus, new List<IGraphicalObject>(wireArray), new List<IGraphicalObject>(busArray), new List<IGraphicalObject>(wireObjectArray), new List<IGraphicalObject>(busObjectArray), lastNetNameObject);
		}

		/// <summary>
		/// Acts only when the current name starts with the bus-entry prefix, compared without
		/// regard to case. The number stops at min or max instead of wrapping. Example: prefix "D",
		/// last 3, max 7 and an increment make "D4" current. The name is marked edited even when
		/// the number is already at a bound.
		/// </summary>
		public void ChangeCurrentPortNumber(bool isIncrement)
		{
			if (string.IsNullOrEmpty(busOnBusEntryPrefix) || string.IsNullOrEmpty(netName))
			{
				return;
			}
			int prefixLength = busOnBusEntryPrefix.Length;
			if (netName.Length < prefixLength || !netName.Substring(0, prefixLength).Equals(busOnBusEntryPrefix, StringComparison.OrdinalIgnoreCase))
			{
				return;
			}
			if (isIncrement)
			{
				if (lastBusEntryPortNo != maxBusEntryPortNo)
				{
					lastBusEntryPortNo++;
				}
			}
			else if (lastBusEntryPortNo != minBusEntryPortNo)
			{
				lastBusEntryPortNo--;
			}
			editedNetName = true;
			AddNetNameToToggleArrayIfUnique(busOnBusEntryPrefix + lastBusEntryPortNo, true);
		}

		/// <summary>
		/// Records the new type. When the name's bus form does not suit it, the method picks a
		/// candidate of the right form, unless the name was typed. Otherwise it derives one: "[..]"
		/// is appended for a bus, and for a wire the name is cut at the first '['. A wire name with
		/// no '[' and no candidate leaves nothing to add, so the name stays as it is.
		/// </summary>
		public void ChangeObjectType(TObjectId objectId)
		{
			objectType = objectId;
			if (string.IsNullOrEmpty(netName) || objectId == TObjectId.eNoObject)
			{
				return;
			}
			bool isBusString = RtUtilEx.IsBusString(netName);
			bool isToggleForWire = objectId == TObjectId.eWireObject & isBusString;  // change the suffix in toggle strings from the bus on bus entry size to wire size
			bool isToggleForBus = objectId == TObjectId.eBusObject && !isBusString;  // change the suffix in toggle strings from wire to bus size
			if (!isToggleForWire && !isToggleForBus)
			{
				return;
			}
			string newNameForNetLabel = string.Empty;
			if (!editedNetName)  // otherwise keep the typed name
			{
				for (int i = 0; i < netNameToggleCount; i++)  // try to find an acceptable name by toggling
				{
					string toggleName = netNameToggleArray[i];
					isBusString = RtUtilEx.IsBusString(toggleName);
					if ((isToggleForWire && !isBusString) || (isToggleForBus && isBusString))
					{
						newNameForNetLabel = toggleName;
						break;
					}
				}
			}
			if (string.IsNullOrEmpty(newNameForNetLabel))
			{
				if (isToggleForBus)
				{
					newNameForNetLabel = netName + "[..]";
				}
				else
				{
					var index = netName.IndexOf('[');
					if (index != -1)  // remove bus range for wire object
					{
						newNameForNetLabel = netName.Substring(0, index);
					}
				}
			}
			AddNetNameToToggleArrayIfUnique(newNameForNetLabel, true);
		}

		public bool GetState_ShowNetLabel()
		{
			return showNetLabel;
		}

		public TObjectId GetState_ObjectType()
		{
			return objectType;
		}

		public string GetState_NetName()
		{
			return netName;
		}

		public string GetState_BusOnBusEntryPrefix()
		{
			return busOnBusEntryPrefix;
		}

		public TLocation GetState_NetLabelLocation()
		{
			return netLabelLocation;
		}

		public int GetState_LastBusEntryPortNo()
		{
			return lastBusEntryPortNo;
		}

		public int GetState_MinBusEntryPortNo()
		{
			return minBusEntryPortNo;
		}

		public int GetState_MaxBusEntryPortNo()
		{
			return maxBusEntryPortNo;
		}

		public int GetState_NetLabelEdge()
		{
			return netLabelEdge;
		}

		public int GetState_NetNameToggleCount()
		{
			return netNameToggleCount;
		}

		public int GetState_WiredBusEntryCount()
		{
			return wiredBusEntryCount;
		}

		public int GetState_NetNameTogglePos()
		{
			return netNameTogglePos;
		}

		public bool GetState_EditedProperties()
		{
			return this.editedProperties;
		}

		/// <summary>
		/// The label text is empty while the label is hidden.
		/// </summary>
		public string GetNetLabelDisplayText()
		{
			if (!showNetLabel)
			{
				return string.Empty;
			}
			return netName;
		}

		/// <summary>
		/// An entry that is already wired gets the stored prefix and number again. For a new entry,
		/// the bus's net name is parsed for its prefix and range. A changed prefix restarts
		/// numbering from GetDefaultInitialPortNumber; otherwise the number advances by one and
		/// wraps from max to min. Example: range 0 to 7 with last 7 gives 0.
		/// </summary>
		public string GetNetNameForObjectOnBusEntryIfNew(ISchDocument document, IGraphicalObject bus, IGraphicalObject busEntry)
		{
			foreach (var busEntryAddress in wiredBusEntryAddresses)
			{
				if (busEntry == busEntryAddress)
				{
					return busOnBusEntryPrefix + lastBusEntryPortNo;
				}
			}
			RtUtilEx.AnalyseBusString(SchDataModel.Instance.Helper.GetNetNameForObject(bus), out var localPrefix, out _, out _, out _, out _, out _, out var localMinPortNo, out var localMaxPortNo);
			// Taking Max and Min lets a range written high-to-low give the same bounds as
			// low-to-high.
			maxBusEntryPortNo = Math.Max(localMinPortNo, localMaxPortNo);
			minBusEntryPortNo = Math.Min(localMinPortNo, localMaxPortNo);
			// A minimum of -1 is treated as a failed range parse, so the prefix and numbering are
			// left alone.
			if (localMinPortNo != -1 && localPrefix != busOnBusEntryPrefix)
			{
				busOnBusEntryPrefix = localPrefix;
				lastBusEntryPortNo = GetDefaultInitialPortNumber(document);
			}
			else if (lastBusEntryPortNo == maxBusEntryPortNo)
			{
				lastBusEntryPortNo = minBusEntryPortNo;
			}
			else
			{
				lastBusEntryPortNo++;
			}
			wiredBusEntryAddresses.Add(busEntry);
			wiredBusEntryCount = wiredBusEntryAddresses.Count;
			return localPrefix + lastBusEntryPortNo;
		}

		/// <summary>
		/// Builds a plain bus or wire from the factory and hands it to CopyFieldsTo. When a hot
		/// object was chosen and it is a wire, the result also takes that object's color and line
		/// width.
		/// </summary>
		public IGraphicalObject GetReplicatedWireOrBusObject(ISchDocument schDocument)
		{
			schDocument.GetState_UnitSystem();
			IGraphicalObject takePropertiesFromObj;
			IWire replicatedObj;

			if (ShouldReplicateAsBus(schDocument, out takePropertiesFromObj))
			{
				replicatedObj = (IWire)ObjectsFactory.Instance.CreateObjectById(TObjectId.eBusObject);
			}
			else
			{
				replicatedObj = (IWire)ObjectsFactory.Instance.CreateObjectById(TObjectId.eWireObject);
			}

			CopyFieldsTo((SchBasicContainer)replicatedObj);
			var wire = takePropertiesFromObj as IWire;
			if (wire != null)
			{
				replicatedObj.SetState_Color(wire.GetState_Color());
				replicatedObj.SetState_LineWidth(wire.GetState_LineWidth());
			}

			return replicatedObj;
		}

		/// <summary>
		/// Both spot kinds are gathered into the same six lists, so hot objects under highlighted
		/// hot spots and highlighted line spots are merged. Holding Shift skips validation. A valid
		/// placement refreshes the candidate names and clears the status message. An invalid one
		/// logs a warning and shows a Shift hint when a workspace can be resolved.
		/// </summary>
		public bool IsValidPlacementFromHotSpots(bool shiftPressed, ISchDocument document, IHotSpotArray hotSpotArray, IHotSpotArray lineSpotArray)
		{
			var errorMsg = string.Empty;
			var hotWireArray = new SafeInterfaceList(null);
			var hotBusArray = new SafeInterfaceList(null);
			var hotWireObjectArray = new SafeInterfaceList(null);
			var hotBusObjectArray = new SafeInterfaceList(null);
			var hotBusOnBusEntryArray = new SafeInterfaceList(null);
			var hotBusEntryArray = new SafeInterfaceList(null);
			SchDataModel.Instance.Helper.TIntelligentWire_GetHotObjectsFromHotSpots(document, HotSpotArrayFactory.Instance.HotSpotArray_HighlightedHotSpots(), hotWireArray, hotBusArray, hotWireObjectArray, hotBusObjectArray, hotBusOnBusEntryArray, hotBusEntryArray);
			SchDataModel.Instance.Helper.TIntelligentWire_GetHotObjectsFromHotSpots(document, HotSpotArrayFactory.Instance.HotSpotArray_HighlightedLineSpots(), hotWireArray, hotBusArray, hotWireObjectArray, hotBusObjectArray, hotBusOnBusEntryArray, hotBusEntryArray);
			var hotWireArrayList = new List<IGraphicalObject>(SafeInterfaceList.GetItems<IGraphicalObject>(hotWireArray));
			var hotBusArrayList = new List<IGraphicalObject>(SafeInterfaceList.GetItems<IGraphicalObject>(hotBusArray));
			var hotWireObjectArrayList = new List<IGraphicalObject>(SafeInterfaceList.GetItems<IGraphicalObject>(hotWireObjectArray));
			var hotBusObjectArrayList = new List<IGraphicalObject>(SafeInterfaceList.GetItems<IGraphicalObject>(hotBusObjectArray));
			var hotBusOnBusEntryArrayList = new List<IGraphicalObject>(SafeInterfaceList.GetItems<IGraphicalObject>(hotBusOnBusEntryArray));
			var hotBusEntryArrayList = new List<IGraphicalObject>(SafeInterfaceList.GetItems<IGraphicalObject>(hotBusEntryArray));
			// The wire-or-bus decision is made from all hot objects before validation, and it
			// steers DefaultNetLabelState.
			bool isPlacingBus = ShouldReplicateAsBusFromHotspotData(hotBusArrayList.Count, hotWireObjectArrayList.Count, hotBusObjectArrayList.Count, GetObjectAtInitialVertex(document));
			bool isValidPlacement = shiftPressed || IsValidWirePlacement(hotWireArrayList, hotBusArrayList, hotWireObjectArrayList, hotBusObjectArrayList, out errorMsg);
			if (isValidPlacement)
			{
				// UpdateNetNameArray must run first, because DefaultNetLabelState uses the
				// candidate count and the last object it found.
				UpdateNetNameArray(document, hotWireArrayList, hotBusArrayList, hotWireObjectArrayList, hotBusObjectArrayList, hotBusOnBusEntryArrayList, hotBusEntryArrayList, out var lastNetNameObject);
				DefaultNetLabelState(isPlacingBus: isPlacingBus, wireArray: hotWireArrayList, busArray: hotBusArrayList, wireObjectArray: hotWireObjectArrayList, busObjectArray: hotBusObjectArrayList, lastNetNameObject);
				DefaultNetName();
				DXP.Utils.StatusBarSetState(TStatusSection.eStatusTemporary, string.Empty);
			}
			else
			{
				var workspace = IoCProvider.ResolveOptional<RT_Workspace.IWorkspace>();
				if (workspace != null)
				{
					workspace.DM_MessagesManager().AddMessage("Placement", errorMsg, "Intelligent Wirer", document.ServerDocumentBasic().GetFileName(), string.Empty, string.Empty, (int)ESeverity.eWarning, false, string.Empty, string.Empty);
					DXP.Utils.StatusBarSetState(TStatusSection.eStatusTemporary, "Hold Shift to force placement.");
				}
			}

			return isValidPlacement;
		}
		
        /// <summary>
        /// A typed name becomes current and marks the name as edited. Non-empty text also makes the
        /// label visible. Empty text changes only the edited flag, because empty names are not
        /// added.
        /// </summary>
        public override void SetState_Text(string text)
        {
            editedNetName = true;
            AddNetNameToToggleArrayIfUnique(text, true);
            if (!string.IsNullOrEmpty(text))
            {
                showNetLabel = true;
            }
        }

        /// <summary>
        /// When the destination is not a SchIntelligentWire, as with the plain objects made by
        /// GetReplicatedWireOrBusObject, only the base fields are copied. The lists are copied
        /// element by element, so source and destination never share a list.
        /// </summary>
        protected override void CopyFieldsTo(SchBasicContainer container)
        {
            base.CopyFieldsTo(container);
            var destContainer = container as SchIntelligentWire;
            if (destContainer != null)
            {
                destContainer.editedProperties = editedProperties;
                destContainer.editedNetName = editedNetName;

                destContainer.showNetLabel = showNetLabel;

                destContainer.objectType = objectType;
                destContainer.netName = netName;
                destContainer.netLabelLocation = netLabelLocation;

                destContainer.lastBusEntryPortNo = lastBusEntryPortNo;
                destContainer.minBusEntryPortNo = minBusEntryPortNo;
                destContainer.maxBusEntryPortNo = maxBusEntryPortNo;

                destContainer.netLabelEdge = netLabelEdge;

                destContainer.netNameToggleCount = netNameToggleCount;
                destContainer.netNameTogglePos = netNameTogglePos;
                destContainer.netNameToggleArray.Clear();

                destContainer.busOnBusEntryPrefix = busOnBusEntryPrefix;
                destContainer.wiredBusEntryCount = wiredBusEntryCount;
                // The source's counts are recomputed from its own lists at this point. The
                // destination's counts were assigned above, before this step.
                netNameToggleCount = netNameToggleArray.Count;
                destContainer.netNameToggleArray.AddRange(netNameToggleArray);

                wiredBusEntryCount = wiredBusEntryAddresses.Count;
                destContainer.wiredBusEntryAddresses.Clear();
                destContainer.wiredBusEntryAddresses.AddRange(wiredBusEntryAddresses);
            }
        }

        /// <summary>
        /// The interactive import entry points always throw, and each message names the type and
        /// the method.
        /// </summary>
        public override bool Import_FromUser()
        {
            throw new NotImplementedException(GetType().Name + "." + System.Reflection.MethodBase.GetCurrentMethod().Name);
        }

        public override bool Import_FromUser_Vertex(int vertexIndex)
        {
            throw new NotImplementedException(GetType().Name + "." + System.Reflection.MethodBase.GetCurrentMethod().Name);
        }

        public override bool Import_FromUser_VertexReadOnly()
        {
            throw new NotImplementedException(GetType().Name + "." + System.Reflection.MethodBase.GetCurrentMethod().Name);
        }
		#endregion

		#region helper methods
		/// <summary>
		/// Scans bus entries, ports, sheet entries and sheet-file-net objects, including
		/// sub-primitives, for text made of the prefix plus an integer. The result is one past the
		/// highest number that is at least min. Example: prefix "D", min 0, max 7, with "D2" and
		/// "D5" present, gives 6 in either scan order. If "D7" exists the result passes max and
		/// falls back to min.
		/// </summary>
		private int GetDefaultInitialPortNumber(ISchDocument document)
		{
			int initialPortNumber = minBusEntryPortNo;
			int offset = busOnBusEntryPrefix.Length;
			foreach (IBasicContainer obj in SchIterator.GetObjects<IBasicContainer>(document.GetSchDataContainer(), TLookupDepth.eIterateSubPrims, new TObjectSet(new TObjectId[]
			{
				TObjectId.eBusEntryObject,
				TObjectId.ePort,
				TObjectId.eSheetEntry,
				TObjectId.eSheetFileNetObject
			})))
			{
				string text = obj.GetState_Text();
				int num;
				if (!string.IsNullOrEmpty(text) && text.Length > offset && string.Equals(text.Substring(0, offset), busOnBusEntryPrefix, StringComparison.OrdinalIgnoreCase) && int.TryParse(text.Substring(offset), out num) && num >= initialPortNumber)
				{
					initialPortNumber = num + 1;
				}
			}
			if (initialPortNumber > maxBusEntryPortNo)
			{
				initialPortNumber = minBusEntryPortNo;
			}

			return initialPortNumber;
		}

		/// <summary>
		/// Handles three cases. With no candidates, the description string of the global
		/// sheet-file-net object seeds the list. With a single candidate at the first vertex, taken
		/// from a sheet-file-net object, the label is hidden. Otherwise a name that was not typed
		/// is adjusted to the bus or wire form. It prefers a hot object's text, then a hot wire's
		/// or bus's net name, then a name derived from the current one.
		/// </summary>
		private void DefaultNetLabelState(bool isPlacingBus, IList<IGraphicalObject> wireArray, IList<IGraphicalObject> busArray, IList<IGraphicalObject> wireObjectArray, IList<IGraphicalObject> busObjectArray, IGraphicalObject lastNetNameObject)
		{
			var toggleName = string.Empty;
			if (netNameToggleCount == 0)  // object is first component placed on net, and there's no hot objects
			{
				var document = GetOwnerDocumentExt();
				if (document != null)
				{
					var objMgr = ObjectsFactory.Instance.GetGlobalObject(TObjectId.eSheetFileNetObject, document.GetState_UnitSystem());  // this will prime the net name list with an acceptable net name
					toggleName = objMgr.GetState_DescriptionString();
					AddNetNameToToggleArrayIfUnique(toggleName, true);
				}
			}
			else
			{
				// Every condition must hold for the label to be hidden. This includes the last hot
				// object being a sheet-file-net object.
				if (netNameToggleCount == 1 && GetState_VerticesCount() == 1 && lastNetNameObject != null && lastNetNameObject.GetState_ObjectId() == TObjectId.eSheetFileNetObject)  // don't change default File o' Net name @ first vertex - needs to be a unique file name
				{
					showNetLabel = false;
				}
				else
				{
					if (!string.IsNullOrEmpty(netName) && !editedNetName)
					{
						if (busObjectArray.Count != 0 || busArray.Count != 0 || wireObjectArray.Count != 0 || wireArray.Count != 0)
						{
							var busString = RtUtilEx.IsBusString(netName);
							toggleName = string.Empty;
							// When placing a bus and the name already has the bus form, toggleName
							// stays empty and nothing changes.
							if (isPlacingBus)
							{
								if (!busString)  // default netname of a wire doesn't have a suffix - add a suffix
								{
									if (busObjectArray.Count > 0)
									{
										toggleName = busObjectArray[0].GetState_Text();
									}
									else if (busArray.Count > 0)
									{
										toggleName = SchDataModel.Instance.Helper.GetNetNameForObject(busArray[0]);
									}
									else
									{
										toggleName = netName + "[..]";
									}
								}
							}
							else if (busString)  // default netname of a bus has a suffix, wire must not have a suffix
							{
								if (wireObjectArray.Count > 0)
								{

									toggleName = wireObjectArray[0].GetState_Text();
								}
								else if (wireArray.Count > 0)
								{
									toggleName = SchDataModel.Instance.Helper.GetNetNameForObject(wireArray[0]);
								}
								else
								{
									var index = netName.IndexOf('[');
									toggleName = index != -1 ? netName.Substring(0, index) : netName;
								}
							}
						}
					}
				}
			}
			// Any name found here is added and made current.
			if (!string.IsNullOrEmpty(toggleName))
			{
				AddNetNameToToggleArrayIfUnique(toggleName, true);
			}
		}

		/// <summary>
		/// A wire cannot touch a bus object, and a bus cannot touch a wire object. While the type
		/// is still undetermined, the only conflict is having both kinds of object hot. Only the
		/// first offending object is named in the message.
		/// </summary>
		private bool IsValidWirePlacement(IList<IGraphicalObject> wireArray, IList<IGraphicalObject> busArray, IList<IGraphicalObject> wireObjectArray, IList<IGraphicalObject> busObjectArray, out string errorMsg)
		{
			errorMsg = string.Empty;
			if (objectType == TObjectId.eWireObject)
			{
				if (busObjectArray.Count > 0)
				{
					errorMsg = "A Wire cannot be connected to \"" + busObjectArray[0].GetState_IdentifierString() + "\"";
				}
			}
			else if (objectType == TObjectId.eBusObject)
			{
				if (wireObjectArray.Count > 0)
				{
					errorMsg = "A Bus cannot be connected to \"" + wireObjectArray[0].GetState_IdentifierString() + "\"";
				}
			}
			else if (wireObjectArray.Count > 0 && busObjectArray.Count > 0)
			{
				errorMsg = "\"" + wireObjectArray[0].GetState_IdentifierString() + "\" (expecting wire) cannot connect to \"" + busObjectArray[0].GetState_IdentifierString() + "\" (expecting bus)";
			}
			// The width check runs only when there is no kind conflict, and it replaces errorMsg
			// with its own result.
			return string.IsNullOrEmpty(errorMsg) && IsValidBusRanges(busArray, busObjectArray, out errorMsg);
		}

		/// <summary>
		/// Lists are read in a fixed order: bus-on-bus-entry, wires, buses, wire objects, bus
		/// objects. lastNetNameObj ends as the final element of the last non-empty list.
		/// </summary>
		private void UpdateNetNameArray(ISchDocument document, IList<IGraphicalObject> wireArray, IList<IGraphicalObject> busArray, IList<IGraphicalObject> wireObjectArray, IList<IGraphicalObject> busObjectArray, IList<IGraphicalObject> busOnBusEntryArray, IList<IGraphicalObject> busEntryArray, out IGraphicalObject lastNetNameObj)
		{
			// Each pass visits every element but adds only the name of the last one, because
			// netName is overwritten on each iteration. For bus-on-bus-entry items, every visit
			// still records the entry and advances the port number. Index i is used in both
			// busOnBusEntryArray and busEntryArray, so the two lists must line up.
			IGraphicalObject AddNetNamesFromArray(IList<IGraphicalObject> graphicalObjectsArray, int count, WireType type, IGraphicalObject lastEntry)
			{
				string netName = null;
				for (int i = 0; i < count; i++)
				{
					lastEntry = graphicalObjectsArray[i];
					switch (type)
					{
						case WireType.eTypeBusOnBusEntry:
							netName = GetNetNameForObjectOnBusEntryIfNew(document, lastEntry, busEntryArray[i]);
							break;

						case WireType.eTypeWireOrBus:
							netName = SchDataModel.Instance.Helper.GetNetNameForObject(lastEntry);
							break;

						case WireType.eTypeWireOrBusObject:
							netName = lastEntry.GetState_Text();
							break;
					}
				}
				if (!string.IsNullOrEmpty(netName))
				{
					AddNetNameToToggleArrayIfUnique(netName, false);
				}
				return lastEntry;
			}
			lastNetNameObj = null;  // find the last object for the netname when no object is hit at the start to use as a state derivation for the default netname
			lastNetNameObj = AddNetNamesFromArray(busOnBusEntryArray, busOnBusEntryArray.Count, WireType.eTypeBusOnBusEntry, lastNetNameObj);
			lastNetNameObj = AddNetNamesFromArray(wireArray, wireArray.Count, WireType.eTypeWireOrBus, lastNetNameObj);
			lastNetNameObj = AddNetNamesFromArray(busArray, busArray.Count, WireType.eTypeWireOrBus, lastNetNameObj);
			lastNetNameObj = AddNetNamesFromArray(wireObjectArray, wireObjectArray.Count, WireType.eTypeWireOrBusObject, lastNetNameObj);
			lastNetNameObj = AddNetNamesFromArray(busObjectArray, busObjectArray.Count, WireType.eTypeWireOrBusObject, lastNetNameObj);
		}
		/// <summary>
		/// Collects the hot objects again and decides the kind to build. It looks for a hot object
		/// to borrow properties from only when properties were not edited and the start object is
		/// not already of the kind being placed, meaning a bus for a bus or a wire for a wire. It
		/// picks the first hot bus, falling back to the first hot wire.
		/// </summary>
		private bool ShouldReplicateAsBus(ISchDocument document, out IGraphicalObject takePropertiesFromObj)
		{
			takePropertiesFromObj = null;
			bool isPlacingBusOrBusObject = false;
			var objectAtVertex = GetObjectAtInitialVertex(document);
			var hotWireArray = new SafeInterfaceList(null);
			var hotBusArray = new SafeInterfaceList(null);
			var hotWireObjectArray = new SafeInterfaceList(null);
			var hotBusObjectArray = new SafeInterfaceList(null);
			var hotBusOnBusEntryArray = new SafeInterfaceList(null);
			var hotBusEntryArray = new SafeInterfaceList(null);
			SchDataModel.Instance.Helper.TIntelligentWire_GetHotObjectsFromHotSpots(document, HotSpotArrayFactory.Instance.HotSpotArray_HighlightedHotSpots(), hotWireArray, hotBusArray, hotWireObjectArray, hotBusObjectArray, hotBusOnBusEntryArray, hotBusEntryArray);
			SchDataModel.Instance.Helper.TIntelligentWire_GetHotObjectsFromHotSpots(document, HotSpotArrayFactory.Instance.HotSpotArray_HighlightedLineSpots(), hotWireArray, hotBusArray, hotWireObjectArray, hotBusObjectArray, hotBusOnBusEntryArray, hotBusEntryArray);
			var hotWireArrayList = new List<IGraphicalObject>(SafeInterfaceList.GetItems<IGraphicalObject>(hotWireArray));
			var hotBusArrayList = new List<IGraphicalObject>(SafeInterfaceList.GetItems<IGraphicalObject>(hotBusArray));
			var hotWireObjectArrayList = new List<IGraphicalObject>(SafeInterfaceList.GetItems<IGraphicalObject>(hotWireObjectArray));
			var hotBusObjectArrayList = new List<IGraphicalObject>(SafeInterfaceList.GetItems<IGraphicalObject>(hotBusObjectArray));
			isPlacingBusOrBusObject = ShouldReplicateAsBusFromHotspotData(hotBusArrayList.Count, hotWireObjectArrayList.Count, hotBusObjectArrayList.Count, objectAtVertex);
			bool isObjectAtVertexABus = objectAtVertex != null && ((isPlacingBusOrBusObject && objectAtVertex.GetState_ObjectId() == TObjectId.eBusObject) || (!isPlacingBusOrBusObject && objectAtVertex.GetState_ObjectId() == TObjectId.eWireObject));
			if (!editedProperties && !isObjectAtVertexABus)
			{
				if (isPlacingBusOrBusObject && hotBusArrayList.Count > 0)
				{
					takePropertiesFromObj = hotBusArrayList[0];
				}
				else if (hotWireArrayList.Count > 0)
				{
					takePropertiesFromObj = hotWireArrayList[0];
				}
			}

			return isPlacingBusOrBusObject;
		}
		
		/// <summary>
		/// The checks run in order of precedence. An explicit bus or wire type wins. Otherwise any
		/// hot wire object means wire, then any hot bus object means bus. After that the start
		/// object's kind decides, and finally any hot bus. Example: no type, with one wire object
		/// and one bus object, gives wire.
		/// </summary>
		private bool ShouldReplicateAsBusFromHotspotData(int busCount, int wireObjCount, int busObjCount, IGraphicalObject startObj)
		{
			if (objectType.OneOf(TObjectId.eBusObject, TObjectId.eWireObject))
			{
				return objectType == TObjectId.eBusObject;
			}
			if (wireObjCount > 0)
			{
				return false;
			}
			if (busObjCount > 0)
			{
				return true;
			}
			if (startObj != null)
			{
				return startObj.IsBusObject();
			}
			return busCount > 0;
		}

		/// <summary>
		/// Compares the widths of the wire's own name, the hot buses' net names and the hot bus
		/// objects' texts against the first positive width found. It stops at the first mismatch.
		/// </summary>
		private bool IsValidBusRanges(IList<IGraphicalObject> hotSpotBuses, IList<IGraphicalObject> hotSpotBusObjects, out string errorMsg)
		{
			var width = 0;
			var validObjectNet = string.Empty;
			errorMsg = string.Empty;
			if (!IsValidNetName(netName, ref validObjectNet, ref width, ref errorMsg))
			{
				return false;
			}
			foreach (var hotBus in hotSpotBuses)
			{
				if (!IsValidNetName(SchDataModel.Instance.Helper.GetNetNameForObject(hotBus), ref validObjectNet, ref width, ref errorMsg))
				{
					return false;
				}
			}
			foreach (var hotObject in hotSpotBusObjects)
			{
				if (!IsValidNetName(hotObject.GetState_Text(), ref validObjectNet, ref width, ref errorMsg))
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Empty names and names of width zero pass and are not compared. The first positive width
		/// becomes the reference, and its name is kept for the message. Example: a reference of
		/// width 8 followed by a name of width 4 fails.
		/// </summary>
		private bool IsValidNetName(string busName, ref string validObjectNet, ref int validWidth, ref string errorMsg)
		{
			if (string.IsNullOrEmpty(busName))
			{
				return true;
			}
			RtUtilEx.AnalyseBusString(busName, out _, out _, out var width, out _, out _, out _, out _, out _);
			if (width > 0)
			{
				if (validWidth == 0)
				{
					validWidth = width;
					validObjectNet = busName;
				}
				else if (validWidth != width)
				{
					errorMsg = $"\"{validObjectNet}\" (bus width {validWidth}) cannot connect to \"{busName}\" (bus width {width})";
					return false;
				}
			}
			return true;
		}

		private IGraphicalObject GetObjectAtInitialVertex(ISchDocument schDocument)
		{
			return SchDataModel.Instance.Helper.TIntelligentWire_GetObjectAtInitialVertex(this, schDocument);
		}
		#endregion

		/// <summary>
		/// Chooses how AddNetNamesFromArray reads a name from each object. For bus-on-bus-entry
		/// items it is the entry numbering, for wires or buses the helper's net name, and for wire
		/// or bus objects their text.
		/// </summary>
		private enum WireType
		{
			eTypeBusOnBusEntry,
			eTypeWireOrBus,
			eTypeWireOrBusObject
		}
	}
}
