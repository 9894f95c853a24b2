/*
 * Reads one numeric attribute from a schematic object so that many different properties can be
 * compared or inspected through a single integer. GetOrdinalAttribute switches on the requested
 * TObjectAttribute and tests the container against the interfaces that expose that property. It
 * converts what it reads to int: enums and colors by cast, booleans as 1 or 0, coordinates as raw
 * X or Y. Private helpers split text justification into a horizontal or vertical step, turn pin
 * IEEE symbols into a position inside a filter set from RtSchematicExt, and fetch selected polygon
 * vertices, returning a sentinel point when nothing is selected. No state is kept between calls.
 */
using System.Collections.Generic;
using Rt_Schematic;
using rt_basic;
using SCHInterfaces;

namespace Melnotro.Sch.DataModel.Utils
{
    /// <summary>
    /// Stateless helper; every member is static and works only on its arguments.
    /// </summary>
    public static class ExploreObjects
    {
        /// <summary>
        /// Writes the requested attribute of basicContainer into value and returns true in every
        /// case. That includes attributes the switch does not list and objects that lack the needed
        /// interface; in those cases value stays 0. A result of 0 therefore cannot by itself
        /// separate an unsupported attribute from a real zero, and a caller that needs that
        /// distinction has to check the object type itself.
        /// </summary>
        public static bool GetOrdinalAttribute(SCHInterfaces.IBasicContainer basicContainer, Rt_Schematic.TObjectAttribute attribute, out int value)
        {
            // Default result, set before the switch so the out parameter is assigned on every
            // path. It is kept whenever no case or no type test matches.
            value = 0;
            // Each case reads only from basicContainer. Where a case has an else-if chain, the
            // first interface the object implements supplies the value. In oaRadius and
            // oaShowBorder the separate ifs let a later match overwrite an earlier one.
            switch (attribute)
            {
                // Object id and accessibility are the only attributes read straight from
                // IBasicContainer, so they apply to every object without a type test.
                case Rt_Schematic.TObjectAttribute.oaOBJECTID:
                    value = (int)basicContainer.GetState_ObjectId();
                    break;
                case Rt_Schematic.TObjectAttribute.oaCOLOR:
                    // Color and area color are read only from graphical objects; any other
                    // container yields 0. The returned value is cast to int unchanged.
                    if (basicContainer is SCHInterfaces.IGraphicalObject graphicalObject2)
                        value = (int)graphicalObject2.GetState_Color();
                    break;
                case Rt_Schematic.TObjectAttribute.oaTEXTCOLOR:
                    // If an object implements more than one of these interfaces, the first test
                    // wins: basic entry, then text frame, then port.
                    if (basicContainer is SCHInterfaces.IBasicEntry basicEntry)
                        value = (int)basicEntry.GetState_TextColor();
                    else if (basicContainer is SCHInterfaces.ITextFrame textFrame)
                        value = (int)textFrame.GetState_TextColor();
                    else if (basicContainer is SCHInterfaces.ISchPort schPort)
                        value = (int)schPort.GetState_TextColor();
                    break;
                case Rt_Schematic.TObjectAttribute.oaAREACOLOR:
                    if (basicContainer is SCHInterfaces.IGraphicalObject graphicalObject)
                        value = (int)graphicalObject.GetState_AreaColor();
                    break;
                // Location coordinates come directly from the TLocation returned by
                // GetState_Location, with no unit conversion or offset.
                case Rt_Schematic.TObjectAttribute.oaLocationX:
                    if (basicContainer is SCHInterfaces.IGraphicalObject graphicalObject1)
                        value = graphicalObject1.GetState_Location().X;
                    break;
                case Rt_Schematic.TObjectAttribute.oaLocationY:
                    if (basicContainer is SCHInterfaces.IGraphicalObject graphicalObject3)
                        value = graphicalObject3.GetState_Location().Y;
                    break;
                // Lines and rectangles store an explicit corner. A rectangular entry container
                // stores location and size, so its corner is derived: location X 100 with XSize 50
                // gives 150. Line is tested first, so an object that is several of these reports
                // its stored line corner.
                case Rt_Schematic.TObjectAttribute.oaCornerX:
                    if (basicContainer is SCHInterfaces.ISchLine line)
                        value = line.GetState_Corner().X;
                    else if (basicContainer is SCHInterfaces.IRectangle rect2)
                        value = rect2.GetState_Corner().X;
                    else if (basicContainer is SCHInterfaces.IRectangularEntryContainer rect1)
                        value = rect1.GetState_Location().X + rect1.GetState_XSize();
                    break;
                // Same order and derivation as oaCornerX, applied to the Y axis with YSize added:
                // location Y 200 and YSize 30 give 230.
                case Rt_Schematic.TObjectAttribute.oaCornerY:
                    if (basicContainer is SCHInterfaces.ISchLine schLine)
                        value = schLine.GetState_Corner().Y;
                    else if (basicContainer is SCHInterfaces.IRectangle rect4)
                        value = rect4.GetState_Corner().Y;
                    else if (basicContainer is SCHInterfaces.IRectangularEntryContainer rect3)
                        value = rect3.GetState_Location().Y + rect3.GetState_YSize();
                    break;
                // Port flags use the boolean mapping found throughout this method: true becomes 1
                // and false becomes 0.
                case Rt_Schematic.TObjectAttribute.oaAutoSize:
                    if (basicContainer is SCHInterfaces.ISchPort schPort1)
                        value = schPort1.GetState_AutoSize() ? 1 : 0;
                    break;
                // Width and height here are read only from ports; a pin's width is served by
                // oaPinWidth instead.
                case Rt_Schematic.TObjectAttribute.oaWith:
                    if (basicContainer is SCHInterfaces.ISchPort schPort2)
                        value = schPort2.GetState_Width();
                    break;
                case Rt_Schematic.TObjectAttribute.oaHeight:
                    if (basicContainer is SCHInterfaces.ISchPort schPort3)
                        value = schPort3.GetState_Height();
                    break;
                // The two tests are independent ifs rather than else-if, so an object that is both
                // an arc and an ellipse reports the ellipse radius.
                case Rt_Schematic.TObjectAttribute.oaRadius:
                    if (basicContainer is SCHInterfaces.IArc arc)
                        value = arc.GetState_Radius();
                    if (basicContainer is SCHInterfaces.IEllipse ellipse)
                        value = ellipse.GetState_Radius();
                    break;
                // Solid fill is checked through five interfaces in a fixed order, and the first
                // one the object implements supplies the value.
                case Rt_Schematic.TObjectAttribute.oaIsSolid:
                    if (basicContainer is SCHInterfaces.IPolygon polygon)
                        value = polygon.GetState_IsSolid() ? 1 : 0;
                    else if (basicContainer is SCHInterfaces.IRectangle rect)
                        value = rect.GetState_IsSolid() ? 1 : 0;
                    else if (basicContainer is SCHInterfaces.IEllipse circle)
                        value = circle.GetState_IsSolid() ? 1 : 0;
                    else if (basicContainer is SCHInterfaces.IPie pie)
                        value = pie.GetState_IsSolid() ? 1 : 0;
                    else if (basicContainer is SCHInterfaces.ISchSheetSymbol sheetSymbol)
                        value = sheetSymbol.GetState_IsSolid() ? 1 : 0;
                    break;
                // Transparency is read only for polygons, rectangles and ellipses. Pies and sheet
                // symbols, which do appear under oaIsSolid, give 0 here.
                case Rt_Schematic.TObjectAttribute.oaIsTransparent:
                    if (basicContainer is SCHInterfaces.IPolygon polygon1)
                        value = polygon1.GetState_Transparent() ? 1 : 0;
                    else if (basicContainer is SCHInterfaces.IRectangle rect5)
                        value = rect5.GetState_Transparent() ? 1 : 0;
                    else if (basicContainer is SCHInterfaces.IEllipse circle1)
                        value = circle1.GetState_Transparent() ? 1 : 0;
                    break;
                // Secondary radius is taken from an ellipse first, then from an elliptical arc.
                case Rt_Schematic.TObjectAttribute.oaSecRadius:
                    if (basicContainer is SCHInterfaces.IEllipse ellipse1)
                        value = ellipse1.GetState_SecondaryRadius();
                    else if (basicContainer is SCHInterfaces.IEllipticalArc ellipticalArc)
                        value = ellipticalArc.GetState_SecondaryRadius();
                    break;
                // Line style is cast from its enum to int. The test order (polyline, blanket,
                // line) decides which getter serves an object that has several of these
                // interfaces.
                case Rt_Schematic.TObjectAttribute.oaLineStyle:
                    if (basicContainer is SCHInterfaces.IBasicPolyline basicPolyline)
                        value = (int)basicPolyline.GetState_LineStyle();
                    else if (basicContainer is SCHInterfaces.ISchBlanket schBlanket)
                        value = (int)schBlanket.GetState_LineStyle();
                    else if (basicContainer is SCHInterfaces.ISchLine schLine1)
                        value = (int)schLine1.GetState_LineStyle();
                    break;
                // Start shape, end shape and shape size are read only from IPolyline; implementing
                // only IBasicPolyline, which is enough for oaLineStyle, gives 0 here.
                case Rt_Schematic.TObjectAttribute.oaStartLineShape:
                    if (basicContainer is SCHInterfaces.IPolyline polyline1)
                        value = (int)polyline1.GetState_StartLineShape();
                    break;
                case Rt_Schematic.TObjectAttribute.oaEndLineShape:
                    if (basicContainer is SCHInterfaces.IPolyline polyline2)
                        value = (int)polyline2.GetState_EndLineShape();
                    break;
                case Rt_Schematic.TObjectAttribute.oaLineShapeSize:
                    if (basicContainer is SCHInterfaces.IPolyline polyline)
                        value = (int)polyline.GetState_LineShapeSize();
                    break;
                // Visibility flag from the first matching text-bearing type, returned as 1 for
                // hidden and 0 for shown.
                case Rt_Schematic.TObjectAttribute.oaIsHidden:
                    if (basicContainer is SCHInterfaces.IHarnessConnectorType harnessConnectorType)
                        value = harnessConnectorType.GetState_IsHidden() ? 1 : 0;
                    else if (basicContainer is SCHInterfaces.ISchParameter schParameter)
                        value = schParameter.GetState_IsHidden() ? 1 : 0;
                    else if (basicContainer is SCHInterfaces.ISchPin schPin)
                        value = schPin.GetState_IsHidden() ? 1 : 0;
                    else if (basicContainer is SCHInterfaces.ISheetFileName sheetFileName)
                        value = sheetFileName.GetState_IsHidden() ? 1 : 0;
                    else if (basicContainer is SCHInterfaces.ISheetName sheetName)
                        value = sheetName.GetState_IsHidden() ? 1 : 0;
                    break;
                // Orientation enum from the first of six interfaces that matches. INoERC exposes
                // it through GetOrientation rather than a GetState_ getter.
                case Rt_Schematic.TObjectAttribute.oaOrientation:
                    if (basicContainer is SCHInterfaces.ILabel label)
                        value = (int)label.GetState_Orientation();
                    else if (basicContainer is SCHInterfaces.INoERC noERC)
                        value = (int)noERC.GetOrientation();
                    else if (basicContainer is SCHInterfaces.IParameterSet parameterSet)
                        value = (int)parameterSet.GetState_Orientation();
                    else if (basicContainer is SCHInterfaces.ISchPin schPin1)
                        value = (int)schPin1.GetState_Orientation();
                    else if (basicContainer is SCHInterfaces.ISchComponent schComponent)
                        value = (int)schComponent.GetState_Orientation();
                    else if (basicContainer is SCHInterfaces.ISymbol symbol)
                        value = (int)symbol.GetState_Orientation();
                    break;
                // A label's justification is a single nine-way value; this case keeps only its
                // horizontal column (0 left, 1 center, 2 right). An unexpected value raises
                // ArgumentOutOfRangeException, which leaves this method without a return.
                case Rt_Schematic.TObjectAttribute.oaJustification_HorizontalPart:
                    if (basicContainer is SCHInterfaces.ILabel label1)
                        value = GetValueFromHorizontalJustification(label1.GetState_Justification());
                    break;
                // Vertical row of the same justification: 0 top, 1 center, 2 bottom. eLeftBottom,
                // for example, gives 2 here and 0 from the horizontal case.
                case Rt_Schematic.TObjectAttribute.oaJustification_VerticalPart:
                    if (basicContainer is SCHInterfaces.ILabel label2)
                        value = GetValueFromVerticalJustification(label2.GetState_Justification());
                    break;
                // Horizontal and vertical anchors use the same interface order: harness connector
                // type, parameter, sheet file name, sheet name. Each anchor enum is cast to int.
                case Rt_Schematic.TObjectAttribute.oaHorizontalAnchor:
                    if (basicContainer is SCHInterfaces.IHarnessConnectorType harnessConnectorType2)
                        value = (int)harnessConnectorType2.GetState_TextHorzAnchor();
                    else if (basicContainer is SCHInterfaces.ISchParameter schParameter1)
                        value = (int)schParameter1.GetState_TextHorzAnchor();
                    else if (basicContainer is SCHInterfaces.ISheetFileName sheetFileName1)
                        value = (int)sheetFileName1.GetState_TextHorzAnchor();
                    else if (basicContainer is SCHInterfaces.ISheetName sheetName1)
                        value = (int)sheetName1.GetState_TextHorzAnchor();
                    break;
                case Rt_Schematic.TObjectAttribute.oaVerticalAnchor:
                    if (basicContainer is SCHInterfaces.IHarnessConnectorType harnessConnectorType3)
                        value = (int)harnessConnectorType3.GetState_TextVertAnchor();
                    else if (basicContainer is SCHInterfaces.ISchParameter schParameter2)
                        value = (int)schParameter2.GetState_TextVertAnchor();
                    else if (basicContainer is SCHInterfaces.ISheetFileName sheetFileName2)
                        value = (int)sheetFileName2.GetState_TextVertAnchor();
                    else if (basicContainer is SCHInterfaces.ISheetName sheetName2)
                        value = (int)sheetName2.GetState_TextVertAnchor();
                    break;
                // Alignment is read only for text frames and ports, with text frame tested first.
                case Rt_Schematic.TObjectAttribute.oaAlignment:
                    if (basicContainer is SCHInterfaces.ITextFrame textFrame2)
                        value = (int)textFrame2.GetState_Alignment();
                    else if (basicContainer is SCHInterfaces.ISchPort schPort4)
                        value = (int)schPort4.GetState_Alignment();
                    break;
                // The two line-width attributes split the shapes between them. This one covers
                // rectangles, rectangular entry containers, pies and ports, and a port answers
                // with its border width.
                case Rt_Schematic.TObjectAttribute.oaLineWidth:
                    if (basicContainer is SCHInterfaces.IRectangle rectangle)
                        value = (int)rectangle.GetState_LineWidth();
                    else if (basicContainer is SCHInterfaces.IRectangularEntryContainer rectangularEntryContainer)
                        value = (int)rectangularEntryContainer.GetState_LineWidth();
                    else if (basicContainer is SCHInterfaces.IPie pie1)
                        value = (int)pie1.GetState_LineWidth();
                    else if (basicContainer is SCHInterfaces.ISchPort schPort7)
                        value = (int)schPort7.GetState_BorderWidth();
                    break;
                // The second line-width attribute covers arcs, polygons, lines, ellipses and
                // symbols. An object that implements interfaces from both lists can therefore
                // report different numbers for the two attributes.
                case Rt_Schematic.TObjectAttribute.oaLineWidth2:
                    if (basicContainer is SCHInterfaces.IArc arc1)
                        value = (int)arc1.GetState_LineWidth();
                    else if (basicContainer is SCHInterfaces.IPolygon polygon2)
                        value = (int)polygon2.GetState_LineWidth();
                    else if (basicContainer is SCHInterfaces.ISchLine schLine2)
                        value = (int)schLine2.GetState_LineWidth();
                    else if (basicContainer is SCHInterfaces.IEllipse ellipse2)
                        value = (int)ellipse2.GetState_LineWidth();
                    else if (basicContainer is SCHInterfaces.ISymbol symbol2)
                        value = (int)symbol2.GetState_LineWidth();
                    break;
                // Junction size is read from IJunction and cast to int.
                case Rt_Schematic.TObjectAttribute.oaSize:
                    if (basicContainer is SCHInterfaces.IJunction junction)
                        value = (int)junction.GetState_Size();
                    break;
                // Graphical lock flag is available on any graphical object.
                case Rt_Schematic.TObjectAttribute.oaIsGraphicallyLocked:
                    if (basicContainer is SCHInterfaces.IGraphicalObject graphicalObject4)
                        value = graphicalObject4.GetState_GraphicallyLocked() ? 1 : 0;
                    break;
                case Rt_Schematic.TObjectAttribute.oaAccessible:
                    value = basicContainer.GetState_IsAccessible() ? 1 : 0;
                    break;
                // Name visibility is read from parameters first, then from pins.
                case Rt_Schematic.TObjectAttribute.oaShowName:
                    if (basicContainer is SCHInterfaces.ISchParameter schParameter5)
                        value = schParameter5.GetState_ShowName() ? 1 : 0;
                    else if (basicContainer is SCHInterfaces.ISchPin schPin2)
                        value = schPin2.GetState_ShowName() ? 1 : 0;
                    break;
                // Mirroring is read from labels, components and symbols; the first match wins.
                case Rt_Schematic.TObjectAttribute.oaMirrored:
                    if (basicContainer is SCHInterfaces.ILabel label3)
                        value = label3.GetState_IsMirrored() ? 1 : 0;
                    else if (basicContainer is SCHInterfaces.ISchComponent schComponent1)
                        value = schComponent1.GetState_IsMirrored() ? 1 : 0;
                    else if (basicContainer is SCHInterfaces.ISymbol symbol1)
                        value = symbol1.GetState_IsMirrored() ? 1 : 0;
                    break;
                case Rt_Schematic.TObjectAttribute.oaDesignatorLocked:
                    if (basicContainer is SCHInterfaces.ISchComponent schComponent2)
                        value = schComponent2.GetState_DesignatorLocked() ? 1 : 0;
                    break;
                case Rt_Schematic.TObjectAttribute.oaPartIdLocked:
                    if (basicContainer is SCHInterfaces.ISchComponent schComponent3)
                        value = schComponent3.GetState_PartIdLocked() ? 1 : 0;
                    break;
                // Inverted mapping: a component whose pins are moveable reports 0, and one whose
                // pins are not moveable reports 1.
                case Rt_Schematic.TObjectAttribute.oaLocked:
                    if (basicContainer is SCHInterfaces.ISchComponent schComponent12)
                        value = schComponent12.GetState_PinsMoveable() ? 0 : 1;
                    break;
                case Rt_Schematic.TObjectAttribute.oaKeepAspect:
                    // Image flags map true to 1 and false to 0.
                    if (basicContainer is SCHInterfaces.ISchImage schImage2)
                        value = schImage2.GetState_KeepAspect() ? 1 : 0;
                    break;
                case Rt_Schematic.TObjectAttribute.oaEmbedImage:
                    if (basicContainer is SCHInterfaces.ISchImage schImage1)
                        value = schImage1.GetState_EmbedImage() ? 1 : 0;
                    break;
                // Parameter type is cast from its enum. The two cases that follow read the
                // parameter's synchronization flags as 1 or 0.
                case Rt_Schematic.TObjectAttribute.oaParamType:
                    if (basicContainer is SCHInterfaces.ISchParameter schParameter3)
                        value = (int)schParameter3.GetState_ParamType();
                    break;
                case Rt_Schematic.TObjectAttribute.oaAllowLibSynchronize:
                    if (basicContainer is SCHInterfaces.ISchParameter schParameter4)
                        value = schParameter4.GetState_AllowLibrarySynchronize() ? 1 : 0;
                    break;
                case Rt_Schematic.TObjectAttribute.oaAllowDatabaseSynchronize:
                    if (basicContainer is SCHInterfaces.ISchParameter schParameter6)
                        value = schParameter6.GetState_AllowDatabaseSynchronize() ? 1 : 0;
                    break;
                // Auto-position is checked on six types in a fixed order. Designator comes first,
                // so an object that is both a designator and a parameter reports through
                // IDesignator.
                case Rt_Schematic.TObjectAttribute.oaAutoPosition:
                    if (basicContainer is SCHInterfaces.IDesignator designator)
                        value = designator.GetState_Autoposition() ? 1 : 0;
                    else if (basicContainer is SCHInterfaces.IHarnessConnectorType harnessConnectorType1)
                        value = harnessConnectorType1.GetState_Autoposition() ? 1 : 0;
                    else if (basicContainer is SCHInterfaces.ISchParameter schParameter7)
                        value = schParameter7.GetState_Autoposition() ? 1 : 0;
                    else if (basicContainer is SCHInterfaces.ISchPinText schPinText)
                        value = schPinText.GetState_Autoposition() ? 1 : 0;
                    else if (basicContainer is SCHInterfaces.ISheetFileName sheetFileName3)
                        value = sheetFileName3.GetState_Autoposition() ? 1 : 0;
                    else if (basicContainer is SCHInterfaces.ISheetName sheetName3)
                        value = sheetName3.GetState_Autoposition() ? 1 : 0;
                    break;
                // From here to oaDesignator_CustomColor every case reads a single ISchPin getter,
                // casting enums to int; objects that are not pins give 0.
                case Rt_Schematic.TObjectAttribute.oaPinWidth:
                    if (basicContainer is SCHInterfaces.ISchPin schPin3)
                        value = schPin3.GetState_Width();
                    break;
                case Rt_Schematic.TObjectAttribute.oaPinFormalType:
                    if (basicContainer is SCHInterfaces.ISchPin schPin4)
                        value = (int)schPin4.GetState_FormalType();
                    break;
                case Rt_Schematic.TObjectAttribute.oaShowDesignator:
                    if (basicContainer is SCHInterfaces.ISchPin schPin5)
                        value = schPin5.GetState_ShowDesignator() ? 1 : 0;
                    break;
                case Rt_Schematic.TObjectAttribute.oaPinElectrical:
                    if (basicContainer is SCHInterfaces.ISchPin schPin6)
                        value = (int)schPin6.GetState_Electrical();
                    break;
                case Rt_Schematic.TObjectAttribute.oaPinLength:
                    if (basicContainer is SCHInterfaces.ISchPin schPin7)
                        value = schPin7.GetState_PinLength();
                    break;
                // Each of the four IEEE symbol slots is returned as its position inside the
                // matching set from RtSchematicExt, not as the raw enum value; see
                // GetValueFromIeeeSymbol for the counting.
                case Rt_Schematic.TObjectAttribute.oaSymbol_Inner:
                    if (basicContainer is SCHInterfaces.ISchPin schPin8)
                        value = GetValueFromIeeeSymbol(schPin8.GetState_Symbol_Inner(), RtSchematicExt.IeeeSymbolsInner);
                    break;
                case Rt_Schematic.TObjectAttribute.oaSymbol_Outer:
                    if (basicContainer is SCHInterfaces.ISchPin schPin9)
                        value = GetValueFromIeeeSymbol(schPin9.GetState_Symbol_Outer(), RtSchematicExt.IeeeSymbolsOuter);
                    break;
                case Rt_Schematic.TObjectAttribute.oaSymbol_InnerEdge:
                    if (basicContainer is SCHInterfaces.ISchPin schPin10)
                        value = GetValueFromIeeeSymbol(schPin10.GetState_Symbol_InnerEdge(), RtSchematicExt.IeeeSymbolsInnerEdge);
                    break;
                case Rt_Schematic.TObjectAttribute.oaSymbol_OuterEdge:
                    if (basicContainer is SCHInterfaces.ISchPin schPin11)
                        value = GetValueFromIeeeSymbol(schPin11.GetState_Symbol_OuterEdge(), RtSchematicExt.IeeeSymbolsOuterEdge);
                    break;
                // Name text and designator text each carry a position mode, a custom margin, two
                // rotation settings, a font mode and a custom color. Margins are returned as read
                // and the rest are cast.
                case Rt_Schematic.TObjectAttribute.oaName_PositionMode:
                    if (basicContainer is SCHInterfaces.ISchPin schPin12)
                        value = (int)schPin12.GetState_Name_PositionMode();
                    break;
                case Rt_Schematic.TObjectAttribute.oaName_CustomPosition_Margin:
                    if (basicContainer is SCHInterfaces.ISchPin schPin13)
                        value = schPin13.GetState_Name_CustomPosition_Margin();
                    break;
                case Rt_Schematic.TObjectAttribute.oaName_CustomPosition_RotationRelative:
                    if (basicContainer is SCHInterfaces.ISchPin schPin14)
                        value = (int)schPin14.GetState_Name_CustomPosition_RotationRelative();
                    break;
                case Rt_Schematic.TObjectAttribute.oaName_CustomPosition_RotationAnchor:
                    if (basicContainer is SCHInterfaces.ISchPin schPin15)
                        value = (int)schPin15.GetState_Name_CustomPosition_RotationAnchor();
                    break;
                case Rt_Schematic.TObjectAttribute.oaName_FontMode:
                    if (basicContainer is SCHInterfaces.ISchPin schPin16)
                        value = (int)schPin16.GetState_Name_FontMode();
                    break;
                case Rt_Schematic.TObjectAttribute.oaName_CustomColor:
                    if (basicContainer is SCHInterfaces.ISchPin schPin17)
                        value = (int)schPin17.GetState_Name_CustomColor();
                    break;
                case Rt_Schematic.TObjectAttribute.oaDesignator_PositionMode:
                    if (basicContainer is SCHInterfaces.ISchPin schPin18)
                        value = (int)schPin18.GetState_Designator_PositionMode();
                    break;
                case Rt_Schematic.TObjectAttribute.oaDesignator_CustomPosition_Margin:
                    if (basicContainer is SCHInterfaces.ISchPin schPin19)
                        value = schPin19.GetState_Designator_CustomPosition_Margin();
                    break;
                case Rt_Schematic.TObjectAttribute.oaDesignator_CustomPosition_RotationRelative:
                    if (basicContainer is SCHInterfaces.ISchPin schPin20)
                        value = (int)schPin20.GetState_Designator_CustomPosition_RotationRelative();
                    break;
                case Rt_Schematic.TObjectAttribute.oaDesignator_CustomPosition_RotationAnchor:
                    if (basicContainer is SCHInterfaces.ISchPin schPin21)
                        value = (int)schPin21.GetState_Designator_CustomPosition_RotationAnchor();
                    break;
                case Rt_Schematic.TObjectAttribute.oaDesignator_FontMode:
                    if (basicContainer is SCHInterfaces.ISchPin schPin22)
                        value = (int)schPin22.GetState_Designator_FontMode();
                    break;
                case Rt_Schematic.TObjectAttribute.oaDesignator_CustomColor:
                    if (basicContainer is SCHInterfaces.ISchPin schPin23)
                        value = (int)schPin23.GetState_Designator_CustomColor();
                    break;
                // Style and IO type are shared by ports and sheet entries, and ports are tested
                // first in both cases.
                case Rt_Schematic.TObjectAttribute.oaStyle:
                    if (basicContainer is SCHInterfaces.ISchPort schPort5)
                        value = (int)schPort5.GetState_Style();
                    else if (basicContainer is SCHInterfaces.ISchSheetEntry schSheetEntry1)
                        value = (int)schSheetEntry1.GetState_Style();
                    break;
                case Rt_Schematic.TObjectAttribute.oaIOType:
                    if (basicContainer is SCHInterfaces.ISchPort schPort6)
                        value = (int)schPort6.GetState_IOType();
                    else if (basicContainer is SCHInterfaces.ISchSheetEntry schSheetEntry)
                        value = (int)schSheetEntry.GetState_IOType();
                    break;
                // Power objects have their own style attribute, separate from oaStyle, plus a
                // show-net-name flag mapped to 1 or 0.
                case Rt_Schematic.TObjectAttribute.oaPowerObjectStyle:
                    if (basicContainer is SCHInterfaces.ISchPowerObject schPowerObject1)
                        value = (int)schPowerObject1.GetState_Style();
                    break;
                case Rt_Schematic.TObjectAttribute.oaPowerObjectShowNetName:
                    if (basicContainer is SCHInterfaces.ISchPowerObject schPowerObject)
                        value = schPowerObject.GetState_ShowNetName() ? 1 : 0;
                    break;
                // Cross-sheet connector style comes from GetCrossSheetConnectorStyle and is cast
                // to int.
                case Rt_Schematic.TObjectAttribute.oaCrosssheetConnectorStyle:
                    if (basicContainer is SCHInterfaces.ICrossSheetConnector crossSheetConnector)
                        value = (int)crossSheetConnector.GetCrossSheetConnectorStyle();
                    break;
                // Corner radii are read only from round rectangles and returned as read.
                case Rt_Schematic.TObjectAttribute.oaCornerXRadius:
                    if (basicContainer is SCHInterfaces.IRoundRectangle roundRectangle2)
                        value = roundRectangle2.GetState_CornerXRadius();
                    break;
                case Rt_Schematic.TObjectAttribute.oaCornerYRadius:
                    if (basicContainer is SCHInterfaces.IRoundRectangle roundRectangle1)
                        value = roundRectangle1.GetState_CornerYRadius();
                    break;
                // Component display mode and current part ID are returned as read, without a cast.
                case Rt_Schematic.TObjectAttribute.oaDisplayMode:
                    if (basicContainer is SCHInterfaces.ISchComponent schComponent11)
                        value = schComponent11.GetState_DisplayMode();
                    break;
                case Rt_Schematic.TObjectAttribute.oaCurrentPartID:
                    if (basicContainer is SCHInterfaces.ISchComponent schComponent10)
                        value = schComponent10.GetState_CurrentPartID();
                    break;
                case Rt_Schematic.TObjectAttribute.oaComponentKind:
                    // Component kind is cast from its enum. The hidden-fields flag below is also
                    // read from sheet symbols when the object is not a component.
                    if (basicContainer is SCHInterfaces.ISchComponent schComponent9)
                        value = (int)schComponent9.GetState_ComponentKind();
                    break;
                case Rt_Schematic.TObjectAttribute.oaShowHiddenFields:
                    if (basicContainer is SCHInterfaces.ISchComponent schComponent8)
                        value = schComponent8.GetState_ShowHiddenFields() ? 1 : 0;
                    else if (basicContainer is SCHInterfaces.ISchSheetSymbol schSheetSymbol)
                        value = schSheetSymbol.GetState_ShowHiddenFields() ? 1 : 0;
                    break;
                case Rt_Schematic.TObjectAttribute.oaShowHiddenPins:
                    if (basicContainer is SCHInterfaces.ISchComponent schComponent7)
                        value = schComponent7.GetState_ShowHiddenPins() ? 1 : 0;
                    break;
                // Inverted mapping through the component's designator object: a hidden designator
                // gives 0 and a visible one gives 1.
                case Rt_Schematic.TObjectAttribute.oaShowDesignatorForGraphicalInstances:
                    if (basicContainer is SCHInterfaces.ISchComponent schComponent6)
                        value = schComponent6.GetState_Designator().GetState_IsHidden() ? 0 : 1;
                    break;
                // Side enum and distance from top are both read from IBasicEntry.
                case Rt_Schematic.TObjectAttribute.oaSide:
                    if (basicContainer is SCHInterfaces.IBasicEntry basicEntry2)
                        value = (int)basicEntry2.GetState_Side();
                    break;
                case Rt_Schematic.TObjectAttribute.oaDistanceFromTop:
                    if (basicContainer is SCHInterfaces.IBasicEntry basicEntry3)
                        value = basicEntry3.GetState_DistanceFromTop();
                    break;
                case Rt_Schematic.TObjectAttribute.oaSymbol:
                    // Symbol kind is cast from its enum; the scale factor below is returned as
                    // read.
                    if (basicContainer is SCHInterfaces.ISymbol symbol3)
                        value = (int)symbol3.GetState_Symbol();
                    break;
                case Rt_Schematic.TObjectAttribute.oaScaleFactor:
                    if (basicContainer is SCHInterfaces.ISymbol symbol4)
                        value = symbol4.GetState_ScaleFactor();
                    break;
                case Rt_Schematic.TObjectAttribute.oaWordWrap:
                    // Text-frame flags for word wrap, border and clipping all map true to 1 and
                    // false to 0.
                    if (basicContainer is SCHInterfaces.ITextFrame textFrame3)
                        value = textFrame3.GetState_WordWrap() ? 1 : 0;
                    break;
                // Two independent ifs: an image reports its IsSolid flag, and if the object is
                // also a text frame, its ShowBorder flag then overwrites that value.
                case Rt_Schematic.TObjectAttribute.oaShowBorder:
                    if (basicContainer is SCHInterfaces.ISchImage schImage3)
                        value = schImage3.GetState_IsSolid() ? 1 : 0;
                    if (basicContainer is SCHInterfaces.ITextFrame textFrame4)
                        value = textFrame4.GetState_ShowBorder() ? 1 : 0;
                    break;
                case Rt_Schematic.TObjectAttribute.oaClipToRect:
                    if (basicContainer is SCHInterfaces.ITextFrame textFrame5)
                        value = textFrame5.GetState_ClipToRect() ? 1 : 0;
                    break;
                // Collapsed state is read from a collapsible polygon, a collapsible rectangle or a
                // note, in that order.
                case Rt_Schematic.TObjectAttribute.oaCollapsed:
                    if (basicContainer is SCHInterfaces.ICollapsiblePolygon collapsiblePolygon)
                        value = collapsiblePolygon.GetState_Collapsed() ? 1 : 0;
                    else if (basicContainer is SCHInterfaces.ICollapsibleRectangle collapsibleRectangle)
                        value = collapsibleRectangle.GetState_Collapsed() ? 1 : 0;
                    else if (basicContainer is SCHInterfaces.INote note)
                        value = note.GetState_Collapsed() ? 1 : 0;
                    break;
                case Rt_Schematic.TObjectAttribute.oaErrorKind:
                    if (basicContainer is SCHInterfaces.IGraphicalObject graphicalObject5)
                        value = (int)graphicalObject5.GetState_ErrorKind();
                    break;
                // The four selected-vertex cases use GetSelectedVertex and GetSelectedVertex2.
                // When no vertex is selected these return -100000 on both axes, so the caller sees
                // that number rather than 0.
                case Rt_Schematic.TObjectAttribute.oaSelectedVertexX:
                    if (basicContainer is SCHInterfaces.IPolygon polygon3)
                        value = GetSelectedVertex(polygon3).X;
                    break;
                case Rt_Schematic.TObjectAttribute.oaSelectedVertexY:
                    if (basicContainer is SCHInterfaces.IPolygon polygon4)
                        value = GetSelectedVertex(polygon4).Y;
                    break;
                case Rt_Schematic.TObjectAttribute.oaSelectedVertex2X:
                    if (basicContainer is SCHInterfaces.IPolygon polygon5)
                        value = GetSelectedVertex2(polygon5).X;
                    break;
                case Rt_Schematic.TObjectAttribute.oaSelectedVertex2Y:
                    if (basicContainer is SCHInterfaces.IPolygon polygon6)
                        value = GetSelectedVertex2(polygon6).Y;
                    break;
                // Union index is read from any graphical object and returned as read.
                case Rt_Schematic.TObjectAttribute.oaUnionIndex:
                    if (basicContainer is SCHInterfaces.IGraphicalObject graphicalObject6)
                        value = graphicalObject6.GetState_UnionIndex();
                    break;
                case Rt_Schematic.TObjectAttribute.oaUseLibraryName:
                    if (basicContainer is SCHInterfaces.ISchComponent schComponent5)
                        value = schComponent5.GetState_UseLibraryName() ? 1 : 0;
                    break;
                case Rt_Schematic.TObjectAttribute.oaUseDBTableName:
                    if (basicContainer is SCHInterfaces.ISchComponent schComponent4)
                        value = schComponent4.GetState_UseDBTableName() ? 1 : 0;
                    break;
                // Harness connector attributes: the primary position is returned as read, the
                // secondary one comes from GetState_Side cast to int, and the hide flag is mapped
                // to 1 or 0.
                case Rt_Schematic.TObjectAttribute.oaPrimaryConnectionPosition:
                    if (basicContainer is SCHInterfaces.ISchHarnessConnector schHarnessConnector3)
                        value = schHarnessConnector3.GetState_PrimaryConnectionPosition();
                    break;
                case Rt_Schematic.TObjectAttribute.oaSecondaryConnectionPosition:
                    if (basicContainer is SCHInterfaces.ISchHarnessConnector schHarnessConnector2)
                        value = (int)schHarnessConnector2.GetState_Side();
                    break;
                case Rt_Schematic.TObjectAttribute.oaHideConnectedName:
                    if (basicContainer is SCHInterfaces.ISchHarnessConnector schHarnessConnector1)
                        value = schHarnessConnector1.GetState_HideHarnessConnectorType() ? 1 : 0;
                    break;
                case Rt_Schematic.TObjectAttribute.oaBasicEntryTextStyle:
                    // Basic entry text style, sheet entry arrow kind and parameter set style are
                    // each cast from their enum.
                    if (basicContainer is SCHInterfaces.IBasicEntry basicEntry1)
                        value = (int)basicEntry1.GetState_TextStyle();
                    break;
                case Rt_Schematic.TObjectAttribute.oaArrowKind:
                    if (basicContainer is SCHInterfaces.ISchSheetEntry schSheetEntry2)
                        value = (int)schSheetEntry2.GetState_ArrowKind();
                    break;
                case Rt_Schematic.TObjectAttribute.oaParameterSetStyle:
                    if (basicContainer is SCHInterfaces.IParameterSet parameterSet1)
                        value = (int)parameterSet1.GetState_Style();
                    break;
                case Rt_Schematic.TObjectAttribute.oaSuppressAll:
                    // No-ERC markers expose their suppress, active and symbol values through
                    // getters without the GetState_ prefix.
                    if (basicContainer is SCHInterfaces.INoERC noERC1)
                        value = noERC1.GetSuppressAll() ? 1 : 0;
                    break;
                case Rt_Schematic.TObjectAttribute.oaIsActive:
                    if (basicContainer is SCHInterfaces.INoERC noERC3)
                        value = noERC3.GetIsActive() ? 1 : 0;
                    break;
                case Rt_Schematic.TObjectAttribute.oaNoERC_Symbol:
                    if (basicContainer is SCHInterfaces.INoERC noERC2)
                        value = (int)noERC2.GetSymbol();
                    break;
                case Rt_Schematic.TObjectAttribute.oaPin_Symbol_LineWidth:
                    if (basicContainer is SCHInterfaces.ISchPin schPin24)
                        value = (int)schPin24.GetState_Symbol_LineWidth();
                    break;
                // Pin package length is returned as read from the pin.
                case Rt_Schematic.TObjectAttribute.oaOuterEdgePinPackageLength:
                    if (basicContainer is SCHInterfaces.ISchPin schPin25)
                        value = schPin25.GetState_PinPackageLength();
                    break;
            }

            // Reached after every case, including the ones that matched nothing, so the method
            // never returns false.
            return true;
        }

        /// <summary>
        /// Returns the polygon vertex at the selected index, or the point (-100000, -100000) when
        /// the index is 0, which this code treats as no selection. Any nonzero index is passed to
        /// GetState_Vertex unchanged.
        /// </summary>
        private static rt_basic.TLocation GetSelectedVertex(SCHInterfaces.IPolygon polygon)
        {
            var selectedVertexIndex = polygon.GetState_SelectedVertexIndex();
            if (selectedVertexIndex == 0)
                return new rt_basic.TLocation { X = -100000, Y = -100000 };
            return polygon.GetState_Vertex(selectedVertexIndex);
        }

        /// <summary>
        /// Returns the vertex at the second selected index, but only when both the first and the
        /// second selection indexes are nonzero; otherwise it returns the same sentinel as
        /// GetSelectedVertex. With first index 2 and second index 5 it returns vertex 5. With first
        /// index 0 it returns the sentinel even when the second index is 5.
        /// </summary>
        private static rt_basic.TLocation GetSelectedVertex2(SCHInterfaces.IPolygon polygon)
        {
            // selectedVertexIndex2 holds GetState_SelectedVertexIndex and selectedVertexIndex
            // holds GetState_SelectedVertexIndex2; the vertex read below uses the latter.
            var selectedVertexIndex2 = polygon.GetState_SelectedVertexIndex();
            var selectedVertexIndex = polygon.GetState_SelectedVertexIndex2();
            if (selectedVertexIndex2 == 0 || selectedVertexIndex == 0)
                return new rt_basic.TLocation { X = -100000, Y = -100000 };
            return polygon.GetState_Vertex(selectedVertexIndex);
        }

        /// <summary>
        /// Maps a nine-way justification to its horizontal column (left 0, center 1, right 2) and
        /// ignores the vertical part. Any other enum value throws ArgumentOutOfRangeException, and
        /// the exception passes out through GetOrdinalAttribute.
        /// </summary>
        private static int GetValueFromHorizontalJustification(Rt_Schematic.TTextJustification justification)
        {
            switch (justification)
            {
                case Rt_Schematic.TTextJustification.eLeftCenter:
                case Rt_Schematic.TTextJustification.eLeftBottom:
                case Rt_Schematic.TTextJustification.eLeftTop:
                    return 0;
                case Rt_Schematic.TTextJustification.eCenterCenter:
                case Rt_Schematic.TTextJustification.eCenterBottom:
                case Rt_Schematic.TTextJustification.eCenterTop:
                    return 1;
                case Rt_Schematic.TTextJustification.eRightCenter:
                case Rt_Schematic.TTextJustification.eRightBottom:
                case Rt_Schematic.TTextJustification.eRightTop:
                    return 2;
                // Reached by any value outside the nine named positions, such as an integer that
                // names no member being cast to the enum.
                default:
                    throw new System.ArgumentOutOfRangeException($"Unhandled value for text justification: {justification}");
            }
        }

        /// <summary>
        /// Vertical counterpart of the horizontal helper: top 0, center 1, bottom 2. eCenterTop
        /// gives 0 here and 1 from the horizontal helper.
        /// </summary>
        private static int GetValueFromVerticalJustification(Rt_Schematic.TTextJustification justification)
        {
            switch (justification)
            {
                case Rt_Schematic.TTextJustification.eLeftTop:
                case Rt_Schematic.TTextJustification.eCenterTop:
                case Rt_Schematic.TTextJustification.eRightTop:
                    return 0;
                case Rt_Schematic.TTextJustification.eLeftCenter:
                case Rt_Schematic.TTextJustification.eCenterCenter:
                case Rt_Schematic.TTextJustification.eRightCenter:
                    return 1;
                case Rt_Schematic.TTextJustification.eLeftBottom:
                case Rt_Schematic.TTextJustification.eCenterBottom:
                case Rt_Schematic.TTextJustification.eRightBottom:
                    return 2;
                default:
                    throw new System.ArgumentOutOfRangeException($"Unhandled value for text justification: {justification}");
            }
        }

        /// <summary>
        /// Returns the zero-based position of ieeeSymbol among the TIeeeSymbol values that are in
        /// symbolFilter, counted in the order Enum.GetValues yields them, which is sorted by
        /// underlying value. Example: the filter holds three members ranked first, second and third
        /// in that order, and the pin has the third; the counter passes 0, 1, 2 and the result is
        /// 2. A symbol outside the filter returns 0, the same as the first member.
        /// </summary>
        private static int GetValueFromIeeeSymbol(Rt_Schematic.TIeeeSymbol ieeeSymbol, HashSet<Rt_Schematic.TIeeeSymbol> symbolFilter)
        {
            // Starts at -1 so the first filter member counted becomes position 0.
            var index = -1;
            // Stays 0 when no filter member equals ieeeSymbol.
            var result = 0;
            // The loop walks every enum member, not the filter itself, so the position depends on
            // enum order and not on the HashSet's iteration order, which is unspecified.
            foreach (Rt_Schematic.TIeeeSymbol symbol in System.Enum.GetValues(typeof(Rt_Schematic.TIeeeSymbol)))
            {
                // Only filter members advance the counter; other enum values are skipped without
                // counting.
                if (symbolFilter.Contains(symbol))
                {
                    index++;
                    // The loop does not stop at the match; later members only move the counter
                    // forward and leave result unchanged.
                    if (symbol == ieeeSymbol)
                        result = index;
                }
            }

            return result;
        }
    }
}
