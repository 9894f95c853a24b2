/*
 * Defines a schematic power port as a label whose symbol shape comes from a style and whose net
 * name can be shown or hidden, with all persisted state held in a SchDataPower data object that
 * every getter and setter reads or writes. Construction goes through Create, which runs Init after
 * the constructor. The bounding rectangle combines a symbol box, sized per style and turned by the
 * four quarter-turn orientations, with the name text box placed beside it. Display text and font
 * both fall back to defaults: bus names ending in GNDBUS or VCCBUS collapse to GND or VCC, and a
 * font id of 0 picks a system font by orientation.
 */
namespace Melnotro.Sch.DataModel.EngineObjects
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using Melnotro.Dxp.Classes;
    using Melnotro.Edp.Interfaces;
    using Melnotro.Sch.Interfaces;
    using Melnotro.Sch.Interfaces.Objects;
    using Melnotro.Sch.Base.Utils;
    using Melnotro.Sch.DataModel.EngineObjects.Iterator;
    using Melnotro.Sch.DataModel.EngineObjects.Utils;
    using Melnotro.Sch.DataModel.FontManager;
    using Melnotro.Sch.DataModel.I18N;
    using Melnotro.Sch.DataModel.Objects;
    using Melnotro.Sch.DataModel.Utils;
    using Autofac;
    using Basic;
    using RT_SchDataModel;
    using Rt_Schematic;
    using Rt_Schematic.Publics;
    using rt_basic;

    public class SchPowerObject : SchLabel, ISch_PowerObject
    {
        /// <summary>
        /// Typed view of the base data object; null if the base holds something other than a
        /// SchDataPower.
        /// </summary>
        public SchDataPower DataObject
        {
            get { return GetDataObject() as SchDataPower; }
        }

        protected SchPowerObject([NotNull] SchDataPower dataObject)
            : base(dataObject)
        {
        }

        /// <summary>
        /// Callers should use this factory instead of the protected constructor so Init runs before
        /// the object is used.
        /// </summary>
        public static SchPowerObject Create([NotNull] SchDataPower dataObject)
        {
                var obj = new SchPowerObject(dataObject);
                obj.Init();

                return obj;
        }

        #region ISchObject Members

        public override TObjectId GetState_ObjectId()
        {
            return TObjectId.ePowerObject;
        }

        /// <summary>
        /// A fresh object that is not being filled from a data object gets "VCC" as its text; when
        /// byDataObject is true the text already stored is kept.
        /// </summary>
        public override void SetState_Default(TUnitSystem unit, bool isNewObject, bool byDataObject)
        {
            base.SetState_Default(unit, isNewObject, byDataObject);

            if (!byDataObject)
            {
                SetState_Text("VCC");
            }
        }

        /// <summary>
        /// Each handled key ORs its outcome into the result, so true means at least one setting was
        /// applied. Whenever the check for a "Repeat" key succeeds, the result is forced to false,
        /// whatever Style or ShowNetName did.
        /// </summary>
        protected override bool SetFromParameters([NotNull] Dictionary<string, string> parameters)
        {
            var result = base.SetFromParameters(parameters);

            // Style arrives as an integer and is cast straight to the enum without a range check.
            result |= ParameterUtils.Process<int>(parameters, "Style", v => DataObject.SetStyle((TPowerObjectStyle)v));
            result |= ParameterUtils.Process(parameters, "ShowNetName", SetState_ShowNetName, GetState_ShowNetName);

            if (ParameterUtils.Process(parameters, "Repeat"))
            {
                result = false;
            }

            return result;
        }

        protected override bool CanHyperlink()
        {
            return false;
        }

        #endregion  // ISchObject Members

        #region ISchPowerObject Members

        public void SetState_IsCrossSheetConnector(bool b)
        {
            DataObject.SetIsCrossSheetConnector(b);
        }

        public void SetState_Style(TPowerObjectStyle style)
        {
            DataObject.SetStyle(style);
        }

        public bool GetState_IsCrossSheetConnector()
        {
            return DataObject.GetIsCrossSheetConnector();
        }

        public TPowerObjectStyle GetState_Style()
        {
            return DataObject.GetStyle();
        }

        public void SetState_ShowNetName(bool value)
        {
            DataObject.SetShowNetName(value);
        }

        public bool GetState_ShowNetName()
        {
            return DataObject.GetShowNetName();
        }

        /// <summary>
        /// The orientation is read after base.Mirror has run, then rotations 0 and 180 are swapped
        /// so a horizontal port points the other way; 90 and 270 are left alone because a vertical
        /// port keeps its direction under this mirror. Any other value throws.
        /// </summary>
        public override void Mirror(TLocation axisLocation)
        {
            base.Mirror(axisLocation);

            switch (GetState_Orientation())
            {
                case TRotationBy90.eRotate0:
                    SetState_Orientation(TRotationBy90.eRotate180);
                    break;

                case TRotationBy90.eRotate180:
                    SetState_Orientation(TRotationBy90.eRotate0);
                    break;

                default:
                    throw new ArgumentOutOfRangeException(string.Format("Unhandled value for power port orientation: {0}", GetState_Orientation()));

                case TRotationBy90.eRotate90:
                case TRotationBy90.eRotate270:
                    break;
            }
        }

        /// <summary>
        /// Only a bus-style string containing GNDBUS or VCCBUS, case-insensitive, is replaced. The
        /// GND check runs first and replaces the whole string, so a string containing both names
        /// ends up as "GND".
        /// </summary>
        public override string GetState_DisplayString()
        {
            var displayString = base.GetState_DisplayString();

            if (displayString.Contains("GNDBUS", StringComparison.OrdinalIgnoreCase) && RtUtilEx.IsBusString(displayString))
            {
                displayString = "GND";
            }

            if (displayString.Contains("VCCBUS", StringComparison.OrdinalIgnoreCase) && RtUtilEx.IsBusString(displayString))
            {
                displayString = "VCC";
            }

            return displayString;
        }

        /// <summary>
        /// A font id of 0 is treated as unset. Orientations 0 and 180 then take the default
        /// vertical system font, and 90 and 270 take the default horizontal one.
        /// </summary>
        public override int GetState_DisplayFontId()
        {
            var fontId = base.GetState_DisplayFontId();

            if (fontId == 0)
            {
                fontId = GetState_Orientation().OneOf(TRotationBy90.eRotate0, TRotationBy90.eRotate180)
                    ? SchDataFontManager.Instance.GetDefaultVerticalSysFontId()
                    : SchDataFontManager.Instance.GetDefaultHorizontalSysFontId();
            }

            return fontId;
        }

        public override bool CanDragWires()
        {
            return true;
        }

        #region Graphic Primitives

        /// <summary>
        /// Example with ePowerBar at rotation 0 and location (0,0): dimX 1000000 and dimY 300000
        /// give a symbol box from (0,-300000) to (1000000,300000). A shown name 500000 wide and
        /// 200000 tall is placed from x 1200000 to 1900000 and y -100000 to 100000, so the
        /// enclosing result runs from (0,-300000) to (1900000,300000).
        /// </summary>
        public override TCoordRect GetState_OwnBoundingRectangle()
        {
            var loc = GetState_Location();

            // The text rectangle is measured at the location only to get its width and height;
            // when the name is shown, its position is recomputed below.
            TCoordRect nameRect = IoCProvider.Resolve<IStringSizeCalculator>().GetStringBounds(loc, GetState_DisplayString(), GetState_DisplayFontId());

            var orientation = GetState_Orientation();
            var powerGraphicDimX = GetPowerGrafDimX();
            var powerGraphicDimY = GetPowerGrafDimY();
            TCoordRect powerRect;

            // Top is larger than Bottom here, so heights are Top minus Bottom.
            if (DataObject.GetShowNetName())
            {
                var rectWidth = nameRect.Right - nameRect.Left;
                var rectHeight = nameRect.Top - nameRect.Bottom;
                var spaceBetweenGraphicAndText = 200000;

                switch (orientation)
                {
                    // At rotations 0 and 180 the text sits beside the symbol, centred on the
                    // location's Y, with a 200000 gap on the symbol side and a further 200000
                    // added on its far side. At 90 and 270 it sits above or below, centred on X,
                    // with no gap.
                    case TRotationBy90.eRotate0:
                        nameRect.Left = loc.X + powerGraphicDimX + spaceBetweenGraphicAndText;
                        nameRect.Right = nameRect.Left + rectWidth + spaceBetweenGraphicAndText;
                        nameRect.Top = loc.Y + rectHeight / 2;
                        nameRect.Bottom = loc.Y - rectHeight / 2;
                        break;

                    case TRotationBy90.eRotate90:
                        nameRect.Left = loc.X - rectWidth / 2;
                        nameRect.Right = loc.X + rectWidth / 2;
                        nameRect.Top = loc.Y + powerGraphicDimX + rectHeight;
                        nameRect.Bottom = loc.Y + powerGraphicDimX;
                        break;

                    case TRotationBy90.eRotate180:
                        nameRect.Right = loc.X - powerGraphicDimX - spaceBetweenGraphicAndText;
                        nameRect.Left = nameRect.Right - rectWidth - spaceBetweenGraphicAndText;
                        nameRect.Top = loc.Y + rectHeight / 2;
                        nameRect.Bottom = loc.Y - rectHeight / 2;
                        break;

                    case TRotationBy90.eRotate270:
                        nameRect.Left = loc.X - rectWidth / 2;
                        nameRect.Right = loc.X + rectWidth / 2;
                        nameRect.Top = loc.Y - powerGraphicDimX;
                        nameRect.Bottom = loc.Y - powerGraphicDimX - rectHeight;
                        break;

                    default:
                        throw new ArgumentOutOfRangeException(string.Format("Unhandled value for power object orientation: {0}", orientation));
                }
            }
            else
            {
                // With the net name hidden, the name rectangle is replaced by a fresh TCoordRect
                // so the symbol box alone is returned.
                nameRect = new TCoordRect();
            }

            // Build the rect for the power symbol.
            switch (orientation)
            {
                case TRotationBy90.eRotate0:
                    powerRect = new TCoordRect
                        {
                            Left = loc.X,
                            Bottom = loc.Y - powerGraphicDimY,
                            Right = loc.X + powerGraphicDimX,
                            Top = loc.Y + powerGraphicDimY,
                        };
                    break;

                case TRotationBy90.eRotate90:
                    powerRect = new TCoordRect
                        {
                            Left = loc.X - powerGraphicDimY,
                            Bottom = loc.Y,
                            Right = loc.X + powerGraphicDimY,
                            Top = loc.Y + powerGraphicDimX,
                        };
                    break;

                case TRotationBy90.eRotate180:
                    powerRect = new TCoordRect
                        {
                            Left = loc.X - powerGraphicDimX,
                            Bottom = loc.Y - powerGraphicDimY,
                            Right = loc.X,
                            Top = loc.Y + powerGraphicDimY,
                        };
                    break;

                case TRotationBy90.eRotate270:
                    powerRect = new TCoordRect
                        {
                            Left = loc.X - powerGraphicDimY,
                            Bottom = loc.Y - powerGraphicDimX,
                            Right = loc.X + powerGraphicDimY,
                            Top = loc.Y,
                        };
                    break;

                default:
                    throw new ArgumentOutOfRangeException(string.Format("Unhandled value for power object orientation: {0}", orientation));
            }

            // For non zero-length strings...
            //  Combine the rects if needed.
            if (!RectIsALine(nameRect))
            {
                powerRect = GeometryUtils.EnclosingRectangle(nameRect, powerRect);
            }

            return powerRect;
        }

        /// <summary>
        /// True when the rectangle has zero width or zero height; such a name rectangle is not
        /// merged into the symbol bounds.
        /// </summary>
        private bool RectIsALine(TCoordRect rect)
        {
            return rect.Left == rect.Right || rect.Top == rect.Bottom;
        }

        /// <summary>
        /// Symbol length for each style, in the same coordinate units as the location; styles not
        /// listed get 10.
        /// </summary>
        private int GetPowerGrafDimX()
        {
            switch (DataObject.GetStyle())
            {
                case TPowerObjectStyle.ePowerArrow:
                case TPowerObjectStyle.ePowerBar:
                case TPowerObjectStyle.ePowerCircle:
                case TPowerObjectStyle.ePowerSignalGround:
                case TPowerObjectStyle.ePowerEarthWithSlash:

                    return 1000000;

                case TPowerObjectStyle.ePowerInputExcl:
                case TPowerObjectStyle.ePowerOutputExcl:
                case TPowerObjectStyle.ePowerThreeState:
                case TPowerObjectStyle.ePowerAccent:

                    return 2000000;

                case TPowerObjectStyle.ePowerPortRight:

                    return 2600000;

                case TPowerObjectStyle.ePowerPortLeft:

                    return 3000000;

                default:

                    return 10;
            }
        }

        /// <summary>
        /// Symbol half-width for each style; styles not listed get 10.
        /// </summary>
        private int GetPowerGrafDimY()
        {
            switch (DataObject.GetStyle())
            {
                case TPowerObjectStyle.ePowerArrow:
                case TPowerObjectStyle.ePowerBar:
                case TPowerObjectStyle.ePowerEarthWithSlash:

                    return 300000;

                case TPowerObjectStyle.ePowerCircle:

                    return 500000;

                case TPowerObjectStyle.ePowerSignalGround:

                    return 400000;

                case TPowerObjectStyle.ePowerInputExcl:
                case TPowerObjectStyle.ePowerOutputExcl:

                    return 1000000;

                case TPowerObjectStyle.ePowerThreeState:

                    return 1500000;

                case TPowerObjectStyle.ePowerPortRight:
                case TPowerObjectStyle.ePowerPortLeft:
                case TPowerObjectStyle.ePowerAccent:

                    return 1600000;

                default:

                    return 10;
            }
        }

        #endregion // Graphic Primitives

        /// <summary>
        /// The empty body leaves the power object's text unchanged when an increment is requested.
        /// </summary>
        public override void IncrementString(string incStringA, string incStringB, bool removeLeadingZero)
        {
        }
        #endregion  // ISchPowerObject Members
    }
}
