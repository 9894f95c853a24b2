using System;
using Basic;
using rt_basic;
using Rt_Schematic;
using RT_Workspace;
using SCHInterfaces;
using Melnotro.Sch.DataModel.Objects;
using Melnotro.Sch.DataModel.Preferences;
using TSize = Rt_Schematic.TSize;

namespace Melnotro.Sch.DataModel.EngineObjects
{
    /// <summary>
    /// A component pin: it starts at its location on the component body and runs PinLength along
    /// its orientation; the far end is the electrical hot spot. All pin state lives in the data
    /// object.
    /// </summary>
    public class SchPin : SchParametrizedGroup, ISchPin
    {
        private SchDataPin DataObject { get; }

        protected SchPin(SchDataPin dataObject) : base(dataObject)
        {
            DataObject = dataObject ?? base.DataObject as SchDataPin;
        }

        public static SchPin Create(SchDataPin dataObject)
        {
            var pin = new SchPin(dataObject);
            pin.Init();
            return pin;
        }

        public override TObjectId GetState_ObjectId() => TObjectId.ePin;

        protected override void Init()
        {
            base.Init();
            SetState_Default(SchDataPreferences.Instance.GetDefaultUnitSystem(), true, CreatedByDataObject);
        }

        public void SetState_Name(string value) => DataObject.SetName(value);
        public string GetState_Name() => DataObject.GetName();
        public void SetState_Designator(string value) => DataObject.SetDesignator(value);
        public string GetState_Designator() => DataObject.GetDesignator();
        public void SetState_Orientation(TRotationBy90 value) => DataObject.SetOrientation(value);
        public TRotationBy90 GetState_Orientation() => DataObject.GetOrientation();
        public void SetState_FormalType(TStdLogicState value) => DataObject.SetFormalType(value);
        public TStdLogicState GetState_FormalType() => DataObject.GetFormalType();
        public void SetState_DefaultValue(string value) => DataObject.SetDefaultValue(value);
        public string GetState_DefaultValue() => DataObject.GetDefaultValue();
        public void SetState_Description(string value) => DataObject.SetDescription(value);
        public string GetState_Description() => DataObject.GetDescription();
        public void SetState_ShowName(bool value) => DataObject.SetShowName(value);
        public bool GetState_ShowName() => DataObject.GetShowName();
        public void SetState_ShowDesignator(bool value) => DataObject.SetShowDesignator(value);
        public bool GetState_ShowDesignator() => DataObject.GetShowDesignator();
        public void SetState_Electrical(TPinElectrical value) => DataObject.SetElectrical(value);
        public TPinElectrical GetState_Electrical() => DataObject.GetElectrical();
        public void SetState_PinLength(int value) => DataObject.SetPinLength(value);
        public int GetState_PinLength() => DataObject.GetPinLength();
        public void SetState_IsHidden(bool value) => DataObject.SetIsHidden(value);
        public bool GetState_IsHidden() => DataObject.GetIsHidden();
        public void SetState_HiddenNetName(string value) => DataObject.SetHiddenNetName(value);
        public string GetState_HiddenNetName() => DataObject.GetHiddenNetName();
        public void SetState_Symbol_Inner(TIeeeSymbol value) => DataObject.SetSymbolInner(value);
        public TIeeeSymbol GetState_Symbol_Inner() => DataObject.GetSymbolInner();
        public void SetState_Symbol_Outer(TIeeeSymbol value) => DataObject.SetSymbolOuter(value);
        public TIeeeSymbol GetState_Symbol_Outer() => DataObject.GetSymbolOuter();
        public void SetState_Symbol_InnerEdge(TIeeeSymbol value) => DataObject.SetSymbolInnerEdge(value);
        public TIeeeSymbol GetState_Symbol_InnerEdge() => DataObject.GetSymbolInnerEdge();
        public void SetState_Symbol_OuterEdge(TIeeeSymbol value) => DataObject.SetSymbolOuterEdge(value);
        public TIeeeSymbol GetState_Symbol_OuterEdge() => DataObject.GetSymbolOuterEdge();
        public void SetState_Symbol_LineWidth(TSize value) => DataObject.SetSymbolLineWidth(value);
        public TSize GetState_Symbol_LineWidth() => DataObject.GetSymbolLineWidth();
        public void SetState_PinPackageLength(int value) => DataObject.SetPinPackageLength(value);
        public int GetState_PinPackageLength() => DataObject.GetPinPackageLength();
        public void SetState_PropagationDelay(double value) => DataObject.SetPropagationDelay(value);
        public double GetState_PropagationDelay() => DataObject.GetPropagationDelay();

        #region Swapping ids

        public void SetState_SwapIdPin(string value) => DataObject.SetSwapIdPin(value);
        public string GetState_SwapIdPin() => DataObject.GetSwapIdPin();
        public void SetState_SwapIdPair(string value) => DataObject.SetSwapIdPair(value);
        public string GetState_SwapIdPair() => DataObject.GetSwapIdPair();
        public void SetState_SwapIdPartAndPartPin(string value) => DataObject.SetSwapIdPartAndPartPin(value);
        public string GetState_SwapIdPartAndPartPin() => DataObject.GetSwapIdPartAndPartPin();

        /// <summary>
        /// The part swap id is the part of "part.partpin" before the first '.', the part-pin swap
        /// id the rest.
        /// </summary>
        public string GetState_SwapIdPart() => SplitPartAndPartPin(0);
        public string GetState_SwapIdPartPin() => SplitPartAndPartPin(1);
        public void SetState_SwapIdPart(string value) => DataObject.SetSwapIdPartAndPartPin(JoinPartAndPartPin(value, GetState_SwapIdPartPin()));
        public void SetState_SwapIdPartPin(string value) => DataObject.SetSwapIdPartAndPartPin(JoinPartAndPartPin(GetState_SwapIdPart(), value));

        private string SplitPartAndPartPin(int index)
        {
            var parts = (DataObject.GetSwapIdPartAndPartPin() ?? string.Empty).Split(new[] { '.' }, 2);
            return index < parts.Length ? parts[index] : string.Empty;
        }

        private static string JoinPartAndPartPin(string part, string partPin)
        {
            return string.IsNullOrEmpty(partPin) ? part ?? string.Empty : $"{part}.{partPin}";
        }

        public bool Allow_SwapWithPin(ISchPin pin)
        {
            return pin != null && !ReferenceEquals(pin, this)
                   && !string.IsNullOrEmpty(GetState_SwapIdPin())
                   && string.Equals(GetState_SwapIdPin(), pin.GetState_SwapIdPin(), StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Exchanges the electrical identity (name, designator, electrical type) of two swappable
        /// pins, keeping both in place.
        /// </summary>
        public void SwapWithPin(ISchPin pin)
        {
            if (!Allow_SwapWithPin(pin))
            {
                return;
            }
            var name = GetState_Name();
            var designator = GetState_Designator();
            var electrical = GetState_Electrical();
            SetState_Name(pin.GetState_Name());
            SetState_Designator(pin.GetState_Designator());
            SetState_Electrical(pin.GetState_Electrical());
            pin.SetState_Name(name);
            pin.SetState_Designator(designator);
            pin.SetState_Electrical(electrical);
        }

        #endregion

        #region Name and designator display

        public TPinItemMode GetState_Name_PositionMode() => DataObject.GetNamePositionMode();
        public void SetState_Name_PositionMode(TPinItemMode value) => DataObject.SetNamePositionMode(value);
        public TPinTextRotationAnchor GetState_Name_CustomPosition_RotationAnchor() => DataObject.GetNameCustomRotationAnchor();
        public void SetState_Name_CustomPosition_RotationAnchor(TPinTextRotationAnchor value) => DataObject.SetNameCustomRotationAnchor(value);
        public TRotationBy90 GetState_Name_CustomPosition_RotationRelative() => DataObject.GetNameCustomRotationRelative();
        public void SetState_Name_CustomPosition_RotationRelative(TRotationBy90 value) => DataObject.SetNameCustomRotationRelative(value);
        public int GetState_Name_CustomPosition_Margin() => DataObject.GetNameCustomPositionMargin();
        public void SetState_Name_CustomPosition_Margin(int value) => DataObject.SetNameCustomPositionMargin(value);
        public TPinItemMode GetState_Name_FontMode() => DataObject.GetNameFontMode();
        public void SetState_Name_FontMode(TPinItemMode value) => DataObject.SetNameFontMode(value);
        public int GetState_Name_CustomFontID() => DataObject.GetNameCustomFontID();
        public void SetState_Name_CustomFontID(int value) => DataObject.SetNameCustomFontID(value);
        public uint GetState_Name_CustomColor() => DataObject.GetNameCustomColor();
        public void SetState_Name_CustomColor(uint value) => DataObject.SetNameCustomColor(value);
        public TPinItemMode GetState_Designator_PositionMode() => DataObject.GetDesignatorPositionMode();
        public void SetState_Designator_PositionMode(TPinItemMode value) => DataObject.SetDesignatorPositionMode(value);
        public TPinTextRotationAnchor GetState_Designator_CustomPosition_RotationAnchor() => DataObject.GetDesignatorCustomRotationAnchor();
        public void SetState_Designator_CustomPosition_RotationAnchor(TPinTextRotationAnchor value) => DataObject.SetDesignatorCustomRotationAnchor(value);
        public TRotationBy90 GetState_Designator_CustomPosition_RotationRelative() => DataObject.GetDesignatorCustomRotationRelative();
        public void SetState_Designator_CustomPosition_RotationRelative(TRotationBy90 value) => DataObject.SetDesignatorCustomRotationRelative(value);
        public int GetState_Designator_CustomPosition_Margin() => DataObject.GetDesignatorCustomPositionMargin();
        public void SetState_Designator_CustomPosition_Margin(int value) => DataObject.SetDesignatorCustomPositionMargin(value);
        public TPinItemMode GetState_Designator_FontMode() => DataObject.GetDesignatorFontMode();
        public void SetState_Designator_FontMode(TPinItemMode value) => DataObject.SetDesignatorFontMode(value);
        public int GetState_Designator_CustomFontID() => DataObject.GetDesignatorCustomFontID();
        public void SetState_Designator_CustomFontID(int value) => DataObject.SetDesignatorCustomFontID(value);
        public uint GetState_Designator_CustomColor() => DataObject.GetDesignatorCustomColor();
        public void SetState_Designator_CustomColor(uint value) => DataObject.SetDesignatorCustomColor(value);

        /// <summary>
        /// The font of the pad designator shown as superscript: the custom designator font when
        /// the designator uses a custom font, otherwise the document's system font.
        /// </summary>
        public int GetState_PinDesignatorSuperscriptFontID()
        {
            if (GetState_Designator_FontMode() == TPinItemMode.eCustom)
            {
                return GetState_Designator_CustomFontID();
            }
            return GetOwnerDocumentExt()?.GetState_SystemFont() ?? 1;
        }

        #endregion

        #region Owner and identity

        public ISchComponent OwnerComponent()
        {
            IBasicContainer container = GetState_Container();
            while (container != null && !(container is ISchComponent))
            {
                container = container.GetState_Container();
            }
            return container as ISchComponent;
        }

        /// <summary>
        /// "ComponentDesignator-PinDesignator", or the pin designator alone outside a component.
        /// </summary>
        public string FullDesignator()
        {
            var component = OwnerComponent();
            var componentDesignator = component?.GetState_Designator()?.GetState_Text();
            return string.IsNullOrEmpty(componentDesignator) ? GetState_Designator() : $"{componentDesignator}-{GetState_Designator()}";
        }

        /// <summary>
        /// The pad designator is the pin designator; an empty string for a pin without one.
        /// </summary>
        public string GetState_PadDesignator() => GetState_Designator() ?? string.Empty;

        /// <summary>
        /// A bus pin carries a range in its name, like "D[0..7]".
        /// </summary>
        public bool IsBusPin()
        {
            var name = GetState_Name() ?? string.Empty;
            int open = name.IndexOf('[');
            return open >= 0 && name.IndexOf("..", open, StringComparison.Ordinal) > open && name.IndexOf(']', open) > open;
        }

        public override bool IsBusObject() => IsBusPin();

        #endregion

        #region Geometry

        /// <summary>
        /// The electrical end of the pin: PinLength away from the location along the orientation.
        /// </summary>
        public TLocation GetState_HotSpotLocation()
        {
            var location = GetState_Location();
            int length = GetState_PinLength();
            switch (GetState_Orientation())
            {
                case TRotationBy90.eRotate90: return new TLocation { X = location.X, Y = location.Y + length };
                case TRotationBy90.eRotate180: return new TLocation { X = location.X - length, Y = location.Y };
                case TRotationBy90.eRotate270: return new TLocation { X = location.X, Y = location.Y - length };
                default: return new TLocation { X = location.X + length, Y = location.Y };
            }
        }

        public int GetState_Width() => GetState_PinLength();
        public void SetState_Width(int value) => SetState_PinLength(value);

        public override TCoordRect GetState_OwnBoundingRectangle()
        {
            var location = GetState_Location();
            var end = GetState_HotSpotLocation();
            return new TCoordRect
            {
                Left = Math.Min(location.X, end.X),
                Right = Math.Max(location.X, end.X),
                Bottom = Math.Min(location.Y, end.Y),
                Top = Math.Max(location.Y, end.Y)
            };
        }

        public override void RotateBy90(TLocation centerLocation, TRotationBy90 rotateBy)
        {
            base.RotateBy90(centerLocation, rotateBy);
            SetState_Orientation((TRotationBy90)(((int)GetState_Orientation() + (int)rotateBy) % 4));
        }

        public override void Mirror(TLocation axisLocation)
        {
            base.Mirror(axisLocation);
            var orientation = GetState_Orientation();
            if (orientation == TRotationBy90.eRotate0)
                SetState_Orientation(TRotationBy90.eRotate180);
            else if (orientation == TRotationBy90.eRotate180)
                SetState_Orientation(TRotationBy90.eRotate0);
        }

        public override bool CanDragWires() => true;

        #endregion
    }
}
