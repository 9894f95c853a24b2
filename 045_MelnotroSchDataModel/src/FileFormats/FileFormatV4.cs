/*
 * Converts schematic objects to and from a version 4 record stream through an ISchDataSerializer,
 * with one Export and one Import override per object kind. Most non-empty exports cast the object
 * to its kind's interface, return without writing anything if the cast fails, then write a RECORD
 * instruction code followed by named fields. The matching import reads no code for its own record,
 * as ImportComponent and ImportSheetSymbol show by reading the code themselves before each nested
 * ImportFromFile; it then reads the same fields in the same order and passes each to a setter.
 * Wherever a Selection field appears, export writes false and import reads the value into a local
 * and drops it. Sheet symbols, templates and components write child objects through the base
 * class's ExportToFile, long vertex lists are split over several records, and many kinds have
 * empty bodies that add nothing to the stream.
 */
using Melnotro.Sch.DataModel;
using Melnotro.Sch.DataModel.Objects;
using Rt_Schematic;
using RT_SchDataModel;
using rt_basic;
using System.Linq;
using TSize = Rt_Schematic.TSize;

namespace Melnotro.Sch.DataModel.FileFormats
{
    /// <summary>
    /// Sealed version 4 format. Every per-kind hook is a protected override, so FileFormatBase is
    /// what calls them; this class adds only three private helpers, used by ExportSheetSymbol and
    /// ExportTemplate.
    /// </summary>
    public sealed class FileFormatV4 : FileFormatBase
    {
		/// <summary>
		/// Tells FileFormatBase that this implementation is the version 4 format.
		/// </summary>
		protected override TFileFormatVersion GetVersion()
		{
			return TFileFormatVersion._4;
		}
		/// <summary>
		/// Arc record, code 12: location X and Y, radius, line width, start and end angle, color,
		/// then Selection. ExportEllipticalArc and ExportPie write the same sequence with extra
		/// fields inserted.
		/// </summary>
		protected override void ExportArc(ISchDataSerializer argSerializer, ISchDataObject argObject)
		{
			// A null argObject, or one that is not an arc, fails the as-cast, and the next line
			// leaves before even the record code is written, so the stream gets nothing for it.
			// Every other non-empty export below opens with the same guard.
			ISchDataArc schDataArc = argObject as ISchDataArc;
			if(schDataArc == null)return;
			// The code comes first and ImportArc does not read it back. Whatever reads the stream
			// has to consume the code itself before it calls ImportArc.
			argSerializer.Export_Instruction(12, "RECORD");
			argSerializer.Export_Coord(schDataArc.GetLocation().X, "Location.X");
			argSerializer.Export_Coord(schDataArc.GetLocation().Y, "Location.Y");
			argSerializer.Export_Coord(schDataArc.GetRadius(), "Radius");
			argSerializer.Export_Size(schDataArc.GetLineWidth(), "LineWidth");
			argSerializer.Export_Angle(schDataArc.GetStartAngle(), "StartAngle");
			argSerializer.Export_Angle(schDataArc.GetEndAngle(), "EndAngle");
			argSerializer.Export_Color(schDataArc.GetColor(), "Color");
			// The arc's own selection state is never consulted. A saved arc always carries false
			// here.
			argSerializer.Export_Boolean(false, "Selection");
		}
		/// <summary>
		/// Reads back exactly the fields ExportArc writes, in the same order, and passes each one
		/// to its setter as soon as it has been read.
		/// </summary>
		protected override void ImportArc(ISchDataSerializer argSerializer, ISchDataObject argObject)
		{
			ISchDataArc schDataArc = argObject as ISchDataArc;
			if(schDataArc == null)return;
			// TLocation is a struct. Zeroing X and Y makes it definitely assigned so its fields
			// can be passed by ref, and the zeros are what SetLocation receives if Import_Coord
			// leaves them unchanged.
			TLocation location_;
			location_.X = 0;
			location_.Y = 0;
			argSerializer.Import_Coord(ref location_.X, "Location.X");
			argSerializer.Import_Coord(ref location_.Y, "Location.Y");
			schDataArc.SetLocation(location_);
			// Each local is initialised before its ref call. Because the method receives the
			// variable by reference, whatever value is left in it afterwards, including this
			// starting 0, is what the setter gets.
			int radius_ = 0;
			argSerializer.Import_Coord(ref radius_, "Radius");
			schDataArc.SetRadius(radius_);
			// smGeom is the line width the arc keeps if Import_Size does not overwrite size_.
			TSize size_ = TSize.smGeom;
			argSerializer.Import_Size(ref size_, "LineWidth");
			schDataArc.SetLineWidth(size_);
			double startAngle_ = 0.0;
			argSerializer.Import_Angle(ref startAngle_, "StartAngle");
			schDataArc.SetStartAngle(startAngle_);
			double endAngle_ = 0.0;
			argSerializer.Import_Angle(ref endAngle_, "EndAngle");
			schDataArc.SetEndAngle(endAngle_);
			// Color falls back to 0 when the import call leaves color_ untouched.
			uint color_ = 0U;
			argSerializer.Import_Color(ref color_, "Color");
			schDataArc.SetColor(color_);
			// Selection is read only to keep the read sequence matched to the write sequence. No
			// setter is called, so the arc's selection state never comes from the file.
			bool selection_ = false;
			argSerializer.Import_Boolean(ref selection_, "Selection");
		}
		/// <summary>
		/// Elliptical arc, code 11. The layout matches the arc record, with SecondaryRadius written
		/// straight after Radius.
		/// </summary>
		protected override void ExportEllipticalArc(ISchDataSerializer argSerializer, ISchDataObject argObject)
		{
			ISchDataEllipticalArc schDataEllipticalArc = argObject as ISchDataEllipticalArc;
			if(schDataEllipticalArc == null)return;
			argSerializer.Export_Instruction(11, "RECORD");
			argSerializer.Export_Coord(schDataEllipticalArc.GetLocation().X, "Location.X");
			argSerializer.Export_Coord(schDataEllipticalArc.GetLocation().Y, "Location.Y");
			argSerializer.Export_Coord(schDataEllipticalArc.GetRadius(), "Radius");
			argSerializer.Export_Coord(schDataEllipticalArc.GetSecondaryRadius(), "SecondaryRadius");
			argSerializer.Export_Size(schDataEllipticalArc.GetLineWidth(), "LineWidth");
			argSerializer.Export_Angle(schDataEllipticalArc.GetStartAngle(), "StartAngle");
			argSerializer.Export_Angle(schDataEllipticalArc.GetEndAngle(), "EndAngle");
			argSerializer.Export_Color(schDataEllipticalArc.GetColor(), "Color");
			argSerializer.Export_Boolean(false, "Selection");
		}
		/// <summary>
		/// Mirror of ExportEllipticalArc. The two radii are read and set independently, each
		/// falling back to 0.
		/// </summary>
		protected override void ImportEllipticalArc(ISchDataSerializer argSerializer, ISchDataObject argObject)
		{
			ISchDataEllipticalArc schDataEllipticalArc = argObject as ISchDataEllipticalArc;
			if(schDataEllipticalArc == null)return;
			TLocation location_;
			location_.X = 0;
			location_.Y = 0;
			argSerializer.Import_Coord(ref location_.X, "Location.X");
			argSerializer.Import_Coord(ref location_.Y, "Location.Y");
			schDataEllipticalArc.SetLocation(location_);
			int radius_ = 0;
			argSerializer.Import_Coord(ref radius_, "Radius");
			schDataEllipticalArc.SetRadius(radius_);
			int secondaryRadius_ = 0;
			argSerializer.Import_Coord(ref secondaryRadius_, "SecondaryRadius");
			schDataEllipticalArc.SetSecondaryRadius(secondaryRadius_);
			TSize size_ = TSize.smGeom;
			argSerializer.Import_Size(ref size_, "LineWidth");
			schDataEllipticalArc.SetLineWidth(size_);
			double startAngle_ = 0.0;
			argSerializer.Import_Angle(ref startAngle_, "StartAngle");
			schDataEllipticalArc.SetStartAngle(startAngle_);
			double endAngle_ = 0.0;
			argSerializer.Import_Angle(ref endAngle_, "EndAngle");
			schDataEllipticalArc.SetEndAngle(endAngle_);
			uint color_ = 0U;
			argSerializer.Import_Color(ref color_, "Color");
			schDataEllipticalArc.SetColor(color_);
			bool selection_ = false;
			argSerializer.Import_Boolean(ref selection_, "Selection");
		}
		/// <summary>
		/// Pie, code 9. It writes the arc fields and then adds AreaColor and IsSolid before
		/// Selection, so the fill settings travel alongside the outline.
		/// </summary>
		protected override void ExportPie(ISchDataSerializer argSerializer, ISchDataObject argObject)
		{
			ISchDataPie schDataPie = argObject as ISchDataPie;
			if(schDataPie == null)return;
			argSerializer.Export_Instruction(9, "RECORD");
			argSerializer.Export_Coord(schDataPie.GetLocation().X, "Location.X");
			argSerializer.Export_Coord(schDataPie.GetLocation().Y, "Location.Y");
			argSerializer.Export_Coord(schDataPie.GetRadius(), "Radius");
			argSerializer.Export_Size(schDataPie.GetLineWidth(), "LineWidth");
			argSerializer.Export_Angle(schDataPie.GetStartAngle(), "StartAngle");
			argSerializer.Export_Angle(schDataPie.GetEndAngle(), "EndAngle");
			argSerializer.Export_Color(schDataPie.GetColor(), "Color");
			argSerializer.Export_Color(schDataPie.GetAreaColor(), "AreaColor");
			// IsSolid comes from the object here, unlike Selection, which is fixed at false.
			argSerializer.Export_Boolean(schDataPie.GetIsSolid(), "IsSolid");
			argSerializer.Export_Boolean(false, "Selection");
		}
		/// <summary>
		/// Reads a pie record in the order ExportPie writes it: geometry, outline, angles, both
		/// colors, fill flag, then the discarded Selection.
		/// </summary>
		protected override void ImportPie(ISchDataSerializer argSerializer, ISchDataObject argObject)
		{
			ISchDataPie schDataPie = argObject as ISchDataPie;
			if(schDataPie == null)return;
			TLocation location_;
			location_.X = 0;
			location_.Y = 0;
			argSerializer.Import_Coord(ref location_.X, "Location.X");
			argSerializer.Import_Coord(ref location_.Y, "Location.Y");
			schDataPie.SetLocation(location_);
			int radius_ = 0;
			argSerializer.Import_Coord(ref radius_, "Radius");
			schDataPie.SetRadius(radius_);
			TSize size_ = TSize.smGeom;
			argSerializer.Import_Size(ref size_, "LineWidth");
			schDataPie.SetLineWidth(size_);
			double startAngle_ = 0.0;
			argSerializer.Import_Angle(ref startAngle_, "StartAngle");
			schDataPie.SetStartAngle(startAngle_);
			double endAngle_ = 0.0;
			argSerializer.Import_Angle(ref endAngle_, "EndAngle");
			schDataPie.SetEndAngle(endAngle_);
			uint color_ = 0U;
			argSerializer.Import_Color(ref color_, "Color");
			schDataPie.SetColor(color_);
			uint areaColor_ = 0U;
			argSerializer.Import_Color(ref areaColor_, "AreaColor");
			schDataPie.SetAreaColor(areaColor_);
			// IsSolid starts as true, unlike the other booleans in this method. A pie whose flag
			// is not overwritten by Import_Boolean is therefore set solid, not hollow.
			bool solid_ = true;
			argSerializer.Import_Boolean(ref solid_, "IsSolid");
			schDataPie.SetIsSolid(solid_);
			bool selection_ = false;
			argSerializer.Import_Boolean(ref selection_, "Selection");
		}
		/// <summary>
		/// Ellipse, code 8. It has the elliptical arc's two radii but no angles, plus the pie's
		/// AreaColor and IsSolid.
		/// </summary>
		protected override void ExportEllipse(ISchDataSerializer argSerializer, ISchDataObject argObject)
		{
			ISchDataEllipse schDataEllipse = argObject as ISchDataEllipse;
			if(schDataEllipse == null)return;
			argSerializer.Export_Instruction(8, "RECORD");
			argSerializer.Export_Coord(schDataEllipse.GetLocation().X, "Location.X");
			argSerializer.Export_Coord(schDataEllipse.GetLocation().Y, "Location.Y");
			argSerializer.Export_Coord(schDataEllipse.GetRadius(), "Radius");
			argSerializer.Export_Coord(schDataEllipse.GetSecondaryRadius(), "SecondaryRadius");
			argSerializer.Export_Size(schDataEllipse.GetLineWidth(), "LineWidth");
			argSerializer.Export_Color(schDataEllipse.GetColor(), "Color");
			argSerializer.Export_Color(schDataEllipse.GetAreaColor(), "AreaColor");
			argSerializer.Export_Boolean(schDataEllipse.GetIsSolid(), "IsSolid");
			argSerializer.Export_Boolean(false, "Selection");
		}
		/// <summary>
		/// Reads an ellipse record back. The field order must stay identical to ExportEllipse,
		/// because both sides pass the same names in the same sequence.
		/// </summary>
		protected override void ImportEllipse(ISchDataSerializer argSerializer, ISchDataObject argObject)
		{
			ISchDataEllipse schDataEllipse = argObject as ISchDataEllipse;
			if(schDataEllipse == null)return;
			TLocation location_;
			location_.X = 0;
			location_.Y = 0;
			argSerializer.Import_Coord(ref location_.X, "Location.X");
			argSerializer.Import_Coord(ref location_.Y, "Location.Y");
			schDataEllipse.SetLocation(location_);
			int radius_ = 0;
			argSerializer.Import_Coord(ref radius_, "Radius");
			schDataEllipse.SetRadius(radius_);
			int secondaryRadius_ = 0;
			argSerializer.Import_Coord(ref secondaryRadius_, "SecondaryRadius");
			schDataEllipse.SetSecondaryRadius(secondaryRadius_);
			TSize size_ = TSize.smGeom;
			argSerializer.Import_Size(ref size_, "LineWidth");
			schDataEllipse.SetLineWidth(size_);
			uint color_ = 0U;
			argSerializer.Import_Color(ref color_, "Color");
			schDataEllipse.SetColor(color_);
			uint areaColor_ = 0U;
			argSerializer.Import_Color(ref areaColor_, "AreaColor");
			schDataEllipse.SetAreaColor(areaColor_);
			// Solid is the fallback, as for pies, rectangles and sheet symbols.
			bool solid_ = true;
			argSerializer.Import_Boolean(ref solid_, "IsSolid");
			schDataEllipse.SetIsSolid(solid_);
			bool selection_ = false;
			argSerializer.Import_Boolean(ref selection_, "Selection");
		}
		/// <summary>
		/// Error marker, code 23. It writes only the location, the color and the fixed Selection
		/// flag.
		/// </summary>
		protected override void ExportErrorMarker(ISchDataSerializer argSerializer, ISchDataObject argObject)
		{
			ISchDataErrorMarker schDataErrorMarker = argObject as ISchDataErrorMarker;
			if(schDataErrorMarker == null)return;
			argSerializer.Export_Instruction(23, "RECORD");
			argSerializer.Export_Coord(schDataErrorMarker.GetLocation().X, "Location.X");
			argSerializer.Export_Coord(schDataErrorMarker.GetLocation().Y, "Location.Y");
			argSerializer.Export_Color(schDataErrorMarker.GetColor(), "Color");
			argSerializer.Export_Boolean(false, "Selection");
		}
		/// <summary>
		/// Reads an error marker. Only location and color reach the object, and the Selection value
		/// is discarded.
		/// </summary>
		protected override void ImportErrorMarker(ISchDataSerializer argSerializer, ISchDataObject argObject)
		{
			ISchDataErrorMarker schDataErrorMarker = argObject as ISchDataErrorMarker;
			if(schDataErrorMarker == null)return;
			TLocation location_;
			location_.X = 0;
			location_.Y = 0;
			argSerializer.Import_Coord(ref location_.X, "Location.X");
			argSerializer.Import_Coord(ref location_.Y, "Location.Y");
			schDataErrorMarker.SetLocation(location_);
			uint color_ = 0U;
			argSerializer.Import_Color(ref color_, "Color");
			schDataErrorMarker.SetColor(color_);
			bool selection_ = false;
			argSerializer.Import_Boolean(ref selection_, "Selection");
		}
		/// <summary>
		/// Unlike every other non-empty export here, this one writes no RECORD code: just the
		/// container's location as two coordinates. The container's contents are not written by
		/// this method.
		/// </summary>
		protected override void ExportClipBoard(ISchDataSerializer argSerializer, ISchDataObject argObject)
		{
			ISchDataClipBoardContainer schDataClipBoardContainer = argObject as ISchDataClipBoardContainer;
			if(schDataClipBoardContainer == null)return;
			argSerializer.Export_Coord(schDataClipBoardContainer.GetLocation().X, "Location.X");
			argSerializer.Export_Coord(schDataClipBoardContainer.GetLocation().Y, "Location.Y");
		}
		/// <summary>
		/// Reads back only the two location coordinates that ExportClipBoard writes, leaving
		/// everything else on the container as it was.
		/// </summary>
		protected override void ImportClipBoard(ISchDataSerializer argSerializer, ISchDataObject argObject)
		{
			ISchDataClipBoardContainer schDataClipBoardContainer = argObject as ISchDataClipBoardContainer;
			if(schDataClipBoardContainer == null)return;
			TLocation location_;
			location_.X = 0;
			location_.Y = 0;
			argSerializer.Import_Coord(ref location_.X, "Location.X");
			argSerializer.Import_Coord(ref location_.Y, "Location.Y");
			schDataClipBoardContainer.SetLocation(location_);
		}
		/// <summary>
		/// Pin, code 2. It is the only non-empty record in this class with no Selection field, and
		/// name and designator come last as dynamic strings.
		/// </summary>
		protected override void ExportPin(ISchDataSerializer argSerializer, ISchDataObject argObject)
		{
			ISchDataPin schDataPin = argObject as ISchDataPin;
			if(schDataPin == null)return;
			argSerializer.Export_Instruction(2, "RECORD");
			// The outer-edge symbol is reduced to one boolean: true only for smDot. Any other
			// outer-edge symbol is written as false and cannot be told apart on reading.
			argSerializer.Export_Boolean(schDataPin.GetSymbolOuterEdge() == TIeeeSymbol.smDot, "SymBol_OuterEdge");
			// The inner edge is reduced the same way, keeping only whether the symbol is smClock.
			argSerializer.Export_Boolean(schDataPin.GetSymbolInnerEdge() == TIeeeSymbol.smClock, "SymBol_InnerEdge");
			// The electrical type goes through its own Export_PinElectrical writer rather than
			// being stored as a plain number.
			argSerializer.Export_PinElectrical(schDataPin.GetElectrical(), "Electrical");
			argSerializer.Export_Boolean(schDataPin.GetIsHidden(), "IsHidden");
			argSerializer.Export_Boolean(schDataPin.GetShowName(), "ShowName");
			argSerializer.Export_Boolean(schDataPin.GetShowDesignator(), "ShowDesignator");
			argSerializer.Export_Coord(schDataPin.GetPinLength(), "PinLength");
			argSerializer.Export_Coord(schDataPin.GetLocation().X, "Location.X");
			argSerializer.Export_Coord(schDataPin.GetLocation().Y, "Location.Y");
			// Orientation is limited to the TRotationBy90 steps that Export_RotationBy90 accepts.
			argSerializer.Export_RotationBy90(schDataPin.GetOrientation(), "Orientation");
			argSerializer.Export_Color(schDataPin.GetColor(), "Color");
			argSerializer.Export_DynamicString(schDataPin.GetName(), "Name");
			argSerializer.Export_DynamicString(schDataPin.GetDesignator(), "Designator");
		}
		/// <summary>
		/// Reads a pin record field by field. Two edge flags are expanded back into IEEE symbols,
		/// and the swap id is derived from the designator rather than read.
		/// </summary>
		protected override void ImportPin(ISchDataSerializer argSerializer, ISchDataObject argObject)
		{
			ISchDataPin schDataPin = argObject as ISchDataPin;
			if(schDataPin == null)return;
			bool outerEdge_ = false;
			argSerializer.Import_Boolean(ref outerEdge_, "SymBol_OuterEdge");
			// Only a true flag changes the pin. On false, SetSymbolOuterEdge is not called at all,
			// so an outer-edge symbol the pin already had stays in place instead of being cleared.
			if(outerEdge_)
			{
				schDataPin.SetSymbolOuterEdge(TIeeeSymbol.smDot);
			}
			bool innerEdge_ = false;
			argSerializer.Import_Boolean(ref innerEdge_, "SymBol_InnerEdge");
			// The same one-way rule applies to the inner edge: true sets smClock, and false leaves
			// the existing value alone.
			if(innerEdge_)
			{
				schDataPin.SetSymbolInnerEdge(TIeeeSymbol.smClock);
			}
			// The fallback electrical type is ePinUnspecified from RT_Workspace.
			RT_Workspace.TPinElectrical pinElectrical_ = RT_Workspace.TPinElectrical.ePinUnspecified;
			argSerializer.Import_PinElectrical(ref pinElectrical_, "Electrical");
			schDataPin.SetElectrical(pinElectrical_);
			bool hidden_ = false;
			argSerializer.Import_Boolean(ref hidden_, "IsHidden");
			schDataPin.SetIsHidden(hidden_);
			// ShowName falls back to true while ShowDesignator falls back to false, so the two
			// visibility flags do not share a default.
			bool showName_ = true;
			argSerializer.Import_Boolean(ref showName_, "ShowName");
			schDataPin.SetShowName(showName_);
			bool showDesignator_ = false;
			argSerializer.Import_Boolean(ref showDesignator_, "ShowDesignator");
			schDataPin.SetShowDesignator(showDesignator_);
			// Pin length falls back to 30 coordinate units if Import_Coord does not overwrite it.
			int pinLength_ = 30;
			argSerializer.Import_Coord(ref pinLength_, "PinLength");
			schDataPin.SetPinLength(pinLength_);
			TLocation location_;
			location_.X = 0;
			location_.Y = 0;
			argSerializer.Import_Coord(ref location_.X, "Location.X");
			argSerializer.Import_Coord(ref location_.Y, "Location.Y");
			schDataPin.SetLocation(location_);
			TRotationBy90 rot_ = TRotationBy90.smR0;
			argSerializer.Import_RotationBy90(ref rot_, "Orientation");
			schDataPin.SetOrientation(rot_);
			uint color_ = 0U;
			argSerializer.Import_Color(ref color_, "Color");
			schDataPin.SetColor(color_);
			// Both name and designator fall back to the string "0".
			string name_ = "0";
			argSerializer.Import_DynamicString(ref name_, "Name");
			schDataPin.SetName(name_);
			string designator_ = "0";
			argSerializer.Import_DynamicString(ref designator_, "Designator");
			schDataPin.SetDesignator(designator_);
			// The swap id is not stored in the stream. It is copied from the designator just read,
			// so after import the two always hold the same text.
			schDataPin.SetSwapIdPin(designator_);
		}
		/// <summary>
		/// Port, code 18. Style, IO type and alignment come first, then width, location, the three
		/// colors, the fixed Selection flag and finally the name.
		/// </summary>
		protected override void ExportPort(ISchDataSerializer argSerializer, ISchDataObject argObject)
		{
			ISchDataPort schDataPort = argObject as ISchDataPort;
			if(schDataPort == null)return;
			argSerializer.Export_Instruction(18, "RECORD");
			argSerializer.Export_PortArrowStyle(schDataPort.GetStyle(), "Style");
			argSerializer.Export_PortIO(schDataPort.GetIOType(), "IOType");
			argSerializer.Export_HorizontalAlign(schDataPort.GetAlignment(), "Alignment");
			argSerializer.Export_Coord(schDataPort.GetWidth(), "Width");
			argSerializer.Export_Coord(schDataPort.GetLocation().X, "Location.X");
			argSerializer.Export_Coord(schDataPort.GetLocation().Y, "Location.Y");
			argSerializer.Export_Color(schDataPort.GetColor(), "Color");
			argSerializer.Export_Color(schDataPort.GetAreaColor(), "AreaColor");
			argSerializer.Export_Color(schDataPort.GetTextColor(), "TextColor");
			argSerializer.Export_Boolean(false, "Selection");
			argSerializer.Export_DynamicString(schDataPort.GetName(), "Name");
		}
		/// <summary>
		/// Reads a port record. Style falls back to smNone, IO type to ePortUnspecified and
		/// alignment to smLeft.
		/// </summary>
		protected override void ImportPort(ISchDataSerializer argSerializer, ISchDataObject argObject)
		{
			ISchDataPort schDataPort = argObject as ISchDataPort;
			if(schDataPort == null)return;
			TPortArrowStyle style_ = TPortArrowStyle.smNone;
			argSerializer.Import_PortArrowStyle(ref style_, "Style");
			schDataPort.SetStyle(style_);
			TPortIO portIO_ = TPortIO.ePortUnspecified;
			argSerializer.Import_PortIO(ref portIO_, "IOType");
			schDataPort.SetIOType(portIO_);
			THorizontalAlign horizontaleAlign_ = THorizontalAlign.smLeft;
			argSerializer.Import_HorizontalAlign(ref horizontaleAlign_, "Alignment");
			schDataPort.SetAlignment(horizontaleAlign_);
			// Width falls back to 50 and the name to "Port" when the serializer does not overwrite
			// them.
			int width_ = 50;
			argSerializer.Import_Coord(ref width_, "Width");
			schDataPort.SetWidth(width_);
			TLocation location_;
			location_.X = 0;
			location_.Y = 0;
			argSerializer.Import_Coord(ref location_.X, "Location.X");
			argSerializer.Import_Coord(ref location_.Y, "Location.Y");
			schDataPort.SetLocation(location_);
			uint color_ = 0U;
			argSerializer.Import_Color(ref color_, "Color");
			schDataPort.SetColor(color_);
			uint areaColor_ = 0U;
			argSerializer.Import_Color(ref areaColor_, "AreaColor");
			schDataPort.SetAreaColor(areaColor_);
			uint textColor_ = 0U;
			argSerializer.Import_Color(ref textColor_, "TextColor");
			schDataPort.SetTextColor(textColor_);
			bool selection_ = false;
			argSerializer.Import_Boolean(ref selection_, "Selection");
			string name_ = "Port";
			argSerializer.Import_DynamicString(ref name_, "Name");
			schDataPort.SetName(name_);
		}
		/// <summary>
		/// Junction, code 29. The dot size goes out through Export_Size, the same writer used for
		/// line widths elsewhere.
		/// </summary>
		protected override void ExportJunction(ISchDataSerializer argSerializer, ISchDataObject argObject)
		{
			ISchDataJunction schDataJunction = argObject as ISchDataJunction;
			if(schDataJunction == null)return;
			argSerializer.Export_Instruction(29, "RECORD");
			argSerializer.Export_Coord(schDataJunction.GetLocation().X, "Location.X");
			argSerializer.Export_Coord(schDataJunction.GetLocation().Y, "Location.Y");
			argSerializer.Export_Size(schDataJunction.GetSize(), "Size");
			argSerializer.Export_Color(schDataJunction.GetColor(), "Color");
			argSerializer.Export_Boolean(false, "Selection");
		}
		/// <summary>
		/// Reads a junction record. Its size shares the smGeom fallback used for line widths.
		/// </summary>
		protected override void ImportJunction(ISchDataSerializer argSerializer, ISchDataObject argObject)
		{
			ISchDataJunction schDataJunction = argObject as ISchDataJunction;
			if(schDataJunction == null)return;
			TLocation location_;
			location_.X = 0;
			location_.Y = 0;
			argSerializer.Import_Coord(ref location_.X, "Location.X");
			argSerializer.Import_Coord(ref location_.Y, "Location.Y");
			schDataJunction.SetLocation(location_);
			TSize size_ = TSize.smGeom;
			argSerializer.Import_Size(ref size_, "Size");
			schDataJunction.SetSize(size_);
			uint color_ = 0U;
			argSerializer.Import_Color(ref color_, "Color");
			schDataJunction.SetColor(color_);
			bool selection_ = false;
			argSerializer.Import_Boolean(ref selection_, "Selection");
		}
		/// <summary>
		/// Text label, code 4. ExportSheetSymbolParameters also passes parameter objects here, so
		/// such an object is written only if it passes the ISchDataLabel cast below; if it does
		/// not, the method writes nothing for it.
		/// </summary>
		protected override void ExportLabel(ISchDataSerializer argSerializer, ISchDataObject argObject)
		{
			ISchDataLabel schDataLabel = argObject as ISchDataLabel;
			if(schDataLabel == null)return;
			argSerializer.Export_Instruction(4, "RECORD");
			argSerializer.Export_Coord(schDataLabel.GetLocation().X, "Location.X");
			argSerializer.Export_Coord(schDataLabel.GetLocation().Y, "Location.Y");
			argSerializer.Export_RotationBy90(schDataLabel.GetOrientation(), "Orientation");
			argSerializer.Export_Color(schDataLabel.GetColor(), "Color");
			argSerializer.Export_FontID(schDataLabel.GetFontID(), "FontID");
			argSerializer.Export_Boolean(false, "Selection");
			// The text is taken from GetFormulaText, and ImportLabel hands it back to
			// SetFormulaText.
			argSerializer.Export_DynamicString(schDataLabel.GetFormulaText(), "Text");
		}
		/// <summary>
		/// Reads a label record. FontID falls back to 1, orientation to smR0 and the text to
		/// "Text".
		/// </summary>
		protected override void ImportLabel(ISchDataSerializer argSerializer, ISchDataObject argObject)
		{
			ISchDataLabel schDataLabel = argObject as ISchDataLabel;
			if(schDataLabel == null)return;
			TLocation location_;
			location_.X = 0;
			location_.Y = 0;
			argSerializer.Import_Coord(ref location_.X, "Location.X");
			argSerializer.Import_Coord(ref location_.Y, "Location.Y");
			schDataLabel.SetLocation(location_);
			TRotationBy90 rot_ = TRotationBy90.smR0;
			argSerializer.Import_RotationBy90(ref rot_, "Orientation");
			schDataLabel.SetOrientation(rot_);
			uint color_ = 0U;
			argSerializer.Import_Color(ref color_, "Color");
			schDataLabel.SetColor(color_);
			int fontID_ = 1;
			argSerializer.Import_FontID(ref fontID_, "FontID");
			schDataLabel.SetFontID(fontID_);
			bool selection_ = false;
			argSerializer.Import_Boolean(ref selection_, "Selection");
			string text_ = "Text";
			argSerializer.Import_DynamicString(ref text_, "Text");
			schDataLabel.SetFormulaText(text_);
		}
		/// <summary>
		/// Empty body: a hyperlink contributes nothing to a version 4 stream.
		/// </summary>
		protected override void ExportHyperlink(ISchDataSerializer argSerializer, ISchDataObject argObject)
		{
		}
		/// <summary>
		/// Empty body: no fields are read and the hyperlink object is left unchanged.
		/// </summary>
		protected override void ImportHyperlink(ISchDataSerializer argSerializer, ISchDataObject argObject)
		{
		}
		/// <summary>
		/// Net label, code 25. The layout is field for field the same as a text label; only the
		/// record code differs.
		/// </summary>
		protected override void ExportNetLabel(ISchDataSerializer argSerializer, ISchDataObject argObject)
		{
			ISchDataNetLabel schDataNetLabel = argObject as ISchDataNetLabel;
			if(schDataNetLabel == null)return;
			argSerializer.Export_Instruction(25, "RECORD");
			argSerializer.Export_Coord(schDataNetLabel.GetLocation().X, "Location.X");
			argSerializer.Export_Coord(schDataNetLabel.GetLocation().Y, "Location.Y");
			argSerializer.Export_RotationBy90(schDataNetLabel.GetOrientation(), "Orientation");
			argSerializer.Export_Color(schDataNetLabel.GetColor(), "Color");
			argSerializer.Export_FontID(schDataNetLabel.GetFontID(), "FontID");
			argSerializer.Export_Boolean(false, "Selection");
			argSerializer.Export_DynamicString(schDataNetLabel.GetFormulaText(), "Text");
		}
		/// <summary>
		/// Reads a net label record. It differs from ImportLabel only in its fallback text,
		/// "NetLabel".
		/// </summary>
		protected override void ImportNetLabel(ISchDataSerializer argSerializer, ISchDataObject argObject)
		{
			ISchDataNetLabel schDataNetLabel = argObject as ISchDataNetLabel;
			if(schDataNetLabel == null)return;
			TLocation location_;
			location_.X = 0;
			location_.Y = 0;
			argSerializer.Import_Coord(ref location_.X, "Location.X");
			argSerializer.Import_Coord(ref location_.Y, "Location.Y");
			schDataNetLabel.SetLocation(location_);
			TRotationBy90 rot_ = TRotationBy90.smR0;
			argSerializer.Import_RotationBy90(ref rot_, "Orientation");
			schDataNetLabel.SetOrientation(rot_);
			uint color_ = 0U;
			argSerializer.Import_Color(ref color_, "Color");
			schDataNetLabel.SetColor(color_);
			int fontID_ = 1;
			argSerializer.Import_FontID(ref fontID_, "FontID");
			schDataNetLabel.SetFontID(fontID_);
			bool selection_ = false;
			argSerializer.Import_Boolean(ref selection_, "Selection");
			string text_ = "NetLabel";
			argSerializer.Import_DynamicString(ref text_, "Text");
			schDataNetLabel.SetFormulaText(text_);
		}
		/// <summary>
		/// Sheet file name, code 33. It has the label layout plus IsHidden, placed between
		/// Selection and the text.
		/// </summary>
		protected override void ExportSheetFileName(ISchDataSerializer argSerializer, ISchDataObject argObject)
		{
			ISchDataSheetFileName schDataSheetFileName = argObject as ISchDataSheetFileName;
			if(schDataSheetFileName == null)return;
			argSerializer.Export_Instruction(33, "RECORD");
			argSerializer.Export_Coord(schDataSheetFileName.GetLocation().X, "Location.X");
			argSerializer.Export_Coord(schDataSheetFileName.GetLocation().Y, "Location.Y");
			argSerializer.Export_RotationBy90(schDataSheetFileName.GetOrientation(), "Orientation");
			argSerializer.Export_Color(schDataSheetFileName.GetColor(), "Color");
			argSerializer.Export_FontID(schDataSheetFileName.GetFontID(), "FontID");
			argSerializer.Export_Boolean(false, "Selection");
			argSerializer.Export_Boolean(schDataSheetFileName.GetIsHidden(), "IsHidden");
			argSerializer.Export_DynamicString(schDataSheetFileName.GetFormulaText(), "Text");
		}
		/// <summary>
		/// Reads a sheet file name record. The text falls back to an empty string and IsHidden to
		/// false.
		/// </summary>
		protected override void ImportSheetFileName(ISchDataSerializer argSerializer, ISchDataObject argObject)
		{
			ISchDataSheetFileName schDataSheetFileName = argObject as ISchDataSheetFileName;
			if(schDataSheetFileName == null)return;
			TLocation location_;
			location_.X = 0;
			location_.Y = 0;
			argSerializer.Import_Coord(ref location_.X, "Location.X");
			argSerializer.Import_Coord(ref location_.Y, "Location.Y");
			schDataSheetFileName.SetLocation(location_);
			TRotationBy90 rot_ = TRotationBy90.smR0;
			argSerializer.Import_RotationBy90(ref rot_, "Orientation");
			schDataSheetFileName.SetOrientation(rot_);
			uint color_ = 0U;
			argSerializer.Import_Color(ref color_, "Color");
			schDataSheetFileName.SetColor(color_);
			int fontID_ = 1;
			argSerializer.Import_FontID(ref fontID_, "FontID");
			schDataSheetFileName.SetFontID(fontID_);
			bool selection_ = false;
			argSerializer.Import_Boolean(ref selection_, "Selection");
			bool hidden_ = false;
			argSerializer.Import_Boolean(ref hidden_, "IsHidden");
			schDataSheetFileName.SetIsHidden(hidden_);
			string text_ = string.Empty;
			argSerializer.Import_DynamicString(ref text_, "Text");
			schDataSheetFileName.SetFormulaText(text_);
		}
		/// <summary>
		/// Sheet name, code 32. Its layout is identical to the sheet file name record.
		/// </summary>
		protected override void ExportSheetName(ISchDataSerializer argSerializer, ISchDataObject argObject)
		{
			ISchDataSheetName schDataSheetName = argObject as ISchDataSheetName;
			if(schDataSheetName == null)return;
			argSerializer.Export_Instruction(32, "RECORD");
			argSerializer.Export_Coord(schDataSheetName.GetLocation().X, "Location.X");
			argSerializer.Export_Coord(schDataSheetName.GetLocation().Y, "Location.Y");
			argSerializer.Export_RotationBy90(schDataSheetName.GetOrientation(), "Orientation");
			argSerializer.Export_Color(schDataSheetName.GetColor(), "Color");
			argSerializer.Export_FontID(schDataSheetName.GetFontID(), "FontID");
			argSerializer.Export_Boolean(false, "Selection");
			argSerializer.Export_Boolean(schDataSheetName.GetIsHidden(), "IsHidden");
			argSerializer.Export_DynamicString(schDataSheetName.GetFormulaText(), "Text");
		}
		/// <summary>
		/// Reads a sheet name record in the same order as ImportSheetFileName.
		/// </summary>
		protected override void ImportSheetName(ISchDataSerializer argSerializer, ISchDataObject argObject)
		{
			ISchDataSheetName schDataSheetName = argObject as ISchDataSheetName;
			if(schDataSheetName == null)return;
			TLocation location_;
			location_.X = 0;
			location_.Y = 0;
			argSerializer.Import_Coord(ref location_.X, "Location.X");
			argSerializer.Import_Coord(ref location_.Y, "Location.Y");
			schDataSheetName.SetLocation(location_);
			TRotationBy90 rot_ = TRotationBy90.smR0;
			argSerializer.Import_RotationBy90(ref rot_, "Orientation");
			schDataSheetName.SetOrientation(rot_);
			uint color_ = 0U;
			argSerializer.Import_Color(ref color_, "Color");
			schDataSheetName.SetColor(color_);
			int fontID_ = 1;
			argSerializer.Import_FontID(ref fontID_, "FontID");
			schDataSheetName.SetFontID(fontID_);
			bool selection_ = false;
			argSerializer.Import_Boolean(ref selection_, "Selection");
			bool hidden_ = false;
			argSerializer.Import_Boolean(ref hidden_, "IsHidden");
			schDataSheetName.SetIsHidden(hidden_);
			string text_ = string.Empty;
			argSerializer.Import_DynamicString(ref text_, "Text");
			schDataSheetName.SetFormulaText(text_);
		}
		/// <summary>
		/// A polygon's vertices are written in chunks, one code-7 record per chunk, and each record
		/// repeats the line width, both colors, IsSolid and Selection before its vertices.
		/// </summary>
		protected override void ExportPolygon(ISchDataSerializer argSerializer, ISchDataObject argObject)
		{
			ISchDataPolygon schDataPolygon = argObject as ISchDataPolygon;
			if(schDataPolygon == null)return;
			// A single scratch SchDataVertices is created once and handed to CopyFrom on every
			// pass; ExportToFile then writes whatever it holds.
			SchDataVertices schDataVertices = new SchDataVertices();
			// startIndex begins at 1, and the loop has no entry test, so even a polygon with very
			// few vertices produces exactly one record.
			int startIndex = 1;
			while(true)
			{
				argSerializer.Export_Instruction(7, "RECORD");
				argSerializer.Export_Size(schDataPolygon.GetLineWidth(), "LineWidth");
				argSerializer.Export_Color(schDataPolygon.GetColor(), "Color");
				argSerializer.Export_Color(schDataPolygon.GetAreaColor(), "AreaColor");
				argSerializer.Export_Boolean(schDataPolygon.GetIsSolid(), "IsSolid");
				argSerializer.Export_Boolean(false, "Selection");
				// Each pass asks CopyFrom for 50 vertices beginning at startIndex.
				schDataVertices.CopyFrom(schDataPolygon.GetVertices(), startIndex, 50);
				schDataVertices.ExportToFile(argSerializer);
				// Stepping by 49 rather than 50 makes each chunk begin on the vertex where the
				// previous one ended, so neighbouring records share a joint. With 120 vertices,
				// startIndex runs 1, 50, 99, 148, giving three records.
				startIndex += 49;
				// The stop test runs after writing and re-reads Count() on each pass. In the
				// 120-vertex case, 50 and 99 are below the count, while 148 >= 120 ends the loop.
				if(startIndex >= schDataPolygon.GetVertices().Count())
				{
					break;
				}
			}
		}
		/// <summary>
		/// Reads the style fields of a single code-7 record, then passes the serializer to the
		/// polygon's own vertex list through ImportFromFile with false as its flag.
		/// </summary>
		protected override void ImportPolygon(ISchDataSerializer argSerializer, ISchDataObject argObject)
		{
			ISchDataPolygon schDataPolygon = argObject as ISchDataPolygon;
			if(schDataPolygon == null)return;
			TSize size_ = TSize.smGeom;
			argSerializer.Import_Size(ref size_, "LineWidth");
			schDataPolygon.SetLineWidth(size_);
			uint color_ = 0U;
			argSerializer.Import_Color(ref color_, "Color");
			schDataPolygon.SetColor(color_);
			uint areaColor_ = 0U;
			argSerializer.Import_Color(ref areaColor_, "AreaColor");
			schDataPolygon.SetAreaColor(areaColor_);
			// IsSolid falls back to true, as it does for other filled shapes.
			bool solid_ = true;
			argSerializer.Import_Boolean(ref solid_, "IsSolid");
			schDataPolygon.SetIsSolid(solid_);
			bool selection_ = false;
			argSerializer.Import_Boolean(ref selection_, "Selection");
			schDataPolygon.GetVertices().ImportFromFile(argSerializer, false);
		}
		/// <summary>
		/// Polyline, code 6. The chunking is the same as for polygons, 50 vertices per record with
		/// starts 49 apart, and each record repeats the width, line style, color and Selection.
		/// </summary>
		protected override void ExportPolyline(ISchDataSerializer argSerializer, ISchDataObject argObject)
		{
			ISchDataPolyline schDataPolyline = argObject as ISchDataPolyline;
			if(schDataPolyline == null)return;
			SchDataVertices schDataVertices = new SchDataVertices();
			int startIndex = 1;
			while(true)
			{
				argSerializer.Export_Instruction(6, "RECORD");
				argSerializer.Export_Size(schDataPolyline.GetLineWidth(), "LineWidth");
				// Only line styles that compare below smDotted in TLineStyle's order are kept;
				// smDotted and everything after it are written as smSolid. The test relies on the
				// enum's numeric order, so reordering TLineStyle changes which styles survive.
				TLineStyle lineStyle_ = (schDataPolyline.GetLineStyle() < TLineStyle.smDotted) ? schDataPolyline.GetLineStyle() : TLineStyle.smSolid;
				argSerializer.Export_LineStyle(lineStyle_, "LineStyle");
				argSerializer.Export_Color(schDataPolyline.GetColor(), "Color");
				argSerializer.Export_Boolean(false, "Selection");
				schDataVertices.CopyFrom(schDataPolyline.GetVertices(), startIndex, 50);
				schDataVertices.ExportToFile(argSerializer);
				startIndex += 49;
				if(startIndex >= schDataPolyline.GetVertices().Count())
				{
					break;
				}
			}
		}
		/// <summary>
		/// Reads one polyline record. The line style falls back to smSolid, which is also the value
		/// the export substitutes for styles it does not keep.
		/// </summary>
		protected override void ImportPolyline(ISchDataSerializer argSerializer, ISchDataObject argObject)
		{
			ISchDataPolyline schDataPolyline = argObject as ISchDataPolyline;
			if(schDataPolyline == null)return;
			TSize size_ = TSize.smGeom;
			argSerializer.Import_Size(ref size_, "LineWidth");
			schDataPolyline.SetLineWidth(size_);
			TLineStyle lineStyle_ = TLineStyle.smSolid;
			argSerializer.Import_LineStyle(ref lineStyle_, "LineStyle");
			schDataPolyline.SetLineStyle(lineStyle_);
			uint color_ = 0U;
			argSerializer.Import_Color(ref color_, "Color");
			schDataPolyline.SetColor(color_);
			bool selection_ = false;
			argSerializer.Import_Boolean(ref selection_, "Selection");
			schDataPolyline.GetVertices().ImportFromFile(argSerializer, false);
		}
		/// <summary>
		/// Bezier, code 5. The vertices are chunked like polygons; each record carries only width,
		/// color and Selection, with no fill or line style.
		/// </summary>
		protected override void ExportBezier(ISchDataSerializer argSerializer, ISchDataObject argObject)
		{
			ISchDataBezier schDataBezier = argObject as ISchDataBezier;
			if(schDataBezier == null)return;
			SchDataVertices schDataVertices = new SchDataVertices();
			int startIndex = 1;
			while(true)
			{
				argSerializer.Export_Instruction(5, "RECORD");
				argSerializer.Export_Size(schDataBezier.GetLineWidth(), "LineWidth");
				argSerializer.Export_Color(schDataBezier.GetColor(), "Color");
				argSerializer.Export_Boolean(false, "Selection");
				schDataVertices.CopyFrom(schDataBezier.GetVertices(), startIndex, 50);
				schDataVertices.ExportToFile(argSerializer);
				startIndex += 49;
				if(startIndex >= schDataBezier.GetVertices().Count())
				{
					break;
				}
			}
		}
		/// <summary>
		/// Reads one bezier record's width and color, then its vertices through the curve's vertex
		/// list.
		/// </summary>
		protected override void ImportBezier(ISchDataSerializer argSerializer, ISchDataObject argObject)
		{
			ISchDataBezier schDataBezier = argObject as ISchDataBezier;
			if(schDataBezier == null)return;
			TSize size_ = TSize.smGeom;
			argSerializer.Import_Size(ref size_, "LineWidth");
			schDataBezier.SetLineWidth(size_);
			uint color_ = 0U;
			argSerializer.Import_Color(ref color_, "Color");
			schDataBezier.SetColor(color_);
			bool selection_ = false;
			argSerializer.Import_Boolean(ref selection_, "Selection");
			schDataBezier.GetVertices().ImportFromFile(argSerializer, false);
		}
		/// <summary>
		/// Wire, code 27. It uses the same chunking and the same three style fields as a bezier.
		/// </summary>
		protected override void ExportWire(ISchDataSerializer argSerializer, ISchDataObject argObject)
		{
			ISchDataWire schDataWire = argObject as ISchDataWire;
			if(schDataWire == null)return;
			SchDataVertices schDataVertices = new SchDataVertices();
			int startIndex = 1;
			while(true)
			{
				argSerializer.Export_Instruction(27, "RECORD");
				argSerializer.Export_Size(schDataWire.GetLineWidth(), "LineWidth");
				argSerializer.Export_Color(schDataWire.GetColor(), "Color");
				argSerializer.Export_Boolean(false, "Selection");
				schDataVertices.CopyFrom(schDataWire.GetVertices(), startIndex, 50);
				schDataVertices.ExportToFile(argSerializer);
				startIndex += 49;
				if(startIndex >= schDataWire.GetVertices().Count())
				{
					break;
				}
			}
		}
		/// <summary>
		/// Reads one wire record. The vertex list's ImportFromFile reads the points after the fixed
		/// fields.
		/// </summary>
		protected override void ImportWire(ISchDataSerializer argSerializer, ISchDataObject argObject)
		{
			ISchDataWire schDataWire = argObject as ISchDataWire;
			if(schDataWire == null)return;
			TSize size_ = TSize.smGeom;
			argSerializer.Import_Size(ref size_, "LineWidth");
			schDataWire.SetLineWidth(size_);
			uint color_ = 0U;
			argSerializer.Import_Color(ref color_, "Color");
			schDataWire.SetColor(color_);
			bool selection_ = false;
			argSerializer.Import_Boolean(ref selection_, "Selection");
			schDataWire.GetVertices().ImportFromFile(argSerializer, false);
		}
		/// <summary>
		/// Bus, code 26. The layout and chunking are the same as for wires; only the record code
		/// differs.
		/// </summary>
		protected override void ExportBus(ISchDataSerializer argSerializer, ISchDataObject argObject)
		{
			ISchDataBus schDataBus = argObject as ISchDataBus;
			if(schDataBus == null)return;
			SchDataVertices schDataVertices = new SchDataVertices();
			int startIndex = 1;
			while(true)
			{
				argSerializer.Export_Instruction(26, "RECORD");
				argSerializer.Export_Size(schDataBus.GetLineWidth(), "LineWidth");
				argSerializer.Export_Color(schDataBus.GetColor(), "Color");
				argSerializer.Export_Boolean(false, "Selection");
				schDataVertices.CopyFrom(schDataBus.GetVertices(), startIndex, 50);
				schDataVertices.ExportToFile(argSerializer);
				startIndex += 49;
				if(startIndex >= schDataBus.GetVertices().Count())
				{
					break;
				}
			}
		}
		/// <summary>
		/// Reads one bus record in the same way as ImportWire.
		/// </summary>
		protected override void ImportBus(ISchDataSerializer argSerializer, ISchDataObject argObject)
		{
			ISchDataBus schDataBus = argObject as ISchDataBus;
			if(schDataBus == null)return;
			TSize size_ = TSize.smGeom;
			argSerializer.Import_Size(ref size_, "LineWidth");
			schDataBus.SetLineWidth(size_);
			uint color_ = 0U;
			argSerializer.Import_Color(ref color_, "Color");
			schDataBus.SetColor(color_);
			bool selection_ = false;
			argSerializer.Import_Boolean(ref selection_, "Selection");
			schDataBus.GetVertices().ImportFromFile(argSerializer, false);
		}
		/// <summary>
		/// Parameter, code 36. It has the sheet name layout: location, orientation, color, font,
		/// Selection, IsHidden, then the formula text.
		/// </summary>
		protected override void ExportParameter(ISchDataSerializer argSerializer, ISchDataObject argObject)
		{
			ISchDataParameter schDataParameter = argObject as ISchDataParameter;
			if(schDataParameter == null)return;
			argSerializer.Export_Instruction(36, "RECORD");
			argSerializer.Export_Coord(schDataParameter.GetLocation().X, "Location.X");
			argSerializer.Export_Coord(schDataParameter.GetLocation().Y, "Location.Y");
			argSerializer.Export_RotationBy90(schDataParameter.GetOrientation(), "Orientation");
			argSerializer.Export_Color(schDataParameter.GetColor(), "Color");
			argSerializer.Export_FontID(schDataParameter.GetFontID(), "FontID");
			argSerializer.Export_Boolean(false, "Selection");
			argSerializer.Export_Boolean(schDataParameter.GetIsHidden(), "IsHidden");
			argSerializer.Export_DynamicString(schDataParameter.GetFormulaText(), "Text");
		}
		/// <summary>
		/// Reads a parameter record. The text starts empty, so a parameter whose text field is not
		/// filled in gets an empty formula.
		/// </summary>
		protected override void ImportParameter(ISchDataSerializer argSerializer, ISchDataObject argObject)
		{
			ISchDataParameter schDataParameter = argObject as ISchDataParameter;
			if(schDataParameter == null)return;
			TLocation location_;
			location_.X = 0;
			location_.Y = 0;
			argSerializer.Import_Coord(ref location_.X, "Location.X");
			argSerializer.Import_Coord(ref location_.Y, "Location.Y");
			schDataParameter.SetLocation(location_);
			TRotationBy90 rot_ = TRotationBy90.smR0;
			argSerializer.Import_RotationBy90(ref rot_, "Orientation");
			schDataParameter.SetOrientation(rot_);
			uint color_ = 0U;
			argSerializer.Import_Color(ref color_, "Color");
			schDataParameter.SetColor(color_);
			int fontID_ = 1;
			argSerializer.Import_FontID(ref fontID_, "FontID");
			schDataParameter.SetFontID(fontID_);
			bool selection_ = false;
			argSerializer.Import_Boolean(ref selection_, "Selection");
			bool hidden_ = false;
			argSerializer.Import_Boolean(ref hidden_, "IsHidden");
			schDataParameter.SetIsHidden(hidden_);
			string text_ = string.Empty;
			argSerializer.Import_String(ref text_, "Text");
			schDataParameter.SetFormulaText(text_);
		}
		/// <summary>
		/// Designator, code 34. The layout is identical to the parameter record.
		/// </summary>
		protected override void ExportDesignator(ISchDataSerializer argSerializer, ISchDataObject argObject)
		{
			ISchDataDesignator schDataDesignator = argObject as ISchDataDesignator;
			if(schDataDesignator == null)return;
			argSerializer.Export_Instruction(34, "RECORD");
			argSerializer.Export_Coord(schDataDesignator.GetLocation().X, "Location.X");
			argSerializer.Export_Coord(schDataDesignator.GetLocation().Y, "Location.Y");
			argSerializer.Export_RotationBy90(schDataDesignator.GetOrientation(), "Orientation");
			argSerializer.Export_Color(schDataDesignator.GetColor(), "Color");
			argSerializer.Export_FontID(schDataDesignator.GetFontID(), "FontID");
			argSerializer.Export_Boolean(false, "Selection");
			argSerializer.Export_Boolean(schDataDesignator.GetIsHidden(), "IsHidden");
			argSerializer.Export_DynamicString(schDataDesignator.GetFormulaText(), "Text");
		}
		/// <summary>
		/// Reads a designator record in the same field order as ImportParameter.
		/// </summary>
		protected override void ImportDesignator(ISchDataSerializer argSerializer, ISchDataObject argObject)
		{
			ISchDataDesignator schDataDesignator = argObject as ISchDataDesignator;
			if(schDataDesignator == null)return;
			TLocation location_;
			location_.X = 0;
			location_.Y = 0;
			argSerializer.Import_Coord(ref location_.X, "Location.X");
			argSerializer.Import_Coord(ref location_.Y, "Location.Y");
			schDataDesignator.SetLocation(location_);
			TRotationBy90 rot_ = TRotationBy90.smR0;
			argSerializer.Import_RotationBy90(ref rot_, "Orientation");
			schDataDesignator.SetOrientation(rot_);
			uint color_ = 0U;
			argSerializer.Import_Color(ref color_, "Color");
			schDataDesignator.SetColor(color_);
			int fontID_ = 1;
			argSerializer.Import_FontID(ref fontID_, "FontID");
			schDataDesignator.SetFontID(fontID_);
			bool selection_ = false;
			argSerializer.Import_Boolean(ref selection_, "Selection");
			bool hidden_ = false;
			argSerializer.Import_Boolean(ref hidden_, "IsHidden");
			schDataDesignator.SetIsHidden(hidden_);
			string text_ = string.Empty;
			argSerializer.Import_String(ref text_, "Text");
			schDataDesignator.SetFormulaText(text_);
		}
		/// <summary>
		/// Power object, code 17. Style is written before location, and the formula text comes
		/// last.
		/// </summary>
		protected override void ExportPower(ISchDataSerializer argSerializer, ISchDataObject argObject)
		{
			ISchDataPower schDataPower = argObject as ISchDataPower;
			if(schDataPower == null)return;
			argSerializer.Export_Instruction(17, "RECORD");
			argSerializer.Export_PowerObjectStyle(schDataPower.GetStyle(), "Style");
			argSerializer.Export_Coord(schDataPower.GetLocation().X, "Location.X");
			argSerializer.Export_Coord(schDataPower.GetLocation().Y, "Location.Y");
			argSerializer.Export_RotationBy90(schDataPower.GetOrientation(), "Orientation");
			argSerializer.Export_Color(schDataPower.GetColor(), "Color");
			argSerializer.Export_Boolean(false, "Selection");
			argSerializer.Export_DynamicString(schDataPower.GetFormulaText(), "Text");
		}
		/// <summary>
		/// Reads a power record. Style falls back to smNone and the text to "VCC". One property,
		/// ShowNetName, is computed afterwards rather than read.
		/// </summary>
		protected override void ImportPower(ISchDataSerializer argSerializer, ISchDataObject argObject)
		{
			ISchDataPower schDataPower = argObject as ISchDataPower;
			if(schDataPower == null)return;
			TPowerObjectStyle style_ = TPowerObjectStyle.smNone;
			argSerializer.Import_PowerObjectStyle(ref style_, "Style");
			schDataPower.SetStyle(style_);
			TLocation location_;
			location_.X = 0;
			location_.Y = 0;
			argSerializer.Import_Coord(ref location_.X, "Location.X");
			argSerializer.Import_Coord(ref location_.Y, "Location.Y");
			schDataPower.SetLocation(location_);
			TRotationBy90 rot_ = TRotationBy90.smR0;
			argSerializer.Import_RotationBy90(ref rot_, "Orientation");
			schDataPower.SetOrientation(rot_);
			uint color_ = 0U;
			argSerializer.Import_Color(ref color_, "Color");
			schDataPower.SetColor(color_);
			bool selection_ = false;
			argSerializer.Import_Boolean(ref selection_, "Selection");
			string text_ = "VCC";
			argSerializer.Import_DynamicString(ref text_, "Text");
			schDataPower.SetFormulaText(text_);
			// ShowNetName is not in the stream. It is false when the style belongs to
			// cGroundTypeSet and true for every other style, so ground symbols hide their net name
			// after loading.
			schDataPower.SetShowNetName(!Rt_Schematic.Consts.cGroundTypeSet.Contains(style_));
		}
		/// <summary>
		/// A cross-sheet connector is written with the power layout, record code 17 included.
		/// Anything that is not an ISchDataPower reaches ExportPower as null, fails its cast there,
		/// and nothing is written.
		/// </summary>
		protected override void ExportCrossSheetConnector(ISchDataSerializer argSerializer, ISchDataObject argObject)
		{
			ExportPower(argSerializer, argObject as ISchDataPower);
		}
		/// <summary>
		/// Reads a cross-sheet connector as a power record, including the ShowNetName derivation. A
		/// non-power object passes null and is left untouched.
		/// </summary>
		protected override void ImportCrossSheetConnector(ISchDataSerializer argSerializer, ISchDataObject argObject)
		{
			ImportPower(argSerializer, argObject as ISchDataPower);
		}
		/// <summary>
		/// No-ERC marker, code 22. Only location, color and Selection are stored.
		/// </summary>
		protected override void ExportNoERC(ISchDataSerializer argSerializer, ISchDataObject argObject)
		{
			ISchDataNoERC schDataNoERC = argObject as ISchDataNoERC;
			if(schDataNoERC == null)return;
			argSerializer.Export_Instruction(22, "RECORD");
			argSerializer.Export_Coord(schDataNoERC.GetLocation().X, "Location.X");
			argSerializer.Export_Coord(schDataNoERC.GetLocation().Y, "Location.Y");
			argSerializer.Export_Color(schDataNoERC.GetColor(), "Color");
			argSerializer.Export_Boolean(false, "Selection");
		}
		/// <summary>
		/// Reads location and color, then sets fixed values for every property the record does not
		/// carry.
		/// </summary>
		protected override void ImportNoERC(ISchDataSerializer argSerializer, ISchDataObject argObject)
		{
			ISchDataNoERC schDataNoERC = argObject as ISchDataNoERC;
			if(schDataNoERC == null)return;
			TLocation location_;
			location_.X = 0;
			location_.Y = 0;
			argSerializer.Import_Coord(ref location_.X, "Location.X");
			argSerializer.Import_Coord(ref location_.Y, "Location.Y");
			schDataNoERC.SetLocation(location_);
			uint color_ = 0U;
			argSerializer.Import_Color(ref color_, "Color");
			schDataNoERC.SetColor(color_);
			bool selection_ = false;
			argSerializer.Import_Boolean(ref selection_, "Selection");
			// Orientation, symbol, activity and suppression are not read from the stream. Every
			// imported marker ends up at smR90 with the cross symbol, active, suppressing all
			// connection pairs and every error kind in cErrorKindSetCanSuppress.
			schDataNoERC.SetOrientation(TRotationBy90.smR90);
			schDataNoERC.SetSymbol(TNoERCSymbol.smCross);
			schDataNoERC.SetIsActive(true);
			schDataNoERC.SetSuppressAll(true);
			schDataNoERC.GetConnectionPairsToSuppress().SetValueToAll(true);
			// A fresh TErrorKindSet is built from the constant set and passed by ref, so the
			// marker receives its own set object rather than the constant passed to the
			// constructor.
			RT_Workspace.TErrorKindSet errorKindSet_ = new RT_Workspace.TErrorKindSet(RT_Workspace.Consts.cErrorKindSetCanSuppress);
			schDataNoERC.SetErrorKindSetToSuppress(ref errorKindSet_);
		}
		/// <summary>
		/// Rectangle, code 14. Location and opposite corner are written as four coordinates; unlike
		/// the pie and ellipse records, Selection comes before IsSolid.
		/// </summary>
		protected override void ExportRectangle(ISchDataSerializer argSerializer, ISchDataObject argObject)
		{
			ISchDataRectangle schDataRectangle = argObject as ISchDataRectangle;
			if(schDataRectangle == null)return;
			argSerializer.Export_Instruction(14, "RECORD");
			argSerializer.Export_Coord(schDataRectangle.GetLocation().X, "Location.X");
			argSerializer.Export_Coord(schDataRectangle.GetLocation().Y, "Location.Y");
			argSerializer.Export_Coord(schDataRectangle.GetCorner().X, "Corner.X");
			argSerializer.Export_Coord(schDataRectangle.GetCorner().Y, "Corner.Y");
			argSerializer.Export_Size(schDataRectangle.GetLineWidth(), "LineWidth");
			argSerializer.Export_Color(schDataRectangle.GetColor(), "Color");
			argSerializer.Export_Color(schDataRectangle.GetAreaColor(), "AreaColor");
			argSerializer.Export_Boolean(false, "Selection");
			argSerializer.Export_Boolean(schDataRectangle.GetIsSolid(), "IsSolid");
		}
		/// <summary>
		/// Reads a rectangle record. Both points fall back to the origin, and IsSolid falls back to
		/// true.
		/// </summary>
		protected override void ImportRectangle(ISchDataSerializer argSerializer, ISchDataObject argObject)
		{
			ISchDataRectangle schDataRectangle = argObject as ISchDataRectangle;
			if(schDataRectangle == null)return;
			TLocation location_;
			location_.X = 0;
			location_.Y = 0;
			argSerializer.Import_Coord(ref location_.X, "Location.X");
			argSerializer.Import_Coord(ref location_.Y, "Location.Y");
			schDataRectangle.SetLocation(location_);
			TLocation corner_;
			corner_.X = 0;
			corner_.Y = 0;
			argSerializer.Import_Coord(ref corner_.X, "Corner.X");
			argSerializer.Import_Coord(ref corner_.Y, "Corner.Y");
			schDataRectangle.SetCorner(corner_);
			TSize size_ = TSize.smGeom;
			argSerializer.Import_Size(ref size_, "LineWidth");
			schDataRectangle.SetLineWidth(size_);
			uint color_ = 0U;
			argSerializer.Import_Color(ref color_, "Color");
			schDataRectangle.SetColor(color_);
			uint areaColor_ = 0U;
			argSerializer.Import_Color(ref areaColor_, "AreaColor");
			schDataRectangle.SetAreaColor(areaColor_);
			bool selection_ = false;
			argSerializer.Import_Boolean(ref selection_, "Selection");
			bool solid_ = true;
			argSerializer.Import_Boolean(ref solid_, "IsSolid");
			schDataRectangle.SetIsSolid(solid_);
		}
		/// <summary>
		/// Rounded rectangle, code 10. It writes the rectangle's two points plus separate X and Y
		/// corner radii, placed before the line width.
		/// </summary>
		protected override void ExportRoundRectangle(ISchDataSerializer argSerializer, ISchDataObject argObject)
		{
			ISchDataRoundRectangle schDataRoundRectangle = argObject as ISchDataRoundRectangle;
			if(schDataRoundRectangle == null)return;
			argSerializer.Export_Instruction(10, "RECORD");
			argSerializer.Export_Coord(schDataRoundRectangle.GetLocation().X, "Location.X");
			argSerializer.Export_Coord(schDataRoundRectangle.GetLocation().Y, "Location.Y");
			argSerializer.Export_Coord(schDataRoundRectangle.GetCorner().X, "Corner.X");
			argSerializer.Export_Coord(schDataRoundRectangle.GetCorner().Y, "Corner.Y");
			argSerializer.Export_Coord(schDataRoundRectangle.GetCornerXRadius(), "CornerXRadius");
			argSerializer.Export_Coord(schDataRoundRectangle.GetCornerYRadius(), "CornerYRadius");
			argSerializer.Export_Size(schDataRoundRectangle.GetLineWidth(), "LineWidth");
			argSerializer.Export_Color(schDataRoundRectangle.GetColor(), "Color");
			argSerializer.Export_Color(schDataRoundRectangle.GetAreaColor(), "AreaColor");
			argSerializer.Export_Boolean(false, "Selection");
			argSerializer.Export_Boolean(schDataRoundRectangle.GetIsSolid(), "IsSolid");
		}
		/// <summary>
		/// Reads a rounded rectangle record. The field order matches ExportRoundRectangle, with
		/// IsSolid last.
		/// </summary>
		protected override void ImportRoundRectangle(ISchDataSerializer argSerializer, ISchDataObject argObject)
		{
			ISchDataRoundRectangle schDataRoundRectangle = argObject as ISchDataRoundRectangle;
			if(schDataRoundRectangle == null)return;
			TLocation location_;
			location_.X = 0;
			location_.Y = 0;
			argSerializer.Import_Coord(ref location_.X, "Location.X");
			argSerializer.Import_Coord(ref location_.Y, "Location.Y");
			schDataRoundRectangle.SetLocation(location_);
			TLocation corner_;
			corner_.X = 0;
			corner_.Y = 0;
			argSerializer.Import_Coord(ref corner_.X, "Corner.X");
			argSerializer.Import_Coord(ref corner_.Y, "Corner.Y");
			schDataRoundRectangle.SetCorner(corner_);
			// Each corner radius falls back to 20 coordinate units when the serializer does not
			// overwrite it.
			int cornerXRadius_ = 20;
			argSerializer.Import_Coord(ref cornerXRadius_, "CornerXRadius");
			schDataRoundRectangle.SetCornerXRadius(cornerXRadius_);
			int cornerYRadius_ = 20;
			argSerializer.Import_Coord(ref cornerYRadius_, "CornerYRadius");
			schDataRoundRectangle.SetCornerYRadius(cornerYRadius_);
			TSize size_ = TSize.smGeom;
			argSerializer.Import_Size(ref size_, "LineWidth");
			schDataRoundRectangle.SetLineWidth(size_);
			uint color_ = 0U;
			argSerializer.Import_Color(ref color_, "Color");
			schDataRoundRectangle.SetColor(color_);
			uint areaColor_ = 0U;
			argSerializer.Import_Color(ref areaColor_, "AreaColor");
			schDataRoundRectangle.SetAreaColor(areaColor_);
			bool selection_ = false;
			argSerializer.Import_Boolean(ref selection_, "Selection");
			bool solid_ = true;
			argSerializer.Import_Boolean(ref solid_, "IsSolid");
			schDataRoundRectangle.SetIsSolid(solid_);
		}
		/// <summary>
		/// Image, code 30. After the bounding points, width, color, Selection and IsSolid, it
		/// writes KeepAspect and then the image's file name as a dynamic string.
		/// </summary>
		protected override void ExportImage(ISchDataSerializer argSerializer, ISchDataObject argObject)
		{
			ISchDataImage schDataImage = argObject as ISchDataImage;
			if(schDataImage == null)return;
			argSerializer.Export_Instruction(30, "RECORD");
			argSerializer.Export_Coord(schDataImage.GetLocation().X, "Location.X");
			argSerializer.Export_Coord(schDataImage.GetLocation().Y, "Location.Y");
			argSerializer.Export_Coord(schDataImage.GetCorner().X, "Corner.X");
			argSerializer.Export_Coord(schDataImage.GetCorner().Y, "Corner.Y");
			argSerializer.Export_Size(schDataImage.GetLineWidth(), "LineWidth");
			argSerializer.Export_Color(schDataImage.GetColor(), "Color");
			argSerializer.Export_Boolean(false, "Selection");
			argSerializer.Export_Boolean(schDataImage.GetIsSolid(), "IsSolid");
			argSerializer.Export_Boolean(schDataImage.GetKeepAspect(), "KeepAspect");
			argSerializer.Export_DynamicString(schDataImage.GetFileName(), "FileName");
		}
		/// <summary>
		/// Reads an image record. KeepAspect falls back to false, IsSolid to true and the file name
		/// to an empty string.
		/// </summary>
		protected override void ImportImage(ISchDataSerializer argSerializer, ISchDataObject argObject)
		{
			ISchDataImage schDataImage = argObject as ISchDataImage;
			if(schDataImage == null)return;
			TLocation location_;
			location_.X = 0;
			location_.Y = 0;
			argSerializer.Import_Coord(ref location_.X, "Location.X");
			argSerializer.Import_Coord(ref location_.Y, "Location.Y");
			schDataImage.SetLocation(location_);
			TLocation corner_;
			corner_.X = 0;
			corner_.Y = 0;
			argSerializer.Import_Coord(ref corner_.X, "Corner.X");
			argSerializer.Import_Coord(ref corner_.Y, "Corner.Y");
			schDataImage.SetCorner(corner_);
			TSize size_ = TSize.smGeom;
			argSerializer.Import_Size(ref size_, "LineWidth");
			schDataImage.SetLineWidth(size_);
			uint color_ = 0U;
			argSerializer.Import_Color(ref color_, "Color");
			schDataImage.SetColor(color_);
			bool selection_ = false;
			argSerializer.Import_Boolean(ref selection_, "Selection");
			bool solid_ = true;
			argSerializer.Import_Boolean(ref solid_, "IsSolid");
			schDataImage.SetIsSolid(solid_);
			bool keepAspect_ = false;
			argSerializer.Import_Boolean(ref keepAspect_, "KeepAspect");
			schDataImage.SetKeepAspect(keepAspect_);
			string fileName_ = string.Empty;
			argSerializer.Import_DynamicString(ref fileName_, "FileName");
			schDataImage.SetFileName(fileName_);
		}
		/// <summary>
		/// Line, code 13. It has two endpoints, width, line style and color, and it keeps line
		/// styles with the same smDotted cut-off used for polylines.
		/// </summary>
		protected override void ExportLine(ISchDataSerializer argSerializer, ISchDataObject argObject)
		{
			ISchDataLine schDataLine = argObject as ISchDataLine;
			if(schDataLine == null)return;
			argSerializer.Export_Instruction(13, "RECORD");
			argSerializer.Export_Coord(schDataLine.GetLocation().X, "Location.X");
			argSerializer.Export_Coord(schDataLine.GetLocation().Y, "Location.Y");
			argSerializer.Export_Coord(schDataLine.GetCorner().X, "Corner.X");
			argSerializer.Export_Coord(schDataLine.GetCorner().Y, "Corner.Y");
			argSerializer.Export_Size(schDataLine.GetLineWidth(), "LineWidth");
			// Same clamp as ExportPolyline: a style at or after smDotted in enum order is written
			// as smSolid.
			TLineStyle lineStyle_ = (schDataLine.GetLineStyle() < TLineStyle.smDotted) ? schDataLine.GetLineStyle() : TLineStyle.smSolid;
			argSerializer.Export_LineStyle(lineStyle_, "LineStyle");
			argSerializer.Export_Color(schDataLine.GetColor(), "Color");
			argSerializer.Export_Boolean(false, "Selection");
		}
		/// <summary>
		/// Reads a line record. The style falls back to smSolid.
		/// </summary>
		protected override void ImportLine(ISchDataSerializer argSerializer, ISchDataObject argObject)
		{
			ISchDataLine schDataLine = argObject as ISchDataLine;
			if(schDataLine == null)return;
			TLocation location_;
			location_.X = 0;
			location_.Y = 0;
			argSerializer.Import_Coord(ref location_.X, "Location.X");
			argSerializer.Import_Coord(ref location_.Y, "Location.Y");
			schDataLine.SetLocation(location_);
			TLocation corner_;
			corner_.X = 0;
			corner_.Y = 0;
			argSerializer.Import_Coord(ref corner_.X, "Corner.X");
			argSerializer.Import_Coord(ref corner_.Y, "Corner.Y");
			schDataLine.SetCorner(corner_);
			TSize size_ = TSize.smGeom;
			argSerializer.Import_Size(ref size_, "LineWidth");
			schDataLine.SetLineWidth(size_);
			TLineStyle lineStyle_ = TLineStyle.smSolid;
			argSerializer.Import_LineStyle(ref lineStyle_, "LineStyle");
			schDataLine.SetLineStyle(lineStyle_);
			uint color_ = 0U;
			argSerializer.Import_Color(ref color_, "Color");
			schDataLine.SetColor(color_);
			bool selection_ = false;
			argSerializer.Import_Boolean(ref selection_, "Selection");
		}
		/// <summary>
		/// Bus entry, code 37. It writes two endpoints, width, color and Selection, with no line
		/// style.
		/// </summary>
		protected override void ExportBusEntry(ISchDataSerializer argSerializer, ISchDataObject argObject)
		{
			ISchDataBusEntry schDataBusEntry = argObject as ISchDataBusEntry;
			if(schDataBusEntry == null)return;
			argSerializer.Export_Instruction(37, "RECORD");
			argSerializer.Export_Coord(schDataBusEntry.GetLocation().X, "Location.X");
			argSerializer.Export_Coord(schDataBusEntry.GetLocation().Y, "Location.Y");
			argSerializer.Export_Coord(schDataBusEntry.GetCorner().X, "Corner.X");
			argSerializer.Export_Coord(schDataBusEntry.GetCorner().Y, "Corner.Y");
			argSerializer.Export_Size(schDataBusEntry.GetLineWidth(), "LineWidth");
			argSerializer.Export_Color(schDataBusEntry.GetColor(), "Color");
			argSerializer.Export_Boolean(false, "Selection");
		}
		/// <summary>
		/// Reads a bus entry record, with both endpoints falling back to the origin.
		/// </summary>
		protected override void ImportBusEntry(ISchDataSerializer argSerializer, ISchDataObject argObject)
		{
			ISchDataBusEntry schDataBusEntry = argObject as ISchDataBusEntry;
			if(schDataBusEntry == null)return;
			TLocation location_;
			location_.X = 0;
			location_.Y = 0;
			argSerializer.Import_Coord(ref location_.X, "Location.X");
			argSerializer.Import_Coord(ref location_.Y, "Location.Y");
			schDataBusEntry.SetLocation(location_);
			TLocation corner_;
			corner_.X = 0;
			corner_.Y = 0;
			argSerializer.Import_Coord(ref corner_.X, "Corner.X");
			argSerializer.Import_Coord(ref corner_.Y, "Corner.Y");
			schDataBusEntry.SetCorner(corner_);
			TSize size_ = TSize.smGeom;
			argSerializer.Import_Size(ref size_, "LineWidth");
			schDataBusEntry.SetLineWidth(size_);
			uint color_ = 0U;
			argSerializer.Import_Color(ref color_, "Color");
			schDataBusEntry.SetColor(color_);
			bool selection_ = false;
			argSerializer.Import_Boolean(ref selection_, "Selection");
		}
		/// <summary>
		/// Task holder, code 40. Process and InstanceName go first as plain strings, Selection
		/// comes before the three colors, and the body text goes through Export_Text.
		/// </summary>
		protected override void ExportTaskHolder(ISchDataSerializer argSerializer, ISchDataObject argObject)
		{
			ISchDataTaskHolder schDataTaskHolder = argObject as ISchDataTaskHolder;
			if(schDataTaskHolder == null)return;
			argSerializer.Export_Instruction(40, "RECORD");
			argSerializer.Export_String(schDataTaskHolder.GetProcess(), "Process");
			argSerializer.Export_String(schDataTaskHolder.GetInstanceName(), "InstanceName");
			argSerializer.Export_Coord(schDataTaskHolder.GetLocation().X, "Location.X");
			argSerializer.Export_Coord(schDataTaskHolder.GetLocation().Y, "Location.Y");
			argSerializer.Export_Boolean(false, "Selection");
			argSerializer.Export_Color(schDataTaskHolder.GetColor(), "Color");
			argSerializer.Export_Color(schDataTaskHolder.GetAreaColor(), "AreaColor");
			argSerializer.Export_Color(schDataTaskHolder.GetNameColor(), "NameColor");
			argSerializer.Export_Text(schDataTaskHolder.GetText(), "Text");
		}
		/// <summary>
		/// Reads a task holder record in the same order. Selection sits between the location and
		/// the colors here too, so moving either side's Selection call would put the two sequences
		/// out of step.
		/// </summary>
		protected override void ImportTaskHolder(ISchDataSerializer argSerializer, ISchDataObject argObject)
		{
			ISchDataTaskHolder schDataTaskHolder = argObject as ISchDataTaskHolder;
			if(schDataTaskHolder == null)return;
			string process_ = string.Empty;
			argSerializer.Import_String(ref process_, "Process");
			schDataTaskHolder.SetProcess(process_);
			string instanceName_ = string.Empty;
			argSerializer.Import_String(ref instanceName_, "InstanceName");
			schDataTaskHolder.SetInstanceName(instanceName_);
			TLocation location_;
			location_.X = 0;
			location_.Y = 0;
			argSerializer.Import_Coord(ref location_.X, "Location.X");
			argSerializer.Import_Coord(ref location_.Y, "Location.Y");
			schDataTaskHolder.SetLocation(location_);
			bool selection_ = false;
			argSerializer.Import_Boolean(ref selection_, "Selection");
			uint color_ = 0U;
			argSerializer.Import_Color(ref color_, "Color");
			schDataTaskHolder.SetColor(color_);
			uint areaColor_ = 0U;
			argSerializer.Import_Color(ref areaColor_, "AreaColor");
			schDataTaskHolder.SetAreaColor(areaColor_);
			uint nameColor_ = 0U;
			argSerializer.Import_Color(ref nameColor_, "NameColor");
			schDataTaskHolder.SetNameColor(nameColor_);
			string text_ = string.Empty;
			// Import_Text is the reading counterpart of the Export_Text call used for the body.
			argSerializer.Import_Text(ref text_, "Text");
			schDataTaskHolder.SetText(text_);
		}
		/// <summary>
		/// Text frame, code 28. After the geometry and three colors, it writes the font, four
		/// display flags with the alignment between them, Selection, and finally the text through
		/// Export_Text.
		/// </summary>
		protected override void ExportTextFrame(ISchDataSerializer argSerializer, ISchDataObject argObject)
		{
			ISchDataTextFrame schDataTextFrame = argObject as ISchDataTextFrame;
			if(schDataTextFrame == null)return;
			argSerializer.Export_Instruction(28, "RECORD");
			argSerializer.Export_Coord(schDataTextFrame.GetLocation().X, "Location.X");
			argSerializer.Export_Coord(schDataTextFrame.GetLocation().Y, "Location.Y");
			argSerializer.Export_Coord(schDataTextFrame.GetCorner().X, "Corner.X");
			argSerializer.Export_Coord(schDataTextFrame.GetCorner().Y, "Corner.Y");
			argSerializer.Export_Size(schDataTextFrame.GetLineWidth(), "LineWidth");
			argSerializer.Export_Color(schDataTextFrame.GetColor(), "Color");
			argSerializer.Export_Color(schDataTextFrame.GetAreaColor(), "AreaColor");
			argSerializer.Export_Color(schDataTextFrame.GetTextColor(), "TextColor");
			argSerializer.Export_FontID(schDataTextFrame.GetFontID(), "FontID");
			argSerializer.Export_Boolean(schDataTextFrame.GetIsSolid(), "IsSolid");
			argSerializer.Export_Boolean(schDataTextFrame.GetShowBorder(), "ShowBorder");
			argSerializer.Export_HorizontalAlign(schDataTextFrame.GetAlignment(), "Alignment");
			argSerializer.Export_Boolean(schDataTextFrame.GetWordWrap(), "WordWrap");
			argSerializer.Export_Boolean(schDataTextFrame.GetClipToRect(), "ClipToRect");
			argSerializer.Export_Boolean(false, "Selection");
			argSerializer.Export_Text(schDataTextFrame.GetText(), "Text");
		}
		/// <summary>
		/// Reads a text frame record. The fallbacks are: alignment smCenter, WordWrap and
		/// ClipToRect true, ShowBorder false, IsSolid true, FontID 1.
		/// </summary>
		protected override void ImportTextFrame(ISchDataSerializer argSerializer, ISchDataObject argObject)
		{
			ISchDataTextFrame schDataTextFrame = argObject as ISchDataTextFrame;
			if(schDataTextFrame == null)return;
			TLocation location_;
			location_.X = 0;
			location_.Y = 0;
			argSerializer.Import_Coord(ref location_.X, "Location.X");
			argSerializer.Import_Coord(ref location_.Y, "Location.Y");
			schDataTextFrame.SetLocation(location_);
			TLocation corner_;
			corner_.X = 0;
			corner_.Y = 0;
			argSerializer.Import_Coord(ref corner_.X, "Corner.X");
			argSerializer.Import_Coord(ref corner_.Y, "Corner.Y");
			schDataTextFrame.SetCorner(corner_);
			TSize size_ = TSize.smGeom;
			argSerializer.Import_Size(ref size_, "LineWidth");
			schDataTextFrame.SetLineWidth(size_);
			uint color_ = 0U;
			argSerializer.Import_Color(ref color_, "Color");
			schDataTextFrame.SetColor(color_);
			uint areaColor_ = 0U;
			argSerializer.Import_Color(ref areaColor_, "AreaColor");
			schDataTextFrame.SetAreaColor(areaColor_);
			uint textColor_ = 0U;
			argSerializer.Import_Color(ref textColor_, "TextColor");
			schDataTextFrame.SetTextColor(textColor_);
			int fontID_ = 1;
			argSerializer.Import_FontID(ref fontID_, "FontID");
			schDataTextFrame.SetFontID(fontID_);
			bool solid_ = true;
			argSerializer.Import_Boolean(ref solid_, "IsSolid");
			schDataTextFrame.SetIsSolid(solid_);
			bool border_ = false;
			argSerializer.Import_Boolean(ref border_, "ShowBorder");
			schDataTextFrame.SetShowBorder(border_);
			THorizontalAlign horizontaleAlign_ = THorizontalAlign.smCenter;
			argSerializer.Import_HorizontalAlign(ref horizontaleAlign_, "Alignment");
			schDataTextFrame.SetAlignment(horizontaleAlign_);
			bool wordWrap_ = true;
			argSerializer.Import_Boolean(ref wordWrap_, "WordWrap");
			schDataTextFrame.SetWordWrap(wordWrap_);
			bool clipToRect_ = true;
			argSerializer.Import_Boolean(ref clipToRect_, "ClipToRect");
			schDataTextFrame.SetClipToRect(clipToRect_);
			bool selection_ = false;
			argSerializer.Import_Boolean(ref selection_, "Selection");
			string text_ = string.Empty;
			argSerializer.Import_Text(ref text_, "Text");
			schDataTextFrame.SetText(text_);
		}
		/// <summary>
		/// Sheet entry, code 16. IO type, style and side come first, and the distance from the top
		/// is stored scaled down.
		/// </summary>
		protected override void ExportSheetEntry(ISchDataSerializer argSerializer, ISchDataObject argObject)
		{
			ISchDataSheetEntry schDataSheetEntry = argObject as ISchDataSheetEntry;
			if(schDataSheetEntry == null)return;
			argSerializer.Export_Instruction(16, "RECORD");
			argSerializer.Export_PortIO(schDataSheetEntry.GetIOType(), "IOType");
			argSerializer.Export_PortArrowStyle(schDataSheetEntry.GetStyle(), "Style");
			argSerializer.Export_LeftRightSide(schDataSheetEntry.GetSide(), "Side");
			// DistanceFromTop is divided by 10 with integer division, which drops the remainder:
			// 57 is written as 5, and -57 as -5, since C# truncates toward zero.
			argSerializer.Export_Coord(schDataSheetEntry.GetDistanceFromTop() / 10, "DistanceFromTop");
			argSerializer.Export_Color(schDataSheetEntry.GetColor(), "Color");
			argSerializer.Export_Color(schDataSheetEntry.GetAreaColor(), "AreaColor");
			argSerializer.Export_Color(schDataSheetEntry.GetTextColor(), "TextColor");
			argSerializer.Export_Boolean(false, "Selection");
			argSerializer.Export_DynamicString(schDataSheetEntry.GetName(), "Name");
		}
		/// <summary>
		/// Reads a sheet entry record and scales the distance back up. Side falls back to smLeft
		/// and the name to "0".
		/// </summary>
		protected override void ImportSheetEntry(ISchDataSerializer argSerializer, ISchDataObject argObject)
		{
			ISchDataSheetEntry schDataSheetEntry = argObject as ISchDataSheetEntry;
			if(schDataSheetEntry == null)return;
			TPortIO portIO_ = TPortIO.ePortUnspecified;
			argSerializer.Import_PortIO(ref portIO_, "IOType");
			schDataSheetEntry.SetIOType(portIO_);
			TPortArrowStyle style_ = TPortArrowStyle.smNone;
			argSerializer.Import_PortArrowStyle(ref style_, "Style");
			schDataSheetEntry.SetStyle(style_);
			TLeftRightSide side_ = TLeftRightSide.smLeft;
			argSerializer.Import_LeftRightSide(ref side_, "Side");
			schDataSheetEntry.SetSide(side_);
			int distanceFromTop_ = 0;
			argSerializer.Import_Coord(ref distanceFromTop_, "DistanceFromTop");
			// Multiplying by 10 restores the model's units, but only to a multiple of 10: the 57
			// from the export example comes back as 50.
			schDataSheetEntry.SetDistanceFromTop(distanceFromTop_ * 10);
			uint color_ = 0U;
			argSerializer.Import_Color(ref color_, "Color");
			schDataSheetEntry.SetColor(color_);
			uint areaColor_ = 0U;
			argSerializer.Import_Color(ref areaColor_, "AreaColor");
			schDataSheetEntry.SetAreaColor(areaColor_);
			uint textColor_ = 0U;
			argSerializer.Import_Color(ref textColor_, "TextColor");
			schDataSheetEntry.SetTextColor(textColor_);
			bool selection_ = false;
			argSerializer.Import_Boolean(ref selection_, "Selection");
			string name_ = "0";
			argSerializer.Import_DynamicString(ref name_, "Name");
			schDataSheetEntry.SetName(name_);
		}
		/// <summary>
		/// Empty body: harness entries are not written in this format.
		/// </summary>
		protected override void ExportHarnessEntry(ISchDataSerializer argSerializer, ISchDataObject argObject)
		{
		}
		/// <summary>
		/// Empty body: nothing is read and the harness entry keeps its current values.
		/// </summary>
		protected override void ImportHarnessEntry(ISchDataSerializer argSerializer, ISchDataObject argObject)
		{
		}
		/// <summary>
		/// IEEE symbol, code 3. The symbol kind, location, scale factor, orientation, width, color
		/// and Selection are written in that order.
		/// </summary>
		protected override void ExportSymbol(ISchDataSerializer argSerializer, ISchDataObject argObject)
		{
			ISchDataSymbol schDataSymbol = argObject as ISchDataSymbol;
			if(schDataSymbol == null)return;
			argSerializer.Export_Instruction(3, "RECORD");
			TIeeeSymbol ieeeSymbol_ = schDataSymbol.GetSymbol();
			// The three NoLogic symbols, input, output and bidirectional, are all written as
			// smNone, so after a round trip they come back as smNone. Every other symbol is
			// written unchanged.
			ieeeSymbol_ = ((ieeeSymbol_ == TIeeeSymbol.smNoLogicInput || ieeeSymbol_ == TIeeeSymbol.smNoLogicOutput || ieeeSymbol_ == TIeeeSymbol.smNoLogicBidirectional) ? TIeeeSymbol.smNone : ieeeSymbol_);
			argSerializer.Export_IeeeSymbol(ieeeSymbol_, "Symbol");
			argSerializer.Export_Coord(schDataSymbol.GetLocation().X, "Location.X");
			argSerializer.Export_Coord(schDataSymbol.GetLocation().Y, "Location.Y");
			// The scale factor goes through Export_Coord, so it is stored like a coordinate value.
			argSerializer.Export_Coord(schDataSymbol.GetScaleFactor(), "ScaleFactor");
			argSerializer.Export_RotationBy90(schDataSymbol.GetOrientation(), "Orientation");
			argSerializer.Export_Size(schDataSymbol.GetLineWidth(), "LineWidth");
			argSerializer.Export_Color(schDataSymbol.GetColor(), "Color");
			argSerializer.Export_Boolean(false, "Selection");
		}
		/// <summary>
		/// Reads a symbol record. The symbol falls back to smNone and the scale factor to 0.
		/// </summary>
		protected override void ImportSymbol(ISchDataSerializer argSerializer, ISchDataObject argObject)
		{
			ISchDataSymbol schDataSymbol = argObject as ISchDataSymbol;
			if(schDataSymbol == null)return;
			TIeeeSymbol ieeeSymbol_ = TIeeeSymbol.smNone;
			argSerializer.Import_IeeeSymbol(ref ieeeSymbol_, "Symbol");
			schDataSymbol.SetSymbol(ieeeSymbol_);
			TLocation location_;
			location_.X = 0;
			location_.Y = 0;
			argSerializer.Import_Coord(ref location_.X, "Location.X");
			argSerializer.Import_Coord(ref location_.Y, "Location.Y");
			schDataSymbol.SetLocation(location_);
			int scaleFactor_ = 0;
			argSerializer.Import_Coord(ref scaleFactor_, "ScaleFactor");
			schDataSymbol.SetScaleFactor(scaleFactor_);
			TRotationBy90 rot_ = TRotationBy90.smR0;
			argSerializer.Import_RotationBy90(ref rot_, "Orientation");
			schDataSymbol.SetOrientation(rot_);
			TSize size_ = TSize.smGeom;
			argSerializer.Import_Size(ref size_, "LineWidth");
			schDataSymbol.SetLineWidth(size_);
			uint color_ = 0U;
			argSerializer.Import_Color(ref color_, "Color");
			schDataSymbol.SetColor(color_);
			bool selection_ = false;
			argSerializer.Import_Boolean(ref selection_, "Selection");
		}
		/// <summary>
		/// Empty body: probes add nothing to the stream.
		/// </summary>
		protected override void ExportProbe(ISchDataSerializer argSerializer, ISchDataObject argObject)
		{
		}
		/// <summary>
		/// Empty body: the probe is left unchanged.
		/// </summary>
		protected override void ImportProbe(ISchDataSerializer argSerializer, ISchDataObject argObject)
		{
		}
		/// <summary>
		/// Sheet symbol, code 15. It writes its own fields, then the sheet file name and sheet name
		/// records, then other child objects, then code 255, then the visible parameters as label
		/// records.
		/// </summary>
		protected override void ExportSheetSymbol(ISchDataSerializer argSerializer, ISchDataObject argObject)
		{
			ISchDataSheetSymbol schDataSheetSymbol = argObject as ISchDataSheetSymbol;
			if(schDataSheetSymbol == null)return;
			argSerializer.Export_Instruction(15, "RECORD");
			argSerializer.Export_Coord(schDataSheetSymbol.GetLocation().X, "Location.X");
			argSerializer.Export_Coord(schDataSheetSymbol.GetLocation().Y, "Location.Y");
			argSerializer.Export_Coord(schDataSheetSymbol.GetXSize(), "XSize");
			argSerializer.Export_Coord(schDataSheetSymbol.GetYSize(), "YSize");
			argSerializer.Export_Size(schDataSheetSymbol.GetLineWidth(), "LineWidth");
			argSerializer.Export_Color(schDataSheetSymbol.GetColor(), "Color");
			argSerializer.Export_Color(schDataSheetSymbol.GetAreaColor(), "AreaColor");
			argSerializer.Export_Boolean(false, "Selection");
			argSerializer.Export_Boolean(schDataSheetSymbol.GetIsSolid(), "IsSolid");
			// Both name records go through the base's ExportToFile as complete nested records, in
			// this fixed order. ImportSheetSymbol reads them back from the same two slots.
			ExportToFile(argSerializer, schDataSheetSymbol.GetSheetFileName());
			ExportToFile(argSerializer, schDataSheetSymbol.GetSheetName());
			// The iterator walks the sheet symbol's children at the default depth.
			Iterator.SchDataIterator schDataIterator = new Iterator.SchDataIterator(schDataSheetSymbol);
			schDataIterator.SetDepth(TLookupDepth.smDefault);
			// The filter keeps spatial kinds but drops parameters, sheet names and sheet file
			// names. The two name records written above are therefore not written a second time,
			// and parameters are left for the label pass after the 255 code.
			schDataIterator.AddObjectIdFilter(CreateSheetSymbolIterateObjectSet());
			foreach(ISchDataObject current in schDataIterator)
			{
				ExportToFile(argSerializer, current);
			}
			// Code 255 closes the child list. Visible parameters follow as code-4 label records,
			// outside that list.
			argSerializer.Export_Instruction(255, "RECORD");
			ExportSheetSymbolParameters(argSerializer, schDataSheetSymbol);
		}
		/// <summary>
		/// Reads the sheet symbol's fields and then its two name records. Nothing after the sheet
		/// name is read in this method.
		/// </summary>
		protected override void ImportSheetSymbol(ISchDataSerializer argSerializer, ISchDataObject argObject)
		{
			ISchDataSheetSymbol schDataSheetSymbol = argObject as ISchDataSheetSymbol;
			if(schDataSheetSymbol == null)return;
			TLocation location_;
			location_.X = 0;
			location_.Y = 0;
			argSerializer.Import_Coord(ref location_.X, "Location.X");
			argSerializer.Import_Coord(ref location_.Y, "Location.Y");
			schDataSheetSymbol.SetLocation(location_);
			// Size falls back to 80 by 50 coordinate units when XSize and YSize are not
			// overwritten.
			int xSize_ = 80;
			argSerializer.Import_Coord(ref xSize_, "XSize");
			schDataSheetSymbol.SetXSize(xSize_);
			int ySize_ = 50;
			argSerializer.Import_Coord(ref ySize_, "YSize");
			schDataSheetSymbol.SetYSize(ySize_);
			TSize size_ = TSize.smGeom;
			argSerializer.Import_Size(ref size_, "LineWidth");
			schDataSheetSymbol.SetLineWidth(size_);
			uint color_ = 0U;
			argSerializer.Import_Color(ref color_, "Color");
			schDataSheetSymbol.SetColor(color_);
			uint areaColor_ = 0U;
			argSerializer.Import_Color(ref areaColor_, "AreaColor");
			schDataSheetSymbol.SetAreaColor(areaColor_);
			bool selection_ = false;
			argSerializer.Import_Boolean(ref selection_, "Selection");
			bool solid_ = true;
			argSerializer.Import_Boolean(ref solid_, "IsSolid");
			schDataSheetSymbol.SetIsSolid(solid_);
			// instruction_ receives the nested record's code, and its value is never checked. The
			// record is read straight into the sheet file name object the symbol already holds.
			byte instruction_ = 0;
			argSerializer.Import_Instruction(ref instruction_, "RECORD");
			ImportFromFile(argSerializer, schDataSheetSymbol.GetSheetFileName());
			// The same unchecked code read comes before the sheet name record, matching the second
			// ExportToFile call in the export.
			argSerializer.Import_Instruction(ref instruction_, "RECORD");
			ImportFromFile(argSerializer, schDataSheetSymbol.GetSheetName());
		}
		/// <summary>
		/// Empty body: high-level code entries are not part of the version 4 stream.
		/// </summary>
		protected override void ExportHighLevelCodeEntry(ISchDataSerializer argSerializer, ISchDataObject argObject)
		{
		}
		/// <summary>
		/// Empty body: nothing is read for a high-level code entry.
		/// </summary>
		protected override void ImportHighLevelCodeEntry(ISchDataSerializer argSerializer, ISchDataObject argObject)
		{
		}
		/// <summary>
		/// Empty body: high-level code symbols write nothing.
		/// </summary>
		protected override void ExportHighLevelCodeSymbol(ISchDataSerializer argSerializer, ISchDataObject argObject)
		{
		}
		/// <summary>
		/// Empty body: high-level code symbols read nothing.
		/// </summary>
		protected override void ImportHighLevelCodeSymbol(ISchDataSerializer argSerializer, ISchDataObject argObject)
		{
		}
		/// <summary>
		/// Empty body: harness connector types write nothing.
		/// </summary>
		protected override void ExportHarnessConnectorType(ISchDataSerializer argSerializer, ISchDataObject argObject)
		{
		}
		/// <summary>
		/// Empty body: harness connector types read nothing.
		/// </summary>
		protected override void ImportHarnessConnectorType(ISchDataSerializer argSerializer, ISchDataObject argObject)
		{
		}
		/// <summary>
		/// Empty body: harness connectors write nothing.
		/// </summary>
		protected override void ExportHarnessConnector(ISchDataSerializer argSerializer, ISchDataObject argObject)
		{
		}
		/// <summary>
		/// Empty body: harness connectors read nothing.
		/// </summary>
		protected override void ImportHarnessConnector(ISchDataSerializer argSerializer, ISchDataObject argObject)
		{
		}
		/// <summary>
		/// Empty body: RTF links write nothing.
		/// </summary>
		protected override void ExportRTFLink(ISchDataSerializer argSerializer, ISchDataObject argObject)
		{
		}
		/// <summary>
		/// Empty body: RTF links read nothing.
		/// </summary>
		protected override void ImportRTFLink(ISchDataSerializer argSerializer, ISchDataObject argObject)
		{
		}
		/// <summary>
		/// Empty body: compile masks write nothing.
		/// </summary>
		protected override void ExportCompileMask(ISchDataSerializer argSerializer, ISchDataObject argObject)
		{
		}
		/// <summary>
		/// Empty body: compile masks read nothing.
		/// </summary>
		protected override void ImportCompileMask(ISchDataSerializer argSerializer, ISchDataObject argObject)
		{
		}
		/// <summary>
		/// Empty body: notes write nothing.
		/// </summary>
		protected override void ExportNote(ISchDataSerializer argSerializer, ISchDataObject argObject)
		{
		}
		/// <summary>
		/// Empty body: notes read nothing.
		/// </summary>
		protected override void ImportNote(ISchDataSerializer argSerializer, ISchDataObject argObject)
		{
		}
		/// <summary>
		/// Empty body: map definers write nothing.
		/// </summary>
		protected override void ExportMapDefiner(ISchDataSerializer argSerializer, ISchDataObject argObject)
		{
		}
		/// <summary>
		/// Empty body: map definers read nothing.
		/// </summary>
		protected override void ImportMapDefiner(ISchDataSerializer argSerializer, ISchDataObject argObject)
		{
		}
		/// <summary>
		/// Empty body: implementation maps write nothing.
		/// </summary>
		protected override void ExportImplementationMap(ISchDataSerializer argSerializer, ISchDataObject argObject)
		{
		}
		/// <summary>
		/// Empty body: implementation maps read nothing.
		/// </summary>
		protected override void ImportImplementationMap(ISchDataSerializer argSerializer, ISchDataObject argObject)
		{
		}
		/// <summary>
		/// Empty body: implementations write nothing.
		/// </summary>
		protected override void ExportImplementation(ISchDataSerializer argSerializer, ISchDataObject argObject)
		{
		}
		/// <summary>
		/// Empty body: implementations read nothing.
		/// </summary>
		protected override void ImportImplementation(ISchDataSerializer argSerializer, ISchDataObject argObject)
		{
		}
		/// <summary>
		/// Empty body: implementation lists write nothing.
		/// </summary>
		protected override void ExportImplementationList(ISchDataSerializer argSerializer, ISchDataObject argObject)
		{
		}
		/// <summary>
		/// Empty body: implementation lists read nothing.
		/// </summary>
		protected override void ImportImplementationList(ISchDataSerializer argSerializer, ISchDataObject argObject)
		{
		}
		/// <summary>
		/// Empty body: parameter lists write nothing; component parameters are written one by one
		/// by ExportComponent.
		/// </summary>
		protected override void ExportParameterList(ISchDataSerializer argSerializer, ISchDataObject argObject)
		{
		}
		/// <summary>
		/// Empty body: parameter lists read nothing here; ImportComponent reads parameters
		/// individually.
		/// </summary>
		protected override void ImportParameterList(ISchDataSerializer argSerializer, ISchDataObject argObject)
		{
		}
		/// <summary>
		/// Empty body: signal harnesses write nothing.
		/// </summary>
		protected override void ExportSignalHarness(ISchDataSerializer argSerializer, ISchDataObject argObject)
		{
		}
		/// <summary>
		/// Empty body: signal harnesses read nothing.
		/// </summary>
		protected override void ImportSignalHarness(ISchDataSerializer argSerializer, ISchDataObject argObject)
		{
		}
		/// <summary>
		/// Empty body: parameter sets write nothing.
		/// </summary>
		protected override void ExportParameterSet(ISchDataSerializer argSerializer, ISchDataObject argObject)
		{
		}
		/// <summary>
		/// Empty body: parameter sets read nothing.
		/// </summary>
		protected override void ImportParameterSet(ISchDataSerializer argSerializer, ISchDataObject argObject)
		{
		}
		/// <summary>
		/// Template, code 39. It writes its file name as a plain string, then every spatial child
		/// except parameters through ExportToFile, then code 255.
		/// </summary>
		protected override void ExportTemplate(ISchDataSerializer argSerializer, ISchDataObject argObject)
		{
			ISchDataTemplate schDataTemplate = argObject as ISchDataTemplate;
			if(schDataTemplate == null)return;
			argSerializer.Export_Instruction(39, "RECORD");
			argSerializer.Export_String(schDataTemplate.GetFileName(), "FileName");
			Iterator.SchDataIterator schDataIterator = new Iterator.SchDataIterator(schDataTemplate);
			schDataIterator.SetDepth(TLookupDepth.smDefault);
			// Unlike the sheet symbol filter, this one keeps sheet names and sheet file names and
			// drops only parameters.
			schDataIterator.AddObjectIdFilter(CreateTemplateIterateObjectSet());
			foreach(ISchDataObject current in schDataIterator)
			{
				ExportToFile(argSerializer, current);
			}
			// Code 255 ends the template's child list, the same terminator the sheet symbol uses.
			argSerializer.Export_Instruction(255, "RECORD");
		}
		/// <summary>
		/// Reads only the template's file name, using Import_StringWithSpaces; the child records
		/// and the closing 255 are not read in this method.
		/// </summary>
		protected override void ImportTemplate(ISchDataSerializer argSerializer, ISchDataObject argObject)
		{
			ISchDataTemplate schDataTemplate = argObject as ISchDataTemplate;
			if(schDataTemplate == null)return;
			string fileName_ = string.Empty;
			argSerializer.Import_StringWithSpaces(ref fileName_, "FileName");
			schDataTemplate.SetFileName(fileName_);
		}
		/// <summary>
		/// Empty body: blankets write nothing.
		/// </summary>
		protected override void ExportBlanket(ISchDataSerializer argSerializer, ISchDataObject argObject)
		{
		}
		/// <summary>
		/// Empty body: blankets read nothing.
		/// </summary>
		protected override void ImportBlanket(ISchDataSerializer argSerializer, ISchDataObject argObject)
		{
		}
		/// <summary>
		/// Empty body: rich text documents write nothing.
		/// </summary>
		protected override void ExportRichTextDocument(ISchDataSerializer argSerializer, ISchDataObject argObject)
		{
		}
		/// <summary>
		/// Empty body: rich text documents read nothing.
		/// </summary>
		protected override void ImportRichTextDocument(ISchDataSerializer argSerializer, ISchDataObject argObject)
		{
		}
		/// <summary>
		/// Component, code 1. It writes its own fields, then nested records for the designator, the
		/// comment, at least eight parameters and finally the sheet file name parameter.
		/// </summary>
		protected override void ExportComponent(ISchDataSerializer argSerializer, ISchDataObject argObject)
		{
			ISchDataComponent schDataComponent = argObject as ISchDataComponent;
			if(schDataComponent == null)return;
			argSerializer.Export_Instruction(1, "RECORD");
			argSerializer.Export_Coord(schDataComponent.GetLocation().X, "Location.X");
			argSerializer.Export_Coord(schDataComponent.GetLocation().Y, "Location.Y");
			int displayMode_;
			// Display modes above 2 are written as 0: a component in mode 3 is stored with mode 0,
			// while modes 0, 1 and 2 are stored unchanged.
			if(schDataComponent.GetDisplayMode() > 2)
			{
				displayMode_ = 0;
			}
			else
			{
				displayMode_ = schDataComponent.GetDisplayMode();
			}
			byte mode_ = (byte)displayMode_;
			argSerializer.Export_DisplayMode(mode_, "DisplayMode");
			argSerializer.Export_Boolean(schDataComponent.GetIsMirrored(), "IsMirrored");
			argSerializer.Export_RotationBy90(schDataComponent.GetOrientation(), "Orientation");
			argSerializer.Export_Boolean(false, "Selection");
			// Part id 0 is written as 1, and every other id goes out unchanged, so a stored part
			// id is never 0.
			int part_ = (schDataComponent.GetCurrentPartID() == 0) ? 1 : schDataComponent.GetCurrentPartID();
			argSerializer.Export_ShortInt(part_, "PartId");
			argSerializer.Export_ShortInt(schDataComponent.GetGeneralField(), "GeneralField");
			argSerializer.Export_Boolean(schDataComponent.GetShowHiddenFields(), "ShowHiddenFields");
			argSerializer.Export_Boolean(schDataComponent.GetShowHiddenPins(), "ShowHiddenPins");
			argSerializer.Export_DynamicString(schDataComponent.GetLibReference(), "LibReference");
			argSerializer.Export_DynamicString(schDataComponent.GetFootprint(), "Footprint");
			// The designator and comment follow as full nested records, each with its own code,
			// written by the base's ExportToFile.
			ExportToFile(argSerializer, schDataComponent.GetDesignator());
			ExportToFile(argSerializer, schDataComponent.GetComment());
			// All real parameters are written first, in list order, by index.
			int parameterCount = schDataComponent.GetParameterList().Count();
			for(int i = 0; i < parameterCount; i++)
			{
				ExportToFile(argSerializer, schDataComponent.GetParameterList().Get(i));
			}
			// The list is padded with the component's dummy parameter until eight records have
			// been written: 3 parameters give 3 real plus 5 dummy. With 10 parameters, 8 - 10 is
			// negative, the loop body never runs and all 10 are written.
			for(int j = 0; j < 8 - parameterCount; j++)
			{
				ExportToFile(argSerializer, schDataComponent.GetDummyParameter());
			}
			// The sheet file name parameter is always the last nested record of a component.
			ExportToFile(argSerializer, schDataComponent.GetSheetFileNameParameter());
		}
		/// <summary>
		/// Reads a component's fields, then one nested record each for the designator, the comment,
		/// every parameter already in the list, and the sheet file name parameter.
		/// </summary>
		protected override void ImportComponent(ISchDataSerializer argSerializer, ISchDataObject argObject)
		{
			ISchDataComponent schDataComponent = argObject as ISchDataComponent;
			if(schDataComponent == null)return;
			TLocation location_;
			location_.X = 0;
			location_.Y = 0;
			argSerializer.Import_Coord(ref location_.X, "Location.X");
			argSerializer.Import_Coord(ref location_.Y, "Location.Y");
			schDataComponent.SetLocation(location_);
			// Display mode falls back to 0 and is stored as read, with no range check on this
			// side.
			byte displayMode_ = 0;
			argSerializer.Import_DisplayMode(ref displayMode_, "DisplayMode");
			schDataComponent.SetDisplayMode(displayMode_);
			bool mirror_ = false;
			argSerializer.Import_Boolean(ref mirror_, "IsMirrored");
			schDataComponent.SetIsMirrored(mirror_);
			TRotationBy90 rot_ = TRotationBy90.smR0;
			argSerializer.Import_RotationBy90(ref rot_, "Orientation");
			schDataComponent.SetOrientation(rot_);
			bool selection_ = false;
			argSerializer.Import_Boolean(ref selection_, "Selection");
			// The part id falls back to 1, the same value the export substitutes for 0.
			int partId_ = 1;
			argSerializer.Import_ShortInt(ref partId_, "CurrentPartId");
			schDataComponent.SetCurrentPartID(partId_);
			int generalField_ = 0;
			argSerializer.Import_ShortInt(ref generalField_, "GeneralField");
			schDataComponent.SetGeneralField(generalField_);
			bool showHiddenFields_ = false;
			argSerializer.Import_Boolean(ref showHiddenFields_, "ShowHiddenFields");
			schDataComponent.SetShowHiddenFields(showHiddenFields_);
			bool showHiddenPins_ = false;
			argSerializer.Import_Boolean(ref showHiddenPins_, "ShowHiddenPins");
			schDataComponent.SetShowHiddenPins(showHiddenPins_);
			// LibReference falls back to "*" and the footprint to an empty string.
			string libReference_ = "*";
			argSerializer.Import_DynamicString(ref libReference_, "LibReference");
			schDataComponent.SetLibReference(libReference_);
			string footprint_ = string.Empty;
			argSerializer.Import_DynamicString(ref footprint_, "Footprint");
			schDataComponent.SetFootprint(footprint_);
			// Before each nested ImportFromFile, the record's code is read into instruction_ and
			// never checked; the nested data is read straight into the object the component
			// already owns.
			byte instruction_ = 0;
			argSerializer.Import_Instruction(ref instruction_, "RECORD");
			ImportFromFile(argSerializer, schDataComponent.GetDesignator());
			argSerializer.Import_Instruction(ref instruction_, "RECORD");
			ImportFromFile(argSerializer, schDataComponent.GetComment());
			ISchDataObjectList parameterList = schDataComponent.GetParameterList();
			// The number of parameter records read comes from the component's current list, not
			// from the stream. Only entries that already exist get filled, and any padding records
			// beyond that count are not consumed here.
			int parameterCount = parameterList.Count();
			for(int i = 0; i < parameterCount; i++)
			{
				argSerializer.Import_Instruction(ref instruction_, "RECORD");
				ImportFromFile(argSerializer, parameterList.Get(i));
			}
			// The sheet file name parameter is read last, matching its place at the end of the
			// export.
			argSerializer.Import_Instruction(ref instruction_, "RECORD");
			ImportFromFile(argSerializer, schDataComponent.GetSheetFileNameParameter());
		}
		/// <summary>
		/// Empty body: libraries write nothing through this hook.
		/// </summary>
		protected override void ExportLibrary(ISchDataSerializer argSerializer, ISchDataObject argObject)
		{
		}
		/// <summary>
		/// Empty body: libraries read nothing through this hook.
		/// </summary>
		protected override void ImportLibrary(ISchDataSerializer argSerializer, ISchDataObject argObject)
		{
		}
		/// <summary>
		/// Empty body: sheets write nothing through this hook.
		/// </summary>
		protected override void ExportSheet(ISchDataSerializer argSerializer, ISchDataObject argObject)
		{
		}
		/// <summary>
		/// Empty body: sheets read nothing through this hook.
		/// </summary>
		protected override void ImportSheet(ISchDataSerializer argSerializer, ISchDataObject argObject)
		{
		}
		/// <summary>
		/// Writes each visible parameter under the sheet symbol as a code-4 label record, calling
		/// ThrowEvent with smExportObject just before each one. Hidden parameters are skipped
		/// entirely, with no event and no record.
		/// </summary>
		private void ExportSheetSymbolParameters(ISchDataSerializer argSerializer, ISchDataSheetSymbol argSheetSymbolObject)
		{
			Iterator.SchDataIterator schDataIterator = new Iterator.SchDataIterator(argSheetSymbolObject);
			schDataIterator.SetDepth(TLookupDepth.smDefault);
			// The filter is SchDataConsts.ParameterObjectSet, so the iterator returns parameter
			// kinds only.
			schDataIterator.AddObjectIdFilter(SchDataConsts.ParameterObjectSet);
			foreach(ISchDataObject current in schDataIterator)
			{
				ISchDataParameter schDataParameter = current as ISchDataParameter;
				ISchDataParameter schDataParameter2 = schDataParameter;
				// The null test skips iterator items that do not cast to ISchDataParameter, and
				// the IsHidden test drops hidden ones before any event is raised.
				if(schDataParameter != null && !schDataParameter2.GetIsHidden())
				{
					ThrowEvent(schDataParameter2, TFileFormatEvent.smExportObject);
					// The parameter is passed to ExportLabel, so it is written with code 4 rather
					// than the code 36 used by ExportParameter.
					ExportLabel(argSerializer, schDataParameter2);
				}
			}
		}
		/// <summary>
		/// Builds the child filter for sheet symbols: every spatial object id except smParameter,
		/// smSheetName and smSheetFileName.
		/// </summary>
		private TObjectSet CreateSheetSymbolIterateObjectSet()
		{
			return new TObjectSet(SchDataConsts.SpatialObjectObjectIdSet.Where(delegate(TObjectId i)
			{
				switch(i)
				{
				// The switch rejects parameters and sheet names. The return below then rejects
				// sheet file names and accepts everything else.
				case TObjectId.smParameter:
				case TObjectId.smSheetName:
					return false;
				}
				return i != TObjectId.smSheetFileName;
			}).ToArray());
		}
		/// <summary>
		/// Builds the child filter for templates: every spatial object id except smParameter,
		/// collected into an array for the TObjectSet constructor.
		/// </summary>
		private TObjectSet CreateTemplateIterateObjectSet()
		{
			return new TObjectSet(SchDataConsts.SpatialObjectObjectIdSet.Where((TObjectId i) => i != TObjectId.smParameter).ToArray());
		}
    }
}
