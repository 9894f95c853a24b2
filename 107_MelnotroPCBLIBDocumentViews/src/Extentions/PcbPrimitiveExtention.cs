/*
 * Formats PCB primitives as display text: name, X and Y size, layer, and a one-line description.
 * Sizes and coordinates go through CoordinateConverter in the given display unit. Layer names come
 * from the board for mechanical and electrical layers, and from the layer utilities otherwise.
 * GetPrimitiveDescription combines the others: it picks coordinates by object type, then puts the
 * object-type string and name in front and the layer at the end. Primitive kinds not handled in a
 * size switch give an empty string.
 */
namespace Melnotro.PCBLIB.DocumentViews.Extentions
{
    using System;

    using Basic;

    using PCBInterfaces;

    using Melnotro.Pcb.Common.Helpers;

    using RT_PCB;

    public static class PcbPrimitiveExtention
    {
        /// <summary>
        /// Pads give their pad name and texts give their string. Every other kind, including a null
        /// primitive, gives null.
        /// </summary>
        public static string GetPrimitiveName(this IPCB_Primitive primitive)
        {
            IPCB_Pad pad = primitive as IPCB_Pad;
            if (pad != null)
            {
                return pad.GetState_Name();
            }
            IPCB_Text text = primitive as IPCB_Text;
            if (primitive is IPCB_Text)
            {
                return text.GetState_Text();
            }

            return null;
        }

        /// <summary>
        /// Returns the horizontal extent as text. Pads use their X size across signal layers,
        /// tracks and arcs their line width, and vias their size. A fill uses the absolute
        /// difference of its two X corners, so corner order does not matter: X1 = 500 and X2 = 200
        /// give 300.
        /// </summary>
        public static string GetPrimitiveXSize(this IPCB_Primitive primitive, TUnit displayUnit)
        {
            string result = string.Empty;
            switch (primitive.GetState_ObjectID())
            {
                case TObjectId.ePadObject:
                    result = GetCoordString((primitive as IPCB_Pad3).GetState_MaxXSignalLayers(), displayUnit);
                    break;
                case TObjectId.eTrackObject:
                    result = GetCoordString((primitive as IPCB_Track).GetState_Width(), displayUnit);
                    break;
                case TObjectId.eArcObject:
                    result = GetCoordString((primitive as IPCB_Arc).GetState_LineWidth(), displayUnit);
                    break;
                case TObjectId.eFillObject:
                    IPCB_Fill fill = primitive as IPCB_Fill;
                    if (fill != null)
                    {
                        result = GetCoordString(Math.Abs(fill.GetState_X2Location() - fill.GetState_X1Location()), displayUnit);
                    }

                    break;
                case TObjectId.eViaObject:
                    result = GetCoordString((primitive as IPCB_Via).GetState_Size(), displayUnit);
                    break;
            }

            return result;
        }

        /// <summary>
        /// Only pads and fills have a Y size here. Fills use the absolute difference of their Y
        /// corners, and every other kind gives an empty string.
        /// </summary>
        public static string GetPrimitiveYSize(this IPCB_Primitive primitive, TUnit displayUnit)
        {
            string result = string.Empty;
            switch (primitive.GetState_ObjectID())
            {
                case TObjectId.ePadObject:
                    result = GetCoordString((primitive as IPCB_Pad3).GetState_MaxYSignalLayers(), displayUnit);
                    break;
                case TObjectId.eFillObject:
                    result = GetCoordString(Math.Abs((primitive as IPCB_Fill).GetState_Y2Location() - (primitive as IPCB_Fill).GetState_Y1Location()), displayUnit);
                    break;
            }

            return result;
        }

        /// <summary>
        /// A null primitive gives an empty string.
        /// </summary>
        public static string GetPrimitiveLayer(this IPCB_Primitive primitive, PCBInterfaces.IPCB_Board2 pcbBoard, IPCB_LayerUtils layerUtils)
        {
            string layerName = string.Empty;
            if (primitive != null)
            {
                IPCB_Via2 via = primitive as IPCB_Via2;
                // Both the object ID and the via interface must agree before a via is treated as
                // spanning layers. Its text is then the top and bottom side layer names joined by
                // " to ".
                if (primitive.GetState_ObjectID() == TObjectId.eViaObject && via != null)
                {
                    string topLayer = GetLayerName(via.TopSideLayer(), pcbBoard, layerUtils);
                    string bottomLayer = GetLayerName(via.BottomSideLayer(), pcbBoard, layerUtils);
                    layerName = topLayer + " to " + bottomLayer;
                }
                else
                {
                    layerName = GetLayerName(primitive.GetState_V7Layer(), pcbBoard, layerUtils);
                }
            }

            return layerName;
        }

        /// <summary>
        /// The board's display unit is read before the null check, so pcbBoard is required even
        /// when primitive is null. The result has four space-separated parts: object-type string,
        /// name (empty for kinds without one), the type-specific text, and layer.
        /// </summary>
        public static string GetPrimitiveDescription(this IPCB_Primitive primitive, PCBInterfaces.IPCB_Board2 pcbBoard, IPCB_LayerUtils layerUtils)
        {
            TUnit displayUnit = pcbBoard.GetState_DisplayUnit();
            string description = string.Empty;
            if (primitive != null)
            {
                TObjectId objectType = primitive.GetState_ObjectID();
                switch (objectType)
                {
                    case TObjectId.eTrackObject:
                        IPCB_Track track = primitive as IPCB_Track;
                        // A track shows both end points back to back, as (x1,y1)(x2,y2).
                        description = GetCoordString(track.GetState_X1(), track.GetState_Y1(), displayUnit) + GetCoordString(track.GetState_X2(), track.GetState_Y2(), displayUnit);
                        break;
                    case TObjectId.eArcObject:
                        IPCB_Arc arc = primitive as IPCB_Arc;
                        description = GetCoordString(arc.GetState_CenterX(), arc.GetState_CenterY(), displayUnit);
                        break;
                    case TObjectId.eFillObject:
                        IPCB_Fill fill = primitive as IPCB_Fill;
                        description = GetCoordString(fill.GetState_X1Location(), fill.GetState_Y1Location(), displayUnit) + GetCoordString(fill.GetState_X2Location(), fill.GetState_Y2Location(), displayUnit);
                        break;
                    case TObjectId.eViaObject:
                        IPCB_Via via = primitive as IPCB_Via;
                        // A via shows its centre, then its hole size in the same unit.
                        description = GetCoordString(via.GetState_XLocation(), via.GetState_YLocation(), displayUnit) + " Hole:" + GetCoordString(via.GetState_HoleSize(), displayUnit);
                        break;
                    case TObjectId.ePadObject:
                        IPCB_Pad3 pad = primitive as IPCB_Pad3;
                        description = GetCoordString(pad.GetState_XLocation(), pad.GetState_YLocation(), displayUnit);
                        // Hole text is appended directly after the coordinates, and only when the
                        // pad reports a valid hole size.
                        if (pad.IsHoleSizeValid())
                        {
                            description += "Hole:" + pad.GetState_HoleString();
                        }

                        break;
                    default:
                        // Kinds without their own case fall back to the primitive's identifier
                        // string.
                        description = primitive.GetState_Identifier();
                        break;
                }

                description = string.Format("{0} {1} {2} {3}", primitive.GetState_ObjectIDString(), primitive.GetPrimitiveName(), description, primitive.GetPrimitiveLayer(pcbBoard, layerUtils));
            }

            return description;
        }

        /// <summary>
        /// Formats a point as (x,y), converting each coordinate separately.
        /// </summary>
        private static string GetCoordString(int coordX, int coordY, TUnit displayUnit)
        {
            string strCoordX = GetCoordString(coordX, displayUnit);
            string strCoordY = GetCoordString(coordY, displayUnit);
            return "(" + strCoordX + "," + strCoordY + ")";
        }

        private static string GetCoordString(int coord, TUnit displayUnit)
        {
            return CoordinateConverter.CoordUnitToString(coord, displayUnit);
        }

        /// <summary>
        /// Without layer utilities the name stays empty, whatever the layer.
        /// </summary>
        private static string GetLayerName(TV7_Layer layer, PCBInterfaces.IPCB_Board2 pcbBoard, IPCB_LayerUtils layerUtils)
        {
            string layerName = string.Empty;
            if (layerUtils != null)
            {
                if (layerUtils.IsMechanicalLayer(layer) || layerUtils.IsElectricalLayer(layer))
                {
                    layerName = pcbBoard.LayerObjects_Name(layer);
                }
                else
                {
                    layerName = layerUtils.AsString(layer);
                }
            }

            return layerName;
        }
    }
}
