using System;
using Basic;
using rt_basic;
using Rt_Schematic;
using SCHInterfaces;
using Melnotro.Sch.Base.Utils;
using Melnotro.Sch.DataModel.Objects;
using Melnotro.Sch.DataModel.Preferences;
using Melnotro.Sch.Interfaces.Objects;
using TSize = Rt_Schematic.TSize;

namespace Melnotro.Sch.DataModel.EngineObjects
{
    /// <summary>
    /// A sheet port: a box of Width x Height starting at its location, horizontal unless its
    /// style points up or down. Name, style and size live in the data object; the harness and
    /// display-override state lives on the wrapper.
    /// </summary>
    public class SchPort : SchParametrizedGroup, ISchPort
    {
        private string overrideDisplayString = string.Empty;
        private bool harnessTypeInferred;
        private bool isHarnessObject;
        private uint harnessColor;
        private TPortConnectedEnd connectedEnd;

        private SchDataPort DataObject { get; }

        protected SchPort(SchDataPort dataObject) : base(dataObject)
        {
            DataObject = dataObject ?? base.DataObject as SchDataPort;
        }

        public static SchPort Create(SchDataPort dataObject)
        {
            var port = new SchPort(dataObject);
            port.Init();
            return port;
        }

        public override TObjectId GetState_ObjectId() => TObjectId.ePort;

        protected override void Init()
        {
            base.Init();
            SetState_Default(SchDataPreferences.Instance.GetDefaultUnitSystem(), true, CreatedByDataObject);
        }

        public override void SetState_Default(TUnitSystem unit, bool isNewObject, bool byDataObject)
        {
            base.SetState_Default(unit, isNewObject, byDataObject);
            overrideDisplayString = string.Empty;
            harnessTypeInferred = false;
            isHarnessObject = false;
            connectedEnd = default(TPortConnectedEnd);
        }

        public void SetState_Name(string value) => DataObject.SetName(value);
        public string GetState_Name() => DataObject.GetName();
        public void SetState_HarnessType(string value) => DataObject.SetHarnessType(value);
        public string GetState_HarnessType() => DataObject.GetHarnessType();
        public void SetState_Style(TPortArrowStyle value) => DataObject.SetStyle(value);
        public TPortArrowStyle GetState_Style() => DataObject.GetStyle();
        public void SetState_IOType(TPortIO value) => DataObject.SetIOType(value);
        public TPortIO GetState_IOType() => DataObject.GetIOType();
        public void SetState_Alignment(THorizontalAlign value) => DataObject.SetAlignment(value);
        public THorizontalAlign GetState_Alignment() => DataObject.GetAlignment();
        public void SetState_TextColor(uint value) => DataObject.SetTextColor(value);
        public uint GetState_TextColor() => DataObject.GetTextColor();
        public void SetState_Width(int value) => DataObject.SetWidth(value);
        public int GetState_Width() => DataObject.GetWidth();
        public void SetState_Height(int value) => DataObject.SetHeight(value);
        public int GetState_Height() => DataObject.GetHeight();
        public void SetState_FontId(int fontId) => DataObject.SetFontID(fontId);
        public int GetState_FontId() => DataObject.GetFontID();
        public void SetState_BorderWidth(TSize value) => DataObject.SetBorderWidth(value);
        public TSize GetState_BorderWidth() => DataObject.GetBorderWidth();
        public void SetState_AutoSize(bool value) => DataObject.SetAutoSize(value);
        public bool GetState_AutoSize() => DataObject.GetAutoSize();
        public void SetState_ConnectedEnd(TPortConnectedEnd value) => connectedEnd = value;
        public TPortConnectedEnd GetState_ConnectedEnd() => connectedEnd;
        public void SetState_OverrideDisplayString(string value) => overrideDisplayString = value ?? string.Empty;
        public string GetState_OverrideDisplayString() => overrideDisplayString;
        public void SetState_HarnessTypeInferred(bool value) => harnessTypeInferred = value;
        public bool GetState_HarnessTypeInferred() => harnessTypeInferred;
        public void SetState_IsHarnessObject(bool value) => isHarnessObject = value;
        public bool GetState_IsHarnessObject() => isHarnessObject;
        public void SetState_HarnessColor(uint value) => harnessColor = value;
        public uint GetState_HarnessColor() => harnessColor;

        public string GetState_DisplayString() => string.IsNullOrEmpty(overrideDisplayString) ? GetState_Name() : overrideDisplayString;

        /// <summary>
        /// The net name a port stands for is its name.
        /// </summary>
        public string GetState_NetNamesForPort() => GetState_Name();

        public bool IsVertical()
        {
            var style = GetState_Style();
            return style == TPortArrowStyle.ePortNoneVertical || style == TPortArrowStyle.ePortTop
                   || style == TPortArrowStyle.ePortBottom || style == TPortArrowStyle.ePortTopBottom;
        }

        /// <summary>
        /// With auto size on, the width becomes the measured display string plus one height of
        /// margin, rounded up to the document's snap grid.
        /// </summary>
        public void AdjustWidth()
        {
            if (!GetState_AutoSize())
            {
                return;
            }
            var bounds = IoCProvider.Resolve<IStringSizeCalculator>().GetStringBounds(GetState_Location(), GetState_DisplayString(), GetState_FontId());
            SetState_Width(Math.Abs(bounds.Right - bounds.Left) + GetState_Height());
            RegridWidth();
        }

        public void RegridWidth()
        {
            int grid = GetOwnerDocumentExt()?.GetState_SnapGridSize() ?? 0;
            if (grid > 0)
            {
                SetState_Width(Melnotro.Sch.DataModel.Utils.RtSchematicExt.AlignToGridIncrease(GetState_Width(), grid));
            }
        }

        /// <summary>
        /// Steps unspecified, output, input, bidirectional; without the whole cycle an input or
        /// output port only toggles between the two.
        /// </summary>
        public void ToggleIOType(bool wholeCycle)
        {
            var current = GetState_IOType();
            if (!wholeCycle && current == TPortIO.ePortInput)
                SetState_IOType(TPortIO.ePortOutput);
            else if (!wholeCycle && current == TPortIO.ePortOutput)
                SetState_IOType(TPortIO.ePortInput);
            else
                SetState_IOType((TPortIO)(((int)current + 1) % ((int)TPortIO.ePortBidirectional + 1)));
        }

        public override TCoordRect GetState_OwnBoundingRectangle()
        {
            var location = GetState_Location();
            int width = GetState_Width();
            int half = GetState_Height() / 2;
            return IsVertical()
                ? new TCoordRect { Left = location.X - half, Right = location.X + half, Bottom = location.Y, Top = location.Y + width }
                : new TCoordRect { Left = location.X, Right = location.X + width, Bottom = location.Y - half, Top = location.Y + half };
        }

        public override bool CanDragWires() => true;
    }
}
