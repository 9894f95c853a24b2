/*
 * Wraps a schematic data object with the engine-side state that drawing and selection need.
 * Location, colors, part id, graphical lock, selection memory bits and union index live in the
 * data object; selection, draw and hot-spot flags, disabled and dimmed flags, error display,
 * compilation mask and cached bounds live in fields here. Several setters, such as disabled,
 * dimmed, compilation mask, rotation, mirror, size, error reset and style marking, repeat the
 * change on the child graphical objects found by a spatial iterator. Two bounds rectangles are
 * computed lazily while empty and cleared by InvalidateBoundsRect, which also clears the container
 * one level up and, on request, the children and field objects. Placement swaps an object's owner
 * container and later restores it through a per-object stack, so each PushOwnerContainer pairs
 * with a later PopOwnerContainer.
 */
using System.Collections.Generic;
using System.Text;
using System;
using Basic;
using rt_basic;
using Rt_Schematic;
using RT_SchDataModel;
using RT_Workspace;
using SCHInterfaces;
using Melnotro.Sch.Base.Utils;
using Melnotro.Sch.DataModel.EngineObjects.Utils;
using Melnotro.Sch.DataModel.EngineObjects.Utils.BoundingRectangle;
using Melnotro.Sch.DataModel.EngineObjects.Iterator;
using Melnotro.Sch.DataModel.Objects;
using Melnotro.Sch.DataModel.Preferences;
using Melnotro.Sch.DataModel.Utils;
using Consts = Rt_Schematic.Consts;

namespace Melnotro.Sch.DataModel.EngineObjects
{
    public abstract class SchGraphicalObject : SchBasicContainer, IGraphicalObject, IGraphicalObjectEx
    {
        /// <summary>
        /// Cached result of BrVisibleChildrenNoParameter; an empty rectangle means it must be
        /// recalculated.
        /// </summary>
        private TCoordRect boundsRect;
        /// <summary>
        /// Cached result of BrPainting, with the same rule that an empty rectangle forces
        /// recalculation.
        /// </summary>
        private TCoordRect boundsRectFull;
        /// <summary>
        /// Typed reference to the same data object the base class holds, so the graphical accessors
        /// need no cast.
        /// </summary>
        private SchDataGraphicalObject DataObject { get; set; }
        /// <summary>
        /// Containers saved by PushOwnerContainer and restored last-in-first-out by
        /// PopOwnerContainer; an entry may be null.
        /// </summary>
        private readonly Stack<SchContainer> ownerStack = new Stack<SchContainer>();
        private bool selectionFlag;
        private bool enableDraw = true;
        private bool enableAddToHotSpots = true;
        private bool thickened;
        private bool disabled;
        private bool dimmed;
        private string liveHighlightValue = string.Empty;
        /// <summary>
        /// eAllMask is the no-error value: ResetErrorFields restores it, and the popup text shows
        /// errors only when the kind differs from it.
        /// </summary>
        private TErrorKind errorKind = TErrorKind.eAllMask;
        private bool displayError;
        private string errorString = string.Empty;
        private uint errorColor = 255u;
        private bool compilationMask;
        /// <summary>
        /// Copied to clones in CopyFieldsTo; stored here, not in the data object.
        /// </summary>
        private double placementStartTime;

        protected SchGraphicalObject(SchDataGraphicalObject dataObject)
            : base(dataObject)
        {
            // When null is passed, the base class's data object is used, cast to the graphical
            // type; if that cast fails, DataObject stays null and every data-backed accessor would
            // fail.
            this.DataObject = dataObject ?? base.DataObject as SchDataGraphicalObject;
        }

        protected void SetDataObject(SchDataGraphicalObject dataObject)
        {
            // Both the base reference and the typed reference are updated, so the two cannot point
            // at different data objects.
            base.SetDataObject(dataObject);
            this.DataObject = dataObject;
        }

        protected override void CopyFieldsTo(SchBasicContainer container)
        {
            base.CopyFieldsTo(container);
            // Only the draw, hot-spot and placement-time fields are copied; selection, error,
            // disabled, dimmed and cached bounds are not.
            if (container is SchGraphicalObject obj)
            {
                obj.enableDraw = this.enableDraw;
                obj.enableAddToHotSpots = this.enableAddToHotSpots;
                obj.placementStartTime = this.placementStartTime;
            }
        }

        public override void SetState_Default(TUnitSystem unit, bool isNewObject, bool byDataObject)
        {
            base.SetState_Default(unit, isNewObject, byDataObject);
            // A new object keeps its selection untouched; an existing object is deselected, which
            // can remove it from the document's selected set.
            if (!isNewObject)
            {
                SetState_Selection(false);
            }
            SetState_LongGeneralField(0);
            SetState_GraphicalObjectField(null);
            // Clears the mask on this object only, with no recursion into children and no redraw,
            // unlike SetState_CompilationMasked.
            this.compilationMask = false;
        }

        protected virtual bool SetFromParameters(Dictionary<string, string> parameters)
        {
            // Each result is OR-ed into record, so one handled key makes the method return true;
            // |= does not short-circuit, so all four keys are always tried.
            bool record = false;
            // X and Y are applied separately, each keeping the current value of the other axis, so
            // "Location.X=100" alone leaves Y unchanged.
            record |= ParameterUtils.Process(parameters, "Location.X", v => SetState_Location(new TLocation { X = v, Y = GetState_Location().Y }));
            record |= ParameterUtils.Process(parameters, "Location.Y", v => SetState_Location(new TLocation { X = GetState_Location().X, Y = v }));
            record |= ParameterUtils.Process(parameters, "Color", SetState_Color);
            record |= ParameterUtils.Process(parameters, "Selection", SetState_Selection, GetState_Selection);
            return record;
        }

        public virtual bool SetState_FromParameters(string parameters)
        {
            var parsed = ParameterUtils.ParseParametersStateString(parameters);
            return SetFromParameters(parsed);
        }

        public uint GetState_Color()
        {
            return DataObject.GetColor();
        }

        public uint GetState_AreaColor()
        {
            return DataObject.GetAreaColor();
        }

        public bool GetState_Selection()
        {
            return this.selectionFlag;
        }

        public bool GetState_EnableDraw()
        {
            return this.enableDraw;
        }

        public bool GetState_Disabled()
        {
            // Reports disabled only when the object's own flag is set and the container (if any,
            // other than an array pin or array token) is also disabled; a flagged child inside an
            // enabled container therefore reports false.
            bool b = this.disabled;
            if (b)
            {
                IGraphicalObject container = GetState_GraphicalContainer();
                if (container != null && !container.GetState_ObjectId().OneOf(TObjectId.eArrayPin, TObjectId.eArrayToken))
                {
                    b = container.GetState_Disabled();
                }
            }
            return b;
        }

        public bool GetState_Dimmed()
        {
            return this.dimmed;
        }

        public bool GetState_Thickened()
        {
            return this.thickened;
        }

        public int GetState_OwnerPartId()
        {
            return DataObject.GetOwnerPartId();
        }

        public byte GetState_OwnerPartDisplayMode()
        {
            return DataObject.GetOwnerPartDisplayMode();
        }

        public string GetState_LiveHighlightValue()
        {
            return this.liveHighlightValue;
        }

        public TErrorKind GetState_ErrorKind()
        {
            return this.errorKind;
        }

        public uint GetState_ErrorColor()
        {
            return this.errorColor;
        }

        public bool GetState_DisplayError()
        {
            return this.displayError;
        }

        public string GetState_ErrorString()
        {
            return this.errorString;
        }

        public bool GetState_CompilationMasked()
        {
            return this.compilationMask;
        }

        public virtual bool GetState_GraphicallyLocked()
        {
            return DataObject.GetGraphicallyLocked();
        }

        public void SetState_Location(TLocation location)
        {
            DataObject.SetLocation(location);
        }

        public virtual void SetState_Color(uint color)
        {
            DataObject.SetColor(color);
        }

        public void SetState_AreaColor(uint color)
        {
            DataObject.SetAreaColor(color);
        }

        public virtual void SetState_Selection(bool b)
        {
            // Disabled objects and object ids in the non-selectable set ignore the request,
            // keeping their current flag.
            if (GetState_Disabled() || GetState_ObjectId().OneOf(Consts.cNonSelectableObjects)) return;

            var document = GetOwnerDocumentExt();
            if (document == null)
            {
                // With no owner document there is no selection set to update, so only the flag
                // changes.
                this.selectionFlag = b;
                return;
            }

            if (!document.IsEditableInCurrentView(this)) return;

            var selectedObjects = document.GetState_SelectedObjects();

            // #1. Check if the object can be selected.

            if (!selectedObjects.IsSelectionAllowed(this))
            {
                // An object that may not be selected is removed from the set and its flag cleared,
                // even when b asked for selection.
                selectedObjects.Delete(this);
                this.selectionFlag = false;
                return;
            }

            // #2. If the selection flag already has the desired state, return.

            if (this.selectionFlag == b)
                return;

            // #3. At this point, we know the object can be selected,
            // and we know that we need to perform some action on it (select or deselect).

            if (b && selectedObjects.IncludesObjOrOwnerGroup(this))
                return;

            this.selectionFlag = b;
            // The flag becomes true even when the object is not in a container, but in that case
            // the object is removed from the selected set instead of added.
            if (this.selectionFlag && IsInContainer())
            {
                selectedObjects.Add(this);
            }
            else
            {
                selectedObjects.Delete(this);
            }
        }

        public void SetState_EnableDraw(bool b)
        {
            this.enableDraw = b;
        }
        
        public virtual void SetState_Disabled(bool b)
        {
            this.disabled = b;
            // Each child graphical object calls this same method, so the flag reaches every level
            // under this object.
            foreach (SchBasicContainer item in GetSpatialIterator())
            {
                if (item is SchGraphicalObject graphicalObject)
                {
                    graphicalObject.SetState_Disabled(b);
                }
            }
        }

        public virtual void SetState_Dimmed(bool b)
        {
            // Spreads to the children the same way SetState_Disabled does.
            this.dimmed = b;
            foreach (SchBasicContainer item in GetSpatialIterator())
            {
                if (item is SchGraphicalObject graphicalObject)
                {
                    graphicalObject.SetState_Dimmed(b);
                }
            }
        }

        public void SetState_OwnerPartId(int value)
        {
            DataObject.SetOwnerPartId(value);
        }
        public void SetState_OwnerPartDisplayMode(byte value)
        {
            DataObject.SetOwnerPartDisplayMode(value);
        }

        public void SetState_LiveHighlightValue(string value)
        {
            this.liveHighlightValue = value;
        }

        public void SetState_ErrorKind(TErrorKind value)
        {
            // Skips the redraw when the value does not change; the two setters below follow the
            // same rule.
            if (this.errorKind == value) return;
            this.errorKind = value;
            GraphicallyInvalidate();
        }

        public void SetState_ErrorColor(uint value)
        {
            if (this.errorColor == value) return;
            this.errorColor = value;
            GraphicallyInvalidate();
        }

        public void SetState_DisplayError(bool value)
        {
            if (this.displayError == value) return;
            this.displayError = value;
            GraphicallyInvalidate();
        }

        public void SetState_ErrorString(string value)
        {
            // Unlike the other error setters, this one neither compares nor redraws.
            this.errorString = value;
        }

        public void SetState_CompilationMasked(bool value)
        {
            // The change is noted before assignment; children always receive the value, but only
            // this object's own change triggers its redraw.
            bool record = this.compilationMask != value;
            this.compilationMask = value;
            foreach (SchBasicContainer item in GetSpatialIterator())
            {
                if (item is SchGraphicalObject graphicalObject)
                {
                    graphicalObject.SetState_CompilationMasked(value);
                }
            }
            if (record) GraphicallyInvalidate();
        }

        public void SetState_GraphicallyLocked(bool value)
        {
            DataObject.SetGraphicallyLocked(value);
        }

        public virtual void RotateBy90(TLocation centerLocation, TRotationBy90 rotateBy)
        {
            // Rotates this object's location about the shared center, then rotates each child
            // about the same center, so the whole group turns as one.
            var rotated = GeometryUtils.RotateLocation(centerLocation, rotateBy, DataObject.GetLocation());
            DataObject.SetLocation(rotated);
            foreach (SchBasicContainer item in GetSpatialIterator())
            {
                if (item is SchGraphicalObject graphicalObject)
                {
                    graphicalObject.RotateBy90(centerLocation, rotateBy);
                }
            }
        }

        public virtual void MoveByXY(int x, int y)
        {
            // Delegates to the data object only; this base method does not visit children.
            DataObject.MoveByXY(x, y);
        }

        public virtual void MoveToXY(int x, int y)
        {
            DataObject.MoveToXY(x, y);
        }

        public virtual void Mirror(TLocation axisLocation)
        {
            // Mirrors this object's location about the axis location, then mirrors each child
            // about the same axis.
            var mirrored = GeometryUtils.MirrorCoords(axisLocation, DataObject.GetLocation());
            DataObject.SetLocation(mirrored);
            foreach (SchBasicContainer item in GetSpatialIterator())
            {
                if (item is SchGraphicalObject graphicalObject)
                {
                    graphicalObject.Mirror(axisLocation);
                }
            }
        }

        public virtual void SetState_xSizeySize()
        {
            // Does nothing for this object itself and only forwards the call to the children;
            // subclasses supply the sizing.
            foreach (SchBasicContainer item in GetSpatialIterator())
            {
                if (item is SchGraphicalObject graphicalObject)
                {
                    graphicalObject.SetState_xSizeySize();
                }
            }
        }

        public void GraphicallyInvalidate()
        {
            // Caches are cleared with children before the redraw request; the request is skipped
            // when there is no owner document or no view notifier.
            InvalidateBoundsRect(true);
            GetOwnerDocumentExt()?.GetState_ViewNotifier()?.Notify_RedrawGrafObject(this);
        }

        public TCoordRect BoundingRectangle()
        {
            if (!BoundsRectIsValid())
            {
                // Recalculated only while the cache is empty; any geometry change must go through
                // InvalidateBoundsRect or this returns a stale rectangle.
                this.boundsRect = new BrVisibleChildrenNoParameter(this).Calculate();
            }
            return this.boundsRect;
        }

        public TCoordRect BoundingRectangle_Full()
        {
            if (!BoundsRectFullIsValid())
            {
                this.boundsRectFull = new BrPainting(this).Calculate();
            }
            return this.boundsRectFull;
        }

        public void AddErrorString(string newErrorString, bool attachAtEnd)
        {
            // The first message is stored unchanged, without a separator.
            if (string.IsNullOrEmpty(this.errorString))
            {
                this.errorString = newErrorString;
                return;
            }

            // Duplicates are found by case-insensitive substring, so adding "pin" when the text is
            // "Pin unconnected" changes nothing.
            if (this.errorString.Contains(newErrorString, StringComparison.OrdinalIgnoreCase)) return;

            // attachAtEnd false places the new message first; messages are separated by
            // Environment.NewLine.
            this.errorString = attachAtEnd ? this.errorString + Environment.NewLine + newErrorString : newErrorString + Environment.NewLine + this.errorString;
        }

        public void ResetErrorFields()
        {
            // Only a changed kind or display flag triggers a redraw; clearing the string alone
            // does not.
            bool record = this.errorKind != TErrorKind.eAllMask || this.displayError;
            this.errorKind = TErrorKind.eAllMask;
            this.displayError = false;
            this.errorString = string.Empty;
            // Children are visited only when the data object reports one or more entries.
            if (DataObject.Count() != 0)
            {
                foreach (SchBasicContainer item in GetSpatialIterator())
                {
                    if (item is SchGraphicalObject graphicalObject)
                    {
                        graphicalObject.ResetErrorFields();
                    }
                }
            }
            if (record) GraphicallyInvalidate();
        }

        public virtual void AddFieldsToHash(IList<string> parameters)
        {
            // Base hash fields are location, both colors and the lock flag; overrides add their
            // own fields through AddFieldToHash.
            this.AddFieldToHash<int>(parameters, "Location.X", DataObject.GetLocation().X);
            this.AddFieldToHash<int>(parameters, "Location.Y", DataObject.GetLocation().Y);
            this.AddFieldToHash<uint>(parameters, "Color", DataObject.GetColor());
            this.AddFieldToHash<uint>(parameters, "AreaColor", DataObject.GetAreaColor());
            this.AddFieldToHash<bool>(parameters, "Locked", DataObject.GetGraphicallyLocked());
        }

        public virtual void AddFieldToHash<T>(IList<string> parameters, string name, T value)
        {
            // Entries with an empty name are skipped, so they never affect the digest.
            if (string.IsNullOrEmpty(name)) return;
            parameters.Add($"{name}={value}");
        }

        public string GetHash()
        {
            var hashParameters = new List<string>();
            AddFieldsToHash(hashParameters);
            if (hashParameters.Count <= 0) return string.Empty;

            // Entries are sorted case-insensitively before joining, so the order of AddFieldToHash
            // calls does not change the result: "Location.X=10" and "Color=255" always join as
            // "Color=255|Location.X=10" before the MD5 digest.
            hashParameters.Sort(StringComparer.OrdinalIgnoreCase);
            return RtMD5Ex.FullStringMD5Digest(string.Join("|", hashParameters));
        }

        public virtual TLocation GetState_Location()
        {
            return DataObject.GetLocation();
        }

        public virtual string GetState_PopupString()
        {
            return GetPopupStringInternal(GetState_IdentifierString());
        }

        protected string GetPopupStringInternal(string identifierString)
        {
            StringBuilder stringBuilder = new StringBuilder();
            // The popup stays empty unless the object has an owner document and its object id is
            // in the connective set.
            if (GetOwnerDocumentExt() != null)
            {
                TObjectId objectId = GetState_ObjectId();
                if (RtSchematicExt.ConnectiveObjectsSet.Contains(objectId))
                {
                    // The first line is the object-id name, a space and the identifier; net text,
                    // the mask note and error text each follow on a new CR LF line.
                    stringBuilder.Append(RtSchematicExt.GetStateStringObjectId[(int)objectId]);
                    stringBuilder.Append(" ");
                    stringBuilder.Append(identifierString);
                    string netTooltipText = DocumentUtils.GetNetTooltipText(this);
                    if (!string.IsNullOrEmpty(netTooltipText))
                    {
                        stringBuilder.Append('\r');
                        stringBuilder.Append('\n');
                        stringBuilder.Append(netTooltipText);
                    }
                    if (this.compilationMask)
                    {
                        stringBuilder.Append('\r');
                        stringBuilder.Append('\n');
                        stringBuilder.Append("Removed by Compilation Mask");
                    }
                    // Error text is shown only when the kind is not the no-error value, display is
                    // switched on, and the string is not empty.
                    if (this.errorKind != TErrorKind.eAllMask && this.displayError && !string.IsNullOrEmpty(this.errorString))
                    {
                        stringBuilder.Append('\r');
                        stringBuilder.Append('\n');
                        stringBuilder.Append(this.errorString);
                    }
                }
            }
            return stringBuilder.ToString();
        }

        public byte GetState_SelectionMemoryFlags()
        {
            return DataObject.GetSelectionMemoryFlags();
        }

        public bool GetState_InSelectionMemory(int memoryIndex)
        {
            // The index selects a bit mask from SelectionMemoryMask; the result is true when that
            // bit is set in the stored flags.
            return ((int)DataObject.GetSelectionMemoryFlags() & RtSchematicExt.SelectionMemoryMask[memoryIndex]) != 0;
        }

        public bool GetState_EnableAddToHotSpots()
        {
            return enableAddToHotSpots;
        }

        public virtual string GetState_ContextHelpTopicName()
        {
            return Consts.cContextHelpStringsByObjectId[GetState_ObjectId()];
        }

        public int GetState_UnionIndex()
        {
            return DataObject.GetUnionIndex();
        }

        public void SetState_Thickened(bool b)
        {
            this.thickened = b;
        }

        public void SetState_SelectionMemoryFlags(byte value)
        {
            DataObject.SetSelectionMemoryFlags(value);
        }

        public void SetState_InSelectionMemory(int memoryIndex, bool value)
        {
            // Sets or clears only the masked bit and keeps the other memory bits as they are.
            byte selectionMemoryFlags = value ? (byte)(DataObject.GetSelectionMemoryFlags() | RtSchematicExt.SelectionMemoryMask[memoryIndex]) : (byte)(DataObject.GetSelectionMemoryFlags() & ~RtSchematicExt.SelectionMemoryMask[memoryIndex]);
            DataObject.SetSelectionMemoryFlags(selectionMemoryFlags);
        }

        public void SetState_EnableAddToHotSpots(bool value)
        {
            this.enableAddToHotSpots = value;
            // This uses the look-into-child-object depth rather than the default
            // immediate-children depth.
            foreach (SchBasicContainer item in GetSpatialIterator(TLookupDepth.eDepLookIntoChildObject))
            {
                if (item is SchGraphicalObject graphicalObject)
                {
                    graphicalObject.SetState_EnableAddToHotSpots(value);
                }
            }
        }

        public void SetState_UnionIndex(int value)
        {
            DataObject.SetUnionIndex(value);
        }

        public virtual bool ChangesEffectOwnerContainer()
        {
            return false;
        }

        public bool GetState_OwnDisableStatus()
        {
            // Returns the object's own flag, without consulting the container as GetState_Disabled
            // does.
            return this.disabled;
        }

        public void SetEnableDraw(bool b)
        {
            this.enableDraw = b;
            // This recursive version passes the value to children through the non-recursive
            // SetState_EnableDraw, but the deeper lookup depth lets the iterator reach nested
            // objects.
            foreach (SchBasicContainer item in GetSpatialIterator(TLookupDepth.eDepLookIntoChildObject))
            {
                if (item is SchGraphicalObject graphicalObject)
                {
                    graphicalObject.SetState_EnableDraw(b);
                }
            }
        }

        public virtual TCoordRect GetState_OwnBoundingRectangle()
        {
            var objectLocation = DataObject.GetLocation();
            // Default own bounds are a 10-unit square around the location: location (100,200)
            // gives Left 95, Bottom 195, Right 105, Top 205.
            return new TCoordRect { Left = objectLocation.X - 5, Bottom = objectLocation.Y - 5, Right = objectLocation.X + 5, Top = objectLocation.Y + 5 };
        }

        public virtual bool HasOwnBoundingRectangle()
        {
            return true;
        }

        public string GetState_LocationString()
        {
            // Uses the document's unit, or the preferences default when the object has no
            // document.
            TUnit unit = GetOwnerDocumentExt()?.GetState_Unit() ?? SchDataPreferences.Instance.GetDefaultUnit();
            return RtSchematicExt.GetDisplayStringFromLocation(GetState_Location(), unit);
        }

        public virtual TLocation GetState_CenterLocation()
        {
            // Recalculated on every call, not cached: the center is the mean of the left/right and
            // top/bottom edges.
            var coordRect = new BrNoParameterNoHiddenObject(this).Calculate();
            return new TLocation
            {
                X = GeometryUtils.CoordMean(coordRect.Left, coordRect.Right),
                Y = GeometryUtils.CoordMean(coordRect.Top, coordRect.Bottom)
            };
        }

        public void InitiatePlacementProcess(IGraphicalObject graphicalObject)
        {
            // Saves the other object's current container on that object's stack, then hangs this
            // object under the other object's data container without a full re-parent.
            graphicalObject.PushOwnerContainer();
            this.SetOwnerContainerOnly(graphicalObject.GetSchDataContainer());
        }

        public void FinalizePlacementProcess(IGraphicalObject graphicalObject)
        {
            // When the other object's stack is empty there is nothing to restore, so this object
            // is detached from that object's data container.
            if (!graphicalObject.PopOwnerContainer())
            {
                this.ResetOwnerContainerOnly(graphicalObject.GetSchDataContainer());
            }
        }

        public virtual void SetState_SelectionFlag(bool b)
        {
            // Sets the flag directly, with none of the document or selection-set updates
            // SetState_Selection performs.
            this.selectionFlag = b;
        }

        public virtual void SetSelectionWithHitLocation(bool value, TLocation location)
        {
            SetState_Selection(value);
        }

        public virtual void ShiftPositionByXY(int x, int y)
        {
            MoveByXY(x, y);
        }

        public void UpdateHighlightedSpots()
        {
            this.GetOwnerDocumentExt()?.SetState_HighlightedSpotsArrays(this);
        }

        public virtual bool CanDragWires()
        {
            return false;
        }

        public virtual bool IsBusObject()
        {
            return RtUtilEx.IsBusString(GetState_Text());
        }

        public void MarkFontEntryInFontTable()
        {
            DataObject.MarkFontEntryInFontTable();
        }

        public virtual void MarkStyleEntryInStyleTable()
        {
            foreach (SchBasicContainer item in GetSpatialIterator())
            {
                if (item is SchGraphicalObject graphicalObject)
                {
                    graphicalObject.MarkStyleEntryInStyleTable();
                }
            }
        }

        public void AfterUndoRedoPlace()
        {
        }

        public void AfterUndoRedoModify()
        {
        }

        public void AfterUndoRedoDelete()
        {
        }

        public virtual bool CanDelete()
        {
            return true;
        }

        public virtual bool Import_FromUserInPhysicalDocument()
        {
            return false;
        }

        public virtual bool IsEditableInPhysicalDocument()
        {
#pragma warning disable S1125
            // Asks each graphical ancestor in turn; unless an override returns true, the chain
            // ends in false at the top.
            if (this.Container is SchGraphicalObject parentObject)
            {
                return parentObject.IsEditableInPhysicalDocument();
            }

            return false;
#pragma warning restore S1125
        }

        public void InvalidateBoundsRect(bool withChildren)
        {
            // Resetting to the default value empties both caches, so the next bounds request
            // recalculates them.
            boundsRect = default(TCoordRect);
            boundsRectFull = default(TCoordRect);
            if (this.Container is SchGraphicalObject schGraphicalObject)
            {
                // The parent is cleared without children so the call does not walk back down into
                // siblings; its own call keeps going upward through each graphical ancestor.
                schGraphicalObject.InvalidateBoundsRect(withChildren: false);
            }
            if (withChildren)
            {
                // Children are reached by index through ObjectsCount and GetObject, not through
                // the spatial iterator, so no object-id filter applies.
                int num = ObjectsCount();
                for (int i = 0; i < num; i++)
                {
                    if (GetObject(i) is SchGraphicalObject schGraphicalObject2)
                    {
                        schGraphicalObject2.InvalidateBoundsRect(withChildren: true);
                    }
                }
                InvalidateFieldObjects();
            }
        }

        public void PushOwnerContainer()
        {
            // Container may be null; it is pushed as-is, and popping null later detaches the
            // object.
            this.ownerStack.Push(this.Container);
        }

        public bool PopOwnerContainer()
        {
            if (this.ownerStack.Count > 0)
            {
                SchContainer schContainer = this.ownerStack.Pop();
                // A saved container re-adopts the data object as owner; a null entry detaches it
                // from its current owner.
                if (schContainer != null)
                {
                    schContainer.SetOwnerContainerOnly(DataObject);
                }
                else
                {
                    ResetOwnerContainerOnly(DataObject);
                }
                // Returns true whenever an entry was popped, so the caller can tell whether
                // anything was restored.
                return true;
            }
            return false;
        }

        private void InvalidateFieldObjects()
        {
            if (!HasFieldObjects())
            {
                return;
            }
            List<SchBasicContainer> list = new List<SchBasicContainer>();
            GetFieldObjects(list);
            foreach (SchBasicContainer item in list)
            {
                if (item is SchGraphicalObject schGraphicalObject)
                {
                    schGraphicalObject.InvalidateBoundsRect(withChildren: true);
                }
            }
        }

        private bool BoundsRectIsValid()
        {
            return !GeometryUtils.IsCoordRectEmpty(this.boundsRect);
        }

        private bool BoundsRectFullIsValid()
        {
            return !GeometryUtils.IsCoordRectEmpty(this.boundsRectFull);
        }

        protected SchIterator GetSpatialIterator(TLookupDepth depth = TLookupDepth.eDepGetImmediateChildren)
        {
            // The iterator is built with the look-into-child-object depth and then given the
            // requested depth; only spatial object ids pass the filter.
            var iterator = new SchIterator(DataObject, TLookupDepth.eDepLookIntoChildObject) { Depth = depth };
            iterator.AddObjectIdFilter(RtSchematicExt.SpatialObjectsSet);
            return iterator;
        }

        protected int GetSuperscriptFontIdInternal(int fontId)
        {
            var font = new FontDetails(fontId);
            // Superscript size is two thirds of the base, truncated; the small epsilon keeps exact
            // results such as 12 → 8 from falling to 7.99… and truncating to 7, while 10 → 6.67
            // still truncates to 6.
            font.Size = (int)((font.Size * 2.0 / 3.0) + 1e-06);
            return font.Id;
        }

        public double GetState_PlacementStartTime()
        {
            return placementStartTime;
        }

        public void SetState_PlacementStartTime(double value)
        {
            this.placementStartTime = value;
        }
    }
}
