/*
 * Measures objects for painting, where a pin, port or comment thread needs more room than its own
 * rectangle. The relevant objects come from BrAllVisibleChildren, and only the per-object
 * rectangle is replaced. GetObjectOwnBoundingRectangle sends pins, ports and comment threads to
 * dedicated helpers and every other type to the base. The pin helper temporarily rotates the pin
 * to eRotate0 and attaches a scratch label to measure its name and designator, then restores both.
 */
namespace Melnotro.Sch.DataModel.EngineObjects.Utils.BoundingRectangle
{
    using Melnotro.Dxp.Interfaces;
    using Melnotro.Sch.DataModel.EngineObjects.BaseObjects;
    using Melnotro.Sch.DataModel.EngineObjects.Utils.SymbolData;
    using Melnotro.Sch.DataModel.FontManager;
    using Melnotro.Sch.DataModel.Preferences;
    using Melnotro.Sch.Interfaces.Objects;
    using Basic;
    using RT_SafeInterfaceList;
    using rt_basic;
    using Rt_Schematic;
    using SCHInterfaces;
    using System;
    using System.Linq;
    using Melnotro.Sch.Base.Utils;

    public class BrPainting : BrAllVisibleChildren
    {
        /// <summary>
        /// Resolved once in the static constructor and shared by all instances; used only when a
        /// pin has no owner document, where label rectangles come from text bounds instead.
        /// </summary>
        private static readonly IStringSizeCalculator StringSizeCalc;
        
        static BrPainting()
        {
            StringSizeCalc = IoCProvider.Resolve<IStringSizeCalculator>();
        }
        
        public BrPainting(IGraphicalObject graphicalObj) : base(graphicalObj)
        {
        }

        /// <summary>
        /// This function returns the coordinate position of the rectangle for the pin with the pin symbol.
        /// </summary>
        /// <param name="pinObj"></param>
        public TCoordRect GetBoundingRectanglePinWithSymbol(ISchPin pinObj)
        {
            TCoordRect rect = pinObj.GetState_OwnBoundingRectangle();
            TIeeeSymbol innerEdge = pinObj.GetState_Symbol_InnerEdge();
            TIeeeSymbol inner = pinObj.GetState_Symbol_Inner();
            TRotationBy90 orientation = pinObj.GetState_Orientation();
            TLocation location = pinObj.GetState_Location();
            TCoordRect iesymbolRect = default;
            TCoordRect isymbolRect = default;
            // Orientation, mirror and location of the inner-edge symbol are derived even when no
            // symbol is set; only the rectangle below depends on the symbol being present.
            PinSymbolUtils.SetState_SymbolOrientation(innerEdge, orientation, out var iesymbolOrientation);
            PinSymbolUtils.SetState_SymbolMirror(orientation, out var iesymbolMirror);
            PinSymbolUtils.SetState_SymbolLocation(TIeeeSymbolPosition.eSymbolPos_InnerEdge, iesymbolMirror, innerEdge, orientation, location, out var iesymbolLocation);
            if (innerEdge != TIeeeSymbol.eIeee_None)
            {
                iesymbolRect = new PinSymbolData().GetSymbolBoundingRectangle(iesymbolLocation, iesymbolOrientation, iesymbolMirror, innerEdge, 10);
            }

            PinSymbolUtils.SetState_SymbolOrientation(inner, orientation, out var isymbolOrientation);
            PinSymbolUtils.SetState_SymbolMirror(orientation, out var isymbolMirror);
            PinSymbolUtils.SetState_SymbolLocation(TIeeeSymbolPosition.eSymbolPos_Inner, isymbolMirror, inner, orientation, location, out var isymbolLocation);
            // Checked against innerEdge: when an inner-edge symbol exists, the inner symbol
            // location shifts by 600000. X decreases for eRotate0, Y for eRotate90, X increases
            // for eRotate180 and Y for eRotate270, so with eRotate0 an X of 1000000 becomes
            // 400000. Any other orientation throws ArgumentOutOfRangeException.
            if (innerEdge != TIeeeSymbol.eIeee_None)
            {
                switch (orientation)
                {
                    case TRotationBy90.eRotate0:
                        isymbolLocation.X -= 600000;
                        break;
                    case TRotationBy90.eRotate90:
                        isymbolLocation.Y -= 600000;
                        break;
                    case TRotationBy90.eRotate180:
                        isymbolLocation.X += 600000;
                        break;
                    case TRotationBy90.eRotate270:
                        isymbolLocation.Y += 600000;
                        break;
                    default:
                        throw new ArgumentOutOfRangeException(string.Format("Unhandled value for {0} pin orientation: {1}",nameof(BrPainting), orientation));
                }
            }
            if (inner != TIeeeSymbol.eIeee_None)
            {
                isymbolRect = new PinSymbolData().GetSymbolBoundingRectangle(isymbolLocation, isymbolOrientation, isymbolMirror, inner, 10);
            }

            if ((innerEdge == TIeeeSymbol.eIeee_None) && (inner == TIeeeSymbol.eIeee_None))
            {
                return rect;
            }

            // With one symbol its rectangle is used, and with both the enclosing rectangle of the
            // two; either way the result is then enclosed with the pin's own rectangle.
            var symbolRect = default(TCoordRect);
            if ((innerEdge == TIeeeSymbol.eIeee_None) && (inner != TIeeeSymbol.eIeee_None))
            {
                symbolRect = isymbolRect;
            }
            if ((innerEdge != TIeeeSymbol.eIeee_None) && (inner == TIeeeSymbol.eIeee_None))
            {
                symbolRect = iesymbolRect;
            }
            if ((innerEdge != TIeeeSymbol.eIeee_None) && (inner != TIeeeSymbol.eIeee_None))
            {
                symbolRect = iesymbolRect.EnclosingRectangle(isymbolRect);
            }

            return symbolRect.EnclosingRectangle(rect);
        }

        protected override TCoordRect GetObjectOwnBoundingRectangle(IGraphicalObject graphicalObj)
        {
            // Cases are tried in order, so an object matching several interfaces gets the pin
            // helper before the port helper, and the port helper before the comment-thread one.
            switch (graphicalObj)
            {
                case ISchPin pinObj:
                    return this.GetPinOwnBoundingRectangle(pinObj);
                case ISchPort portObj:
                    return this.GetPortOwnBoundingRectangle(portObj);
                case ICommentThread commentObj:
                    return this.GetCommentThreadOwnBoundingRectangle(commentObj);
                default:
                    return base.GetObjectOwnBoundingRectangle(graphicalObj);
            }
        }

        private TCoordRect GetPinOwnBoundingRectangle(ISchPin pinObj)
        {
            TCoordRect rect = this.GetBoundingRectanglePinWithSymbol(pinObj);
            TRotationBy90 orientation = pinObj.GetState_Orientation();
            int fontId;
            ISchDocument sch = pinObj.GetOwnerDocumentExt();
            // The font follows the pin direction: the view's horizontal system font for eRotate0
            // and eRotate180, the vertical one otherwise. Without an owner document or graphical
            // view, the font manager's defaults are used.
            if (sch?.GetGraphicalView() is { } view)
            {
                if ((orientation == TRotationBy90.eRotate0) || (orientation == TRotationBy90.eRotate180))
                {
                    fontId = view.GetState_HorizontalSysFontId();
                }
                else
                {
                    fontId = view.GetState_VerticalSysFontId();
                }
            }
            else
            {
                if ((orientation == TRotationBy90.eRotate0) || (orientation == TRotationBy90.eRotate180))
                {
                    fontId = SchDataFontManager.Instance.GetDefaultHorizontalSysFontId();
                }
                else
                {
                    fontId = SchDataFontManager.Instance.GetDefaultVerticalSysFontId();
                }
            }
            // The pin is measured again at eRotate0 so rectBox0.Left gives an unrotated start for
            // the name label; the saved orientation is restored at the end, so any early return
            // added below needs the same restore.
            pinObj.SetState_Orientation(TRotationBy90.eRotate0);
            TCoordRect rectBox0 = this.GetBoundingRectanglePinWithSymbol(pinObj);
            ISchComponent comp = pinObj.OwnerComponent();
            // One scratch label is created, attached to the pin and reused for both name and
            // designator; it is detached before returning.
            var label = (SchLabel)ObjectsFactory.Instance.CreateObjectById(TObjectId.eSchLabel, 0);
            label.SetState_Orientation(TRotationBy90.eRotate0);
            pinObj.AddContainedObject(label);
            // The name is measured when shown, or when the owning component shows hidden pins; a
            // null comp only disables that second condition.
            if (pinObj.GetState_ShowName() || ((comp != null) && comp.GetShowHiddenPins()))
            {
                var location = new TLocation { X = rectBox0.Left, Y = pinObj.GetState_Location().Y };

                label.SetState_Text(pinObj.GetState_Name());
                label.SetState_Location(location);
                label.SetState_FontId(fontId);
                label.SetState_xSizeySize();
                // Places the name left of the unrotated pin and centred on its line, then rotates
                // it about the pin location; e.g. a margin of 50000 and a label of 300000 by
                // 100000 move it by -350000 in X and -50000 in Y.
                int x = -(SchDataPreferences.Instance.GetPinNameMargin() + label.GetState_XSize());
                int y = -(label.GetState_YSize() / 2);
                label.MoveByXY(x, y);
                label.RotateBy90(pinObj.GetState_Location(), orientation);

                TCoordRect nrect;
                // With a document the label's own rectangle is used; without one, the string
                // bounds at the label's location stand in.
                if (sch != null)
                {
                    nrect = label.GetState_OwnBoundingRectangle();
                }
                else
                {
                    nrect = StringSizeCalc.GetStringBounds(label.GetState_Location(),
                        label.GetState_DisplayString(),
                        label.GetState_FontId());
                }
                
                rect = nrect.EnclosingRectangle(rect);
            }
            if (pinObj.GetState_ShowDesignator() || ((comp != null) && comp.GetShowHiddenPins()))
            {
                // Location and orientation are reset because the name pass moved and rotated this
                // same label.
                label.SetState_Text(pinObj.GetState_Designator());
                label.SetState_Location(pinObj.GetState_Location());
                label.SetState_Orientation(TRotationBy90.eRotate0);
                label.SetState_FontId(fontId);
                int width, height;
                if (sch != null)
                {
                    label.SetState_xSizeySize();
                    width = label.GetState_XSize();
                    height = label.GetState_YSize();
                }
                else
                {
                    var rect1 = StringSizeCalc.GetStringBounds(label.GetState_Location(), label.GetState_DisplayString(), label.GetState_FontId());
                    width = rect1.Width();
                    height = rect1.Height();
                }
                int newX, newY;
                // Both branches use the pin-name margin in X; newY is half the height for eRotate0
                // and eRotate180 and minus the full height for vertical pins, applied before
                // rotating about the pin location.
                if ((orientation == TRotationBy90.eRotate0) || (orientation == TRotationBy90.eRotate180))
                {
                    newX = SchDataPreferences.Instance.GetPinNameMargin();
                    newY = height / 2;
                }
                else
                {
                    newX = SchDataPreferences.Instance.GetPinNameMargin();
                    newY = -height;
                }
                label.MoveByXY(newX, newY);
                label.RotateBy90(pinObj.GetState_Location(), orientation);

                TCoordRect nrect = default;
                if (sch != null)
                {
                    nrect = label.GetState_OwnBoundingRectangle();
                }
                else
                {
                    // Without a document, the label first shifts by its width for its resulting
                    // orientation: +width in Y for eRotate90, -width in X for eRotate180, -width
                    // in Y for eRotate270, none for eRotate0. The rectangle then spans from the
                    // label location by the measured width and height.
                    if (label.GetState_Orientation() == TRotationBy90.eRotate90)
                    {
                        label.MoveByXY(0, width);
                    }
                    else if (label.GetState_Orientation() == TRotationBy90.eRotate180)
                    {
                        label.MoveByXY(-width, 0);
                    }
                    else if (label.GetState_Orientation() == TRotationBy90.eRotate270)
                    {
                        label.MoveByXY(0, -width);
                    }
                    var rect1 = StringSizeCalc.GetStringBounds(label.GetState_Location(),
                        label.GetState_DisplayString(),
                        label.GetState_FontId());
                    nrect.Location1 = label.GetState_Location();
                    nrect.Right = label.GetState_Location().X + rect1.Width();
                    nrect.Top = label.GetState_Location().Y + rect1.Height();
                }

                rect = nrect.EnclosingRectangle(rect);
            }
            pinObj.RemoveContainedObject(label);
            pinObj.SetState_Orientation(orientation);
            // The combined pin, symbol and text rectangle is grown by 500000 in X and Y through
            // InflateRect.
            return rect.InflateRect(500000, 500000);
        }

        private TCoordRect GetPortOwnBoundingRectangle(ISchPort portObj)
        {
            // Only a port with a non-empty override display string is widened; otherwise its own
            // rectangle is returned as is.
            if (!string.IsNullOrEmpty(portObj.GetState_OverrideDisplayString()))
            {
                TCoordRect rect = portObj.GetState_OwnBoundingRectangle();
                // The offset is 800000 per character plus 400000, so a three-character string
                // gives 2800000. If the port's extent along its axis is below that, each end moves
                // out by the full offset; with Top above Bottom, a 1000000 extent becomes 6600000.
                int offset = portObj.GetState_OverrideDisplayString().Length * 400000 * 2 + 400000;
                if (portObj.IsVertical())
                {
                    if (System.Math.Abs(rect.Top - rect.Bottom) < offset)
                    {
                        rect.Top += offset;
                        rect.Bottom -= offset;
                    }
                }
                else
                {
                    if (System.Math.Abs(rect.Right - rect.Left) < offset)
                    {
                        rect.Right += offset;
                        rect.Left -= offset;
                    }
                }
                return rect;
            }
            return portObj.GetState_OwnBoundingRectangle();
        }

        private TCoordRect GetCommentThreadOwnBoundingRectangle(ICommentThread commentObj)
        {
            // The thread's own rectangle is widened to the x1, y1, x2, y2 extremes of each visible
            // child; hidden children are skipped, and an empty list returns the thread's own
            // rectangle.
            TCoordRect rect = commentObj.GetState_OwnBoundingRectangle();
            ISafeInterfaceList list = commentObj.GetChildList();
            int count = list.GetCount_ISafeInterfaceList();

            for (int i = 0; i < count; i++)
            {
                var comment = (ICommentThreadChild)list.Get_ISafeInterfaceList(i);
                if (!comment.GetIsVisible())
                {
                    continue;
                }

                TCoordRect ownRect = comment.GetState_OwnBoundingRectangle();
                rect.x1 = System.Math.Min(rect.x1, ownRect.x1);
                rect.y1 = System.Math.Min(rect.y1, ownRect.y1);
                rect.x2 = System.Math.Max(rect.x2, ownRect.x2);
                rect.y2 = System.Math.Max(rect.y2, ownRect.y2);
            }
            return rect;
        }
    }
}
