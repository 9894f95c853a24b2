/*
 * Models a named entry placed on the edge of a rectangular container, such as a sheet symbol, in
 * schematic documents. Name, harness type, distance from top, colour, font, style and location are
 * kept in the data object. The display override and the two harness flags are kept only in this
 * engine object. The position is always derived again from the owner container's location and
 * size, using the side and the distance from top. Rotate, mirror, resize, import and shift all end
 * by snapping the entry back through SetLocationFromSideAndDistanceFromTop, and the bounding box
 * is sized from the display string.
 */
using System;
using System.Collections.Generic;
using Melnotro.GenericComponents.Contracts;
using Melnotro.Sch.Base.Utils;
using Melnotro.Sch.DataModel.EngineObjects.Iterator;
using Melnotro.Sch.DataModel.EngineObjects.Parameters;
using Melnotro.Sch.DataModel.EngineObjects.Utils;
using Melnotro.Sch.DataModel.FontManager;
using Melnotro.Sch.DataModel.Generics;
using Melnotro.Sch.DataModel.Objects;
using Melnotro.Sch.DataModel.Preferences;
using Melnotro.Sch.DataModel.Utils;
using Basic;
using rt_basic;
using Rt_Schematic;
using RT_SchDataModel;
using SCHInterfaces;
using Melnotro.Sch.DataModel.SCHModel.DataModel.StringManager;

namespace Melnotro.Sch.DataModel.EngineObjects
{
    public abstract class SchBasicEntry : SchGraphicalObject, IHarnessTypeHolder, IBasicEntry
    {
        /// <summary>
        /// Typed view of the data object that backs every name, location and text attribute read or
        /// written below.
        /// </summary>
        private SchDataBasicEntry DataObject { get; }

        protected SchBasicEntry(SchDataBasicEntry dataObject) : base(dataObject)
        {
            // When no data object is passed, the data object the base container already holds is
            // reused. If that object is not a SchDataBasicEntry, this property stays null.
            DataObject = dataObject ?? ((SchContainer)this).DataObject as SchDataBasicEntry;
        }

        protected override void Init()
        {
            base.Init();
            // New entries take the unit system from the user preferences. The byDataObject flag
            // tells the default logic whether the object was built from existing data.
            SetState_Default(unit: SchDataPreferences.Instance.GetDefaultUnitSystem(), isNewObject: true, byDataObject: CreatedByDataObject);
        }

        public override void SetState_Default(TUnitSystem unit, bool isNewObject, bool byDataObject)
        {
            base.SetState_Default(unit, isNewObject, byDataObject);
            // These three fields are not part of the data object, so the defaults must be reset
            // here as well.
            this.overrideDisplayString = string.Empty;
            this.harnessTypeInferred = false;
            this.isHarnessObject = false;
        }

        public void SetState_Name(string value) => DataObject.SetName(value);
        public virtual void SetState_HarnessType(string value) => DataObject.SetHarnessType(value);
        /// <summary>
        /// The base type has no side to store, so this does nothing here, and GetState_Side always
        /// reports eLeft.
        /// </summary>
        public virtual void SetState_Side(TLeftRightSide value) { }
        public void SetState_DistanceFromTop(int value) => DataObject.SetDistanceFromTop(value);
        public void SetState_TextColor(uint value) => DataObject.SetTextColor(value);
        public void SetState_TextFontID(int value) => DataObject.SetTextFontID(value);
        public void SetState_TextStyle(TBusTextStyle value) => DataObject.SetTextStyle(value);
        /// <summary>
        /// An empty override makes GetState_DisplayString fall back to the name.
        /// </summary>
        public void SetState_OverrideDisplayString(string value) => this.overrideDisplayString = value;
        public void SetState_HarnessTypeInferred(bool value) => this.harnessTypeInferred = value;
        public void SetState_IsHarnessObject(bool value) => this.isHarnessObject = value;

        public override void SetState_Text(string value) => DataObject.SetName(value);
        public virtual bool IsVertical() => false;
        /// <summary>
        /// An entry counts as a bus entry purely from the bus syntax of its name.
        /// </summary>
        public bool IsBusSheetEntry() => DataObject.GetName().IsBusString();

        /// <summary>
        /// Recomputes the absolute location from the container's corner, the entry's side and its
        /// distance from top. Y decreases as the distance grows, and X increases along a vertical
        /// edge. With a null container the stored location is left as it is.
        /// </summary>
        public void SetLocationFromSideAndDistanceFromTop(IRectangularEntryContainer entriesContainer)
        {
            if (entriesContainer == null) return;

            var location = DataObject.GetLocation();
            var containerLocation = entriesContainer.GetState_Location();

            if (IsVertical())
            {
                // Vertical entries run along the top or bottom edge, so the distance is measured
                // rightward from the container's X. The side then picks the top edge or the edge
                // one YSize lower.
                location.X = containerLocation.X + DataObject.GetDistanceFromTop();
                if (GetState_Side() == TLeftRightSide.eTop)
                    location.Y = containerLocation.Y;
                else
                    location.Y = containerLocation.Y - entriesContainer.GetState_YSize();
            }
            else
            {
                // Horizontal entries run along the left or right edge, so the distance is measured
                // downward. For example, a container at Y 10000 with a distance of 3000 gives Y
                // 7000, and the right side adds XSize to X.
                location.Y = containerLocation.Y - DataObject.GetDistanceFromTop();
                if (GetState_Side() == TLeftRightSide.eLeft)
                    location.X = containerLocation.X;
                else
                    location.X = containerLocation.X + entriesContainer.GetState_XSize();
            }

            DataObject.SetLocation(location);
        }

        public virtual void SwapSide() { }
        public virtual void ToggleIOType() { }

        public string GetState_Name() => DataObject.GetName();
        public string GetState_HarnessType() => DataObject.GetHarnessType();
        public virtual TLeftRightSide GetState_Side() => TLeftRightSide.eLeft;
        public virtual int GetState_DistanceFromTop() => DataObject.GetDistanceFromTop();
        public override string GetState_Text() => DataObject.GetName();
        public uint GetState_TextColor() => DataObject.GetTextColor();
        public int GetState_TextFontID() => DataObject.GetTextFontID();
        public TBusTextStyle GetState_TextStyle() => DataObject.GetTextStyle();
        public string GetState_OverrideDisplayString() => this.overrideDisplayString;
        public IRectangularEntryContainer GetState_OwnerEntryContainer() => OwnerRectangularEntryContainer();

        public string GetState_DisplayString()
        {
            // A non-empty override replaces the name for display purposes only, while the stored
            // name stays unchanged.
            string text = !string.IsNullOrEmpty(this.overrideDisplayString) ? this.overrideDisplayString : GetState_Text();

            // In the short text style, only the bus prefix of a bus-formatted name is shown. Names
            // that are not bus strings are shown in full.
            if (DataObject.GetTextStyle() == TBusTextStyle.eBusTextStyle_Short && text.IsBusString())
            {
                text = text.GetBusPrefixFromId();
            }

            return text;
        }

        public bool GetState_HarnessTypeInferred() => this.harnessTypeInferred;
        public bool GetState_IsHarnessObject() => this.isHarnessObject;
        /// <summary>
        /// This base symbol length is added to the text length in CalculateBoundingRectangle, and
        /// subclasses can override it.
        /// </summary>
        public virtual int GetState_SymbolWidth() => 1500000;

        #region Serialization
        public override string GetState_PopupString()
        {
            // Harness entries use the harness-specific popup text when one exists. An empty result
            // falls through to the generic popup.
            if (this.isHarnessObject)
            {
                string value = HarnessUtils.GetHarnessObjectPopupString(
                    this,
                    DataObject.GetName());
                if (!string.IsNullOrEmpty(value))
                    return value;
            }

            return base.GetState_PopupString();
        }
        #endregion

        /// <summary>
        /// The box is recalculated on every call from the current display string, font and
        /// location, rather than cached.
        /// </summary>
        public override TCoordRect GetState_OwnBoundingRectangle() => CalculateBoundingRectangle(GetOwnerDocumentExt());

        /// <summary>
        /// The rotation centre and direction are not used. The entry is only snapped back to its
        /// container edge, because its position is fully defined by the side and the distance.
        /// </summary>
        public override void RotateBy90(TLocation centerLocation, TRotationBy90 rotateBy) =>
            SetLocationFromSideAndDistanceFromTop(OwnerRectangularEntryContainer());

        public override void Mirror(TLocation axisLocation)
        {
            base.Mirror(axisLocation);
            // Mirroring goes through the base first. Snapping afterward moves the entry back onto
            // its owner's edge.
            SetLocationFromSideAndDistanceFromTop(OwnerRectangularEntryContainer());
        }

        public override void SetState_xSizeySize() =>
            SetLocationFromSideAndDistanceFromTop(OwnerRectangularEntryContainer());

        /// <summary>
        /// The non-short-circuit | makes every key run even after an earlier one matches. The OR of
        /// all the results is returned.
        /// </summary>
        protected override bool SetFromParameters(Dictionary<string, string> parameters) =>
            base.SetFromParameters(parameters)
            | parameters.Process("Name", DataObject.SetName)
            | parameters.Process("DistanceFromTop", DataObject.SetDistanceFromTop)
            | parameters.Process("AreaColor", DataObject.SetAreaColor)
            | parameters.Process("TextColor", DataObject.SetTextColor)
            | parameters.Process(
                "TextFontID",
                (string v) =>
                {
                    // Only positive ids are applied, so a font description that yields zero or
                    // less leaves the current font untouched.
                    int id = SchDataFontManager.Instance.GetFontIdFromDescription(v);
                    if (id > 0)
                        DataObject.SetTextFontID(id);
                })
            | parameters.Process("TextStyle", (string v) => DataObject.SetTextStyle(v.GetBusTextStyleFromString(DataObject.GetTextStyle())))
            | parameters.Process("OverrideDisplayString", (string v) => this.overrideDisplayString = v);

        public override bool CanDragWires() => true;

        protected override void CopyFieldsTo(SchBasicContainer container)
        {
            base.CopyFieldsTo(container);
            if (container is SchBasicEntry basicEntry)
            {
                // These fields live outside the data object, so without this copy a duplicated
                // entry would lose its override text and harness flags.
                basicEntry.overrideDisplayString = this.overrideDisplayString;
                basicEntry.harnessTypeInferred = this.harnessTypeInferred;
                basicEntry.isHarnessObject = this.isHarnessObject;
            }
        }

        public override void PostProcess_Import_FromUser()
        {
            base.PostProcess_Import_FromUser();
            SetLocationFromSideAndDistanceFromTop(OwnerRectangularEntryContainer());
        }

        /// <summary>
        /// Edits to the entry affect the owner only when the owner is a rectangular entry
        /// container.
        /// </summary>
        public override bool ChangesEffectOwnerContainer() => OwnerRectangularEntryContainer() != null;

        public virtual TCoordRect CalculateBoundingRectangle(ISchDocument document)
        {
            // Backslashes are stripped before measuring, so the text is sized without them.
            var stringContents = GetState_DisplayString()
                .Replace(@"\", string.Empty);

            var fontId = DataObject.GetTextFontID();
            // A vertical font is swapped for its unrotated variant so that the string is measured
            // along its reading direction.
            if (SchDataFontManager.Instance.IsFontVertical(fontId))
            {
                var fd = new FontDetails(fontId) { Rotation = TRotationBy90.eRotate0 };
                fontId = fd.Id;
            }

            var location = DataObject.GetLocation();
            var strBounds = IoCProvider.Resolve<Melnotro.Sch.Interfaces.Objects.IStringSizeCalculator>()
                .GetStringBounds(location, stringContents, fontId);
            // The string's horizontal span plus a fixed 500000 margin becomes the text length
            // added to the symbol. The vertical span is used as the text thickness.
            var strHeight = strBounds.Right - strBounds.Left + 500000;
            var strWidth = strBounds.Top - strBounds.Bottom;
            // The thickness is never less than 800001 before halving. For example, a thickness of
            // 600000 gives 800001 / 2 = 400000 by integer division.
            int halfStrWidth = Math.Max(800001, strWidth) / 2;
            // The total length runs from the edge point inward. For example, the base symbol
            // length of 1500000 plus a text length of 2000000 gives a box 3500000 long.
            int symbolWidthWithText = GetState_SymbolWidth() + strHeight;
            var result = new TCoordRect();

            if (IsVertical())
            {
                if (GetState_Side() == TLeftRightSide.eTop)
                {
                    result.Left = location.X - halfStrWidth;
                    result.Right = location.X + halfStrWidth;
                    result.Top = location.Y;
                    result.Bottom = result.Top - symbolWidthWithText;
                }
                else
                {
                    result.Left = location.X - halfStrWidth;
                    result.Right = location.X + halfStrWidth;
                    result.Top = location.Y + symbolWidthWithText;
                    result.Bottom = location.Y;
                }
            }
            else
            {
                if (GetState_Side() == TLeftRightSide.eLeft)
                {
                    result.Left = location.X;
                    result.Right = location.X + symbolWidthWithText;
                    result.Top = location.Y - halfStrWidth;
                    result.Bottom = location.Y + halfStrWidth;
                }
                else
                {
                    result.Right = location.X;
                    result.Left = location.X - symbolWidthWithText;
                    result.Top = location.Y - halfStrWidth;
                    result.Bottom = location.Y + halfStrWidth;
                }
            }

            return result;
        }

        /// <summary>
        /// When the entry is owned by a container, a move only slides it along the edge by changing
        /// its distance from top, and the perpendicular part of the move is dropped.
        /// </summary>
        public override void ShiftPositionByXY(int x, int y)
        {
            var entriesContainer = OwnerRectangularEntryContainer();
            if (entriesContainer != null)
            {
                // Distance grows downward, so a positive y reduces it. For example, distance 5000
                // and y = 1000 give 4000, which moves the entry 1000 up.
                if (IsVertical())
                    DataObject.SetDistanceFromTop(DataObject.GetDistanceFromTop() + x);
                else
                    DataObject.SetDistanceFromTop(DataObject.GetDistanceFromTop() - y);
                SetLocationFromSideAndDistanceFromTop(entriesContainer);
            }
            else
            {
                // Without a container the entry moves freely in both axes.
                DataObject.MoveByXY(x, y);
            }
        }

        public override void IncrementString(string incStringA, string incStringB, bool removeLeadingZero)
        {
            string name = DataObject.GetName();
            RtUtilEx.GeneralStringInc(ref name, incStringA, removeLeadingZero);
            DataObject.SetName(name);
        }

        private IRectangularEntryContainer OwnerRectangularEntryContainer()
        {
            // The original container is used when the entry currently has no container. A null
            // result disables snapping and free moves are used instead.
            IBasicContainer ownerContainer = Container != null ? (IBasicContainer)(object)Container : GetState_OriginalContainer();
            return ownerContainer as IRectangularEntryContainer;
        }

        private string overrideDisplayString;
        private bool harnessTypeInferred;
        private bool isHarnessObject;
    }
}
