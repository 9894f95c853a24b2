/*
 * Loads a version 4 binary schematic sheet by reading its stream section by section and applying
 * each value to the sheet. Run first reads a header and a weight that sizes the progress status,
 * then calls the four section readers in file order. Components built in the first section are
 * kept as a cache list, which the second section updates by position and which is finally handed
 * to the event handler. Object groups are read recursively until an end record. Directive records
 * are converted into parameter sets holding hidden rule or string parameters. Object creation,
 * destruction and post-import updates all go through the optional event handler.
 */
using System;
using System.IO;
using Melnotro.Sch.DataModel.FileFormats;
using Melnotro.Sch.DataModel.FontManager;
using Melnotro.Sch.DataModel.Events;
using Melnotro.Sch.DataModel.Iterator;
using Melnotro.Sch.DataModel.Objects;
using SCHInterfaces;
using rt_basic;
using RT_SchDataModel;
using Rt_Schematic;
using System.Linq;
using Consts = SCHInterfaces.Consts;
using TNetTopology = SCH_Copper.TNetTopology;

namespace Melnotro.Sch.DataModel.ImportExport
{
	/// <summary>
	/// Reads the sheet-level sections of a version 4 file and relies on the library importer base
	/// for the Serializer, FileName and EventHandler members and for the progress-status helpers.
	/// </summary>
	public class SchDataImporterSheetV4Binary : SchDataImporterLibraryV4
	{
		/// <summary>
		/// Holds the same object that is passed to the base constructor, typed as a sheet so that
		/// the sheet-specific setters can be called.
		/// </summary>
		private ISchDataSheet sheet;

		public SchDataImporterSheetV4Binary(ISchDataSheet sheet, string fileName, ISchDataSerializer serializer, IDataModelEventHandler eventHandler)
			: base(sheet, fileName, serializer, eventHandler)
		{
			this.sheet = sheet;
		}

		#region ISchDataImporter Members

		/// <summary>
		/// The whole stream is read in one pass, so the calls below must keep this order: each step
		/// starts where the previous one stopped.
		/// </summary>
		public override void Run()
		{
			// The data format is derived from the serializer type and the version, and it is set
			// before any content is read.
			sheet.SetDataFormat(FileFormatUtils.GetDataFormatByParameters(Serializer.GetSerializerType(), GetVersion()));

			string strHeader = "";
			Serializer.Import_String(ref strHeader, "HEADER");
			int weight = 0;
			// The weight read here becomes the total for the progress status, and each later
			// UpdateStatus call adds object counts toward it.
			Serializer.Import_LongInt(ref weight, "Weight");

			InitializeStatus(GetStatusString(), weight);

			try
			{
				ISchDataObjectList cache;

				// The cache produced here is needed by ImportComponentsV2, which matches records
				// to it by index, and by UpdateComponentList.
				ImportComponentsV1(out cache);
				ImportComponentsV2(cache);
				// The V2, V3 and V4 steps each return at once if the stream is already exhausted,
				// so a file that ends after an earlier section still loads.
				ImportComponentsV3();
				ImportComponentsV4();
				UpdateComponentList(cache);

				sheet.ResetPartsGeneralField();

				UpdateObjectAfterImport(sheet);

				// The display unit is set to imperial after every section has been read, whatever
				// the file contained.
				sheet.SetDisplayUnit(TUnit.eImperial);
			}
			finally
			{
				// FinalizeStatus runs even when a read throws, so the status started at
				// InitializeStatus is always closed.
				FinalizeStatus();
			}
		}

		#endregion

		/// <summary>
		/// Reads the first section: the font table, the component cache, name and address
		/// parameters, the sheet settings, and finally the sheet's top-level object group.
		/// </summary>
		private void ImportComponentsV1(out ISchDataObjectList cache)
		{
			// The font table is the first block of this section, so it is read before the
			// component cache.
			SchDataImporterExporterUtils.ImportFontTableV40(Serializer);

			cache = ImportComponentCache();
			ImportNameAddressParameters();

			bool hotSpotGridOn = false;
			Serializer.Import_Boolean(ref hotSpotGridOn, "HotSpotGridOn");
			Serializer.Import_Boolean(ref hotSpotGridOn, "HotSpotGridOn");

			int hotSpotGridSize = 0;
			Serializer.Import_Coord(ref hotSpotGridSize, "HotSpotGridSize");

			// Both grid values are applied only when the size is positive. Otherwise the sheet
			// keeps its existing hot spot settings, including the on flag.
			if (hotSpotGridSize > 0)
			{
				sheet.SetHotSpotGridOn(hotSpotGridOn);
				// Two specific sizes are remapped: 1000000 or 800000 becomes 400000, while any
				// other positive value, for example 500000, is kept unchanged.
				hotSpotGridSize = hotSpotGridSize == 1000000 || hotSpotGridSize == 800000 ? 400000 : hotSpotGridSize;
				sheet.SetHotSpotGridSize(hotSpotGridSize);
			}

			byte tmpSheetStyle = 0;
			// This early style byte is held back and applied after the later fields; see the check
			// near the end of this method.
			Serializer.Import_Byte(ref tmpSheetStyle, "SheetStyle");

			byte nReserved1 = 0;
			// Reserved values are read only to advance the stream to the next field, and they are
			// not applied to the sheet.
			Serializer.Import_Byte(ref nReserved1, "Reserved1");

			int systemFontFromFile = 0;
			Serializer.Import_ShortInt(ref systemFontFromFile, "SystemFont");
			int systemFont = 0;
			// A font id of zero means no system font is applied. A non-zero id from the file is
			// mapped through the font manager's translator before it is set.
			if (systemFontFromFile != 0)
			{
				systemFont = SchDataFontManager.Instance.GetFontIDInTranslator(systemFontFromFile);
				sheet.SetSystemFont(systemFont);
			}

			int nReserved2 = 0;
			Serializer.Import_LongInt(ref nReserved2, "Reserved2");

			int nReserved3 = 0;
			Serializer.Import_LongInt(ref nReserved3, "Reserved3");

			TSheetDocumentBorderStyle eninSheetDocumentBorderStyle = TSheetDocumentBorderStyle.SheetDocumentBorderStyle_MELNOTRO_A;
			Serializer.Import_SheetDocumentBorderStyle(ref eninSheetDocumentBorderStyle, "DocumentBorderStyle");
			sheet.SetDocumentBorderStyle(eninSheetDocumentBorderStyle);

			byte inputSheetStyle = 0;
			Serializer.Import_Byte(ref inputSheetStyle, "SheetStyle");
			sheet.SetSheetStyle((TSheetStyle)inputSheetStyle);

			TSheetOrientation WorkspaceOrientation = TSheetOrientation.eHORIZONTAL;
			Serializer.Import_SheetOrientation(ref WorkspaceOrientation, "WorkspaceOrientation");
			sheet.SetWorkspaceOrientation(WorkspaceOrientation);

			bool borderOn = false;
			Serializer.Import_Boolean(ref borderOn, "BorderOn");
			sheet.SetBorderOn(borderOn);

			bool titleBlockOn = false;
			Serializer.Import_Boolean(ref titleBlockOn, "TitleBlockOn");
			sheet.SetTitleBlockOn(titleBlockOn);

			uint color = 0;
			Serializer.Import_Color(ref color, "Color");
			sheet.SetColor(color);

			uint areaColor = 0;
			Serializer.Import_Color(ref areaColor, "AreaColor");
			sheet.SetAreaColor(areaColor);

			bool snapGridOn = true;
			Serializer.Import_Boolean(ref snapGridOn, "SnapGridOn");
			sheet.SetSnapGridOn(snapGridOn);

			int snapGridSize = 10;
			Serializer.Import_Coord(ref snapGridSize, "SnapGridSize");
			sheet.SetSnapGridSize(snapGridSize);

			bool visibleGridOn = true;
			Serializer.Import_Boolean(ref visibleGridOn, "VisibleGridOn");
			sheet.SetVisibleGridOn(visibleGridOn);

			int visibleGridSize = 10;
			Serializer.Import_Coord(ref visibleGridSize, "VisibleGridSize");
			sheet.SetVisibleGridSize(visibleGridSize);

			int customX = 0;
			Serializer.Import_Coord(ref customX, "CustomX");
			sheet.SetCustomX(customX);

			int customY = 0;
			Serializer.Import_Coord(ref customY, "CustomY");
			sheet.SetCustomY(customY);

			bool useCustomSheet = true;
			Serializer.Import_Boolean(ref useCustomSheet, "UseCustomSheet");
			sheet.SetUseCustomSheet(useCustomSheet);

			//use the sheet style parameters
			//if this exists
			if (tmpSheetStyle != 0)
			{
				sheet.SetSheetStyle((TSheetStyle)tmpSheetStyle);
			}

			// The sheet's objects follow directly after the settings and are read until an end
			// record.
			ImportGroup(sheet);
		}

		/// <summary>
		/// Reads the optional second section, which holds per-part data, cached component updates,
		/// reference zone and template settings, and then junction lock flags.
		/// </summary>
		private void ImportComponentsV2(ISchDataObjectList cache)
		{
			//spatial format
			if (Serializer.Position() >= Serializer.Size())
			{
				return;
			}

			byte code = 0;
			Serializer.Import_Instruction(ref code, "RECORD");
			// The section must start with a component cache record. Any other code ends this step
			// after that one byte has been consumed.
			if (code != (byte)TPIEOType.ePIE__ComponentCache) return;

			SchDataIterator iterator = new SchDataIterator(sheet);
			// The iterator visits only direct children that belong to the spatial object set. The
			// per-object records in the file follow this iteration order.
			iterator.SetDepth(TLookupDepth.eChildren);
			iterator.AddObjectIdFilter(SchDataConsts.SpatialObjectSet);

			foreach (ISchDataObject item in iterator)
			{
				ISchDataComponent component = item as ISchDataComponent;
				// The as-cast yields null for objects that are not components, and
				// ImportPartDataV15 returns at once for them, so no data is read for those
				// objects.
				ImportPartDataV15(component);
			}

			ImportComponentCacheV15(cache);

			bool referenceZonesOn = false;
			Serializer.Import_Boolean(ref referenceZonesOn, "ReferenceZonesOn");
			sheet.SetReferenceZonesOn(referenceZonesOn);

			int customXZones = 6;
			Serializer.Import_ShortInt(ref customXZones, "CustomXZones");
			sheet.SetCustomXZones(customXZones);

			int customYZones = 4;
			Serializer.Import_ShortInt(ref customYZones, "CustomYZones");
			sheet.SetCustomYZones(customYZones);

			int customMarginWidth = 20;
			Serializer.Import_Coord(ref customMarginWidth, "CustomMarginWidth");
			sheet.SetCustomMarginWidth(customMarginWidth);

			bool showTemplateGraphics = false;
			Serializer.Import_Boolean(ref showTemplateGraphics, "ShowTemplateGraphics");
			sheet.SetShowTemplateGraphics(showTemplateGraphics);

			string templateFilename = string.Empty;
			Serializer.Import_String(ref templateFilename, "TemplateFileName");
			sheet.SetTemplateFileName(templateFilename);

			// An End instruction separates the sheet fields from the junction records that follow.
			Serializer.Import_Instruction(ref code, "End");

			// The same iterator is walked a second time. Only the objects that cast to junctions
			// read a lock flag here.
			foreach (ISchDataObject item in iterator)
			{
				ISchDataJunction junction = item as ISchDataJunction;
				ImportJunctionDataV15(junction);
			}
		}

		/// <summary>
		/// Reads the optional third section. Only a canvas graphics record leads to another object
		/// group being read into the sheet.
		/// </summary>
		private void ImportComponentsV3()
		{
			//canvas graphics format
			if (Serializer.Position() >= Serializer.Size())
			{
				return;
			}

			byte code = 0;
			Serializer.Import_Instruction(ref code, "RECORD");
			if (code == (byte)TPIEOType.eCanvasGraphics)
			{
				ImportGroup(sheet);
			}
		}

		/// <summary>
		/// Reads the optional fourth section. After a unique-id record, one id string is read for
		/// each component in iterator order.
		/// </summary>
		private void ImportComponentsV4()
		{
			if (Serializer.Position() >= Serializer.Size())
			{
				return;
			}

			byte code = 0;
			Serializer.Import_Instruction(ref code, "RECORD");
			if (code == (byte)TPIEOType.eUnique_Id)
			{
				SchDataIterator iterator = new SchDataIterator(sheet);
				iterator.SetDepth(TLookupDepth.eChildren);
				iterator.AddObjectIdFilter(SchDataConsts.SpatialObjectSet);

				foreach (ISchDataObject item in iterator)
				{
					ISchDataComponent component = item as ISchDataComponent;
					ImportUniqueIdDataV4(component);
				}
			}
		}

		/// <summary>
		/// Builds the cache list: it reads a short count and then, for each entry, a component
		/// header followed by its body. A count of zero gives an empty list.
		/// </summary>
		private ISchDataObjectList ImportComponentCache()
		{
			SchDataObjectList componentList = new SchDataObjectList();
			int length = 0;
			Serializer.Import_ShortInt(ref length, "ComponentCount");

			for (int i = 0; i < length; i++)
			{
				// Creation goes through CreateObject, so the event handler may supply the
				// component instead of the default factory.
				ISchDataComponent component = CreateObject((int)TPIEOType.ePIEC_Component) as ISchDataComponent;

				ImportComponentHeaderV10(component);
				ImportComponentBodyV10(component);

				componentList.Add(component);
			}

			return componentList;
		}

		/// <summary>
		/// Adds the version 1.5 data to the components that were already cached, in the same order
		/// in which they were created.
		/// </summary>
		private void ImportComponentCacheV15(ISchDataObjectList cache)
		{
			byte code = 0;
			Serializer.Import_Instruction(ref code, "RECORD");

			if (code != (byte)TPIEOType.ePIE__ComponentCache) return;

			int length = 0;
			Serializer.Import_ShortInt(ref length, "ComponentCount");

			for (int i = 0; i < length; i++)
			{
				// Matching is by position, so the i-th record here updates the i-th component
				// created by ImportComponentCache. Null entries are skipped.
				ISchDataComponent component = cache.Get(i) as ISchDataComponent;

				if (component != null)
				{
					ImportComponentV15(component);

					UpdateStatus(component.CountAllLevels());
				}
			}
		}

		/// <summary>
		/// Reads part colors, display flags and eight extra user field parameters for one
		/// component. A null component reads nothing.
		/// </summary>
		private void ImportPartDataV15(ISchDataComponent component)
		{
			if (component == null)
			{
				return;
			}

			byte code = 0;
			Serializer.Import_Instruction(ref code, "RECORD");

			uint areaColor = 0;
			Serializer.Import_Color(ref areaColor, "AreaColor");
			component.SetAreaColor(areaColor);

			uint color = 0;
			Serializer.Import_Color(ref color, "Color");
			component.SetColor(color);

			uint pinColor = 0;
			Serializer.Import_Color(ref pinColor, "PinColor");
			component.SetPinColor(pinColor);

			bool gPol_OverrideColors = false;
			Serializer.Import_Boolean(ref gPol_OverrideColors, "OverideColors");
			component.SetOverideColors(gPol_OverrideColors);

			bool showName = false;
			Serializer.Import_Boolean(ref showName, "DisplayFieldNames");
			component.SetDisplayFieldNames(showName);

			/* Read 8 user defined part fields */
			for (int it = 1; it <= 8; it++)
			{
				code = 0;
				Serializer.Import_Instruction(ref code, "RECORD");

				ISchDataParameter parameter = CreateObject((int)TPIEOType.ePIEXT_Parameter) as ISchDataParameter;
				FileFormat.ImportFromFile(Serializer, parameter);
				// The type, name and general field are set after ImportFromFile, so they replace
				// whatever the file record supplied.
				parameter.SetParamType(TParameterType.eSTRING_PARAMETER);
				parameter.SetName("Part Field" + (it + 8));
				parameter.SetGeneralField(100 + it + 8);
				component.AddEx(parameter);
			}
		}

		/// <summary>
		/// Reads the locked flag for one junction and advances the progress count by the junction's
		/// objects at all levels.
		/// </summary>
		private void ImportJunctionDataV15(ISchDataJunction junction)
		{
			if (junction == null)
			{
				return;
			}

			bool isLocked = false;
			Serializer.Import_Boolean(ref isLocked, "Locked");
			junction.SetLocked(isLocked);

			UpdateStatus(junction.CountAllLevels());
		}

		/// <summary>
		/// Reads and stores one unique id string for one component, then advances the progress
		/// count.
		/// </summary>
		private void ImportUniqueIdDataV4(ISchDataComponent component)
		{
			if (component == null)
			{
				return;
			}

			string uniqueId = string.Empty;
			Serializer.Import_String(ref uniqueId, "UniqueID");
			component.SetUniqueId(uniqueId);

			UpdateStatus(component.CountAllLevels());
		}

		/// <summary>
		/// Reads records into the container until an end record appears. Group objects are followed
		/// at once by their own children, which are read by recursion.
		/// </summary>
		private void ImportGroup(ISchDataContainer container)
		{
			byte code = 0;

			while (true)
			{
				Serializer.Import_Instruction(ref code, "RECORD");

				if (code == (byte)TPIEOType.ePIE_END)
				{
					break;
				}

				// Records for which no graphical object is created are skipped, and the loop moves
				// on to the next record code.
				ISchDataGraphicalObject newObject = CreateObject(code) as ISchDataGraphicalObject;

				if (newObject == null)
				{
					continue;
				}

				// Parameter sets are decoded by the directive converters, which are chosen by the
				// raw record code, rather than by the generic file-format reader.
				if (newObject.GetObjectID() == TObjectId.eParameterSet)
				{
					ImportAndConvertDirectives(code, newObject as ISchDataParameterSet);
				}
				else
				{
					FileFormat.ImportFromFile(Serializer, newObject);
				}

				UpdateStatus(newObject.CountAllLevels());

				// Time objects are read so that the stream advances past them, then destroyed
				// instead of being added to the container.
				if (newObject.GetObjectID() == TObjectId.eTime)
				{
					ISchDataObject destroyedObject = newObject;
					newObject = null;
					DestroyObject(ref destroyedObject);
				}
				else
				{
					container.AddEx(newObject);
				}

				if (IsGroupObject(code))
				{
					ImportGroup(newObject);
				}
			}
		}

		/// <summary>
		/// Only sheet symbols, component cache components and net labels carry nested child
		/// records.
		/// </summary>
		private bool IsGroupObject(byte code)
		{
			return (code == (byte)TPIEOType.ePSheetSymbol ||
				code == (byte)TPIEOType.ePIEComponentCacheComponent ||
				code == (byte)TPIEOType.eNetLabel);
		}

		/// <summary>
		/// Reads the layout directive fields in their fixed file order, then turns them into five
		/// hidden rule parameters that share the set's location.
		/// </summary>
		private void ConvertLayoutDirective(ISchDataParameterSet parameterSet)
		{
			//Import Routing Track Width
			int trackWidth = 0;
			Serializer.Import_ShortInt(ref trackWidth, "RoutingTrackWidth");

			//Import Routing Via Width
			int viaWidth = 0;
			Serializer.Import_ShortInt(ref viaWidth, "RoutingViaWidth");

			//Import Net Topology
			byte netTopology = 0;
			Serializer.Import_Byte(ref netTopology, "NetTopology");

			//Import Routing Priority
			byte priority = 0;
			Serializer.Import_Byte(ref priority, "RoutingPriority");

			//Import Layer
			byte layer = 0;
			Serializer.Import_Byte(ref layer, "Layer");

			//Import Location
			TLocation location;
			// The struct fields are assigned before they are passed by ref, because C# requires
			// definite assignment for ref arguments.
			location.X = 0; location.Y = 0;
			Serializer.Import_Coord(ref location.X, "Location.X");
			Serializer.Import_Coord(ref location.Y, "Location.Y");
			parameterSet.SetLocation(location);

			//Import Color
			uint cObjectColor = 0;
			Serializer.Import_Color(ref cObjectColor, "Color");
			parameterSet.SetColor(cObjectColor);

			//Import Selection Flag
			bool isSelectedFlag = false;
			// The selection flag is read only to keep the stream position aligned, and its value
			// is not applied.
			Serializer.Import_Boolean(ref isSelectedFlag, "Selection");

			//Parameter Set name is always Layout Directive
			parameterSet.SetName("Layout Directive");

			//Routing Track Width
			AddRoutingTrackWidthDirectiveParameter(parameterSet, location, trackWidth);

			//Routing Via Width
			AddRoutingViaWidthDirectiveParameter(parameterSet, location, viaWidth);

			//Net Topology
			AddNetTopologyDirectiveParameter(parameterSet, location, (TNetTopology)netTopology);

			//Routing Priority
			AddRoutingPriorityDirectiveParameter(parameterSet, location, (TRoutePriority)priority);

			//Routing Layer
			AddRoutingLayerDirectiveParameter(parameterSet, location, (TSignalLayer)layer);
		}

		/// <summary>
		/// Reads a location, a color, a selection flag and a name, then stores the name as a hidden
		/// "Probe" parameter.
		/// </summary>
		private void ConvertSimulationProbe(ISchDataParameterSet parameterSet)
		{
			//import the location
			TLocation location;
			location.X = 0;
			location.Y = 0;
			Serializer.Import_Coord(ref location.X, "Location.X");
			Serializer.Import_Coord(ref location.Y, "Location.Y");
			parameterSet.SetLocation(location);

			//import the color
			uint cObjectColor = 0;
			Serializer.Import_Color(ref cObjectColor, "Color");
			parameterSet.SetColor(cObjectColor);

			//import the selection flag
			bool isSelectedFlag = false;
			Serializer.Import_Boolean(ref isSelectedFlag, "Selection");

			//import the name value
			string name = string.Empty;
			Serializer.Import_DynamicString(ref name, "Name");

			//the parameter set name is always 'Simulation Probe'
			parameterSet.SetName("Simulation Probe");

			// probe
			AddDirectiveParameter(TParameterType.eSTRING_PARAMETER, "Probe", name, string.Empty, location, parameterSet);
		}

		/// <summary>
		/// Same layout as the probe record, but the string read is stored as a hidden "Stimulus"
		/// parameter.
		/// </summary>
		private void ConvertSimulationStimulus(ISchDataParameterSet parameterSet)
		{
			//import the location
			TLocation location;
			location.X = 0;
			location.Y = 0;
			Serializer.Import_Coord(ref location.X, "Location.X");
			Serializer.Import_Coord(ref location.Y, "Location.Y");
			parameterSet.SetLocation(location);

			//import the color
			uint cObjectColor = 0;
			Serializer.Import_Color(ref cObjectColor, "Color");
			parameterSet.SetColor(cObjectColor);

			//import the selection flag
			bool isSelectedFlag = false;
			Serializer.Import_Boolean(ref isSelectedFlag, "Selection");

			//import the code value
			string code = string.Empty;
			Serializer.Import_DynamicString(ref code, "Code");

			//the parameter set name is always 'Simulation Stimulus'
			parameterSet.SetName("Simulation Stimulus");

			//stimulus
			AddDirectiveParameter(TParameterType.eSTRING_PARAMETER, "Stimulus", code, string.Empty, location, parameterSet);
		}

		/// <summary>
		/// Same layout again, with the label stored as a hidden "Column" parameter under a set
		/// named "Test Vector".
		/// </summary>
		private void ConvertSimulationVector(ISchDataParameterSet parameterSet)
		{
			//import the location
			TLocation location;
			location.X = 0;
			location.Y = 0;
			Serializer.Import_Coord(ref location.X, "Location.X");
			Serializer.Import_Coord(ref location.Y, "Location.Y");
			parameterSet.SetLocation(location);

			//import the color
			uint cObjectColor = 0;
			Serializer.Import_Color(ref cObjectColor, "Color");
			parameterSet.SetColor(cObjectColor);

			//import the selection flag
			bool isSelectedFlag = false;
			Serializer.Import_Boolean(ref isSelectedFlag, "Selection");

			//import the vector label
			string vectorLabel = string.Empty;
			Serializer.Import_DynamicString(ref vectorLabel, "Column");

			//the parameter set name is always 'Test Vector'
			parameterSet.SetName("Test Vector");

			//column
			AddDirectiveParameter(TParameterType.eSTRING_PARAMETER, "Column", vectorLabel, string.Empty, location, parameterSet);
		}

		private void ImportAndConvertDirectives(byte code, ISchDataParameterSet parameterSet)
		{
			const byte cSimulationProbe = 19;      //PIC_SIM_PROBE
			const byte cSimulationVector = 20;     //PIC_SIM_VECTOR
			const byte cSimulationStimulus = 21;   //PIC_SIM_STIMULUS
			const byte cLayout = 24;               //PIC_TABLE

			// For a code that matches none of these four constants, nothing is read from the
			// stream for the set, and only the post-import update runs.
			switch (code)
			{
				case cLayout:
					ConvertLayoutDirective(parameterSet);
					break;
				case cSimulationStimulus:
					ConvertSimulationStimulus(parameterSet);
					break;
				case cSimulationVector:
					ConvertSimulationVector(parameterSet);
					break;
				case cSimulationProbe:
					ConvertSimulationProbe(parameterSet);
					break;
			}

			UpdateObjectAfterImport(parameterSet);
		}

		/// <summary>
		/// If a handler is present and reports that it handled the creating event, its object is
		/// returned even if that object is null. Otherwise the object comes from the binary code
		/// factory, using the sheet's unit system.
		/// </summary>
		private ISchDataObject CreateObject(int binCode)
		{
			if (EventHandler != null)
			{
				SchDataDataObjectCreatingEvent e = new SchDataDataObjectCreatingEvent(binCode, SchDataUtils.GetUnitSystem(sheet), null);
				if (EventHandler.HandleEvent((int)TCustomizationType.eCUSTOMIZATIONTYPE_DATA_OBJECT_CREATING_EVENT, e))
				{
					return e.GetDataObject();
				}
			}

			return FileFormatUtils.CreateObjectByBinaryCode(binCode, SchDataUtils.GetUnitSystem(sheet));
		}

		/// <summary>
		/// The handler is notified before the caller's reference is cleared through ref.
		/// </summary>
		private void DestroyObject(ref ISchDataObject dataObject)
		{
			if (EventHandler != null)
			{
				SchDataDataObjectDestroyingEvent e = new SchDataDataObjectDestroyingEvent(dataObject);
				EventHandler.HandleEvent((int)TCustomizationType.eCUSTOMIZATIONTYPE_DATA_OBJECT_DESTROYING_EVENT, e);
			}

			dataObject = null;
		}

		/// <summary>
		/// Sends the object to the handler together with the sheet's unit system and minor version.
		/// Without a handler this method does nothing.
		/// </summary>
		private void UpdateObjectAfterImport(ISchDataObject obj)
		{
			if (EventHandler == null)
			{
				return;
			}

			SchDataDataObjectImportExportEvent e = new SchDataDataObjectImportExportEvent(obj, SchDataUtils.GetUnitSystem(sheet), sheet.GetMinorVersion());
			EventHandler.HandleEvent((int)TCustomizationType.eCUSTOMIZATIONTYPE_DATA_OBJECT_EXPORT_IMPORT_EVENT, e);
		}

		/// <summary>
		/// Hands the cached component list and the sheet to the handler as a single event.
		/// </summary>
		private void UpdateComponentList(ISchDataObjectList componentList)
		{
			if (EventHandler == null)
			{
				return;
			}

			SchDataUpdateComponentListEvent e = new SchDataUpdateComponentListEvent(componentList, sheet);
			EventHandler.HandleEvent((int)TCustomizationType.eCUSTOMIZATIONTYPE_UPDATE_COMPONENT_LIST, e);
		}

		private string GetStatusString()
		{
			// For example, a FileName of "dir/board.sch" gives "Loading board.sch (Version 4.0)".
			return "Loading " + Path.GetFileName(FileName) + " (Version 4.0)";
		}

		/// <summary>
		/// Every directive parameter is hidden, placed at the set's location and added to the set.
		/// The created parameter is returned to the caller.
		/// </summary>
		private ISchDataParameter AddDirectiveParameter(TParameterType type, string name, string value, string description, TLocation location, ISchDataParameterSet parameterSet)
		{
			ISchDataParameter parameter = CreateObject((int)TPIEOType.ePIEXT_Parameter) as ISchDataParameter;

			parameter.SetParamType(type);
			parameter.SetName(name);
			parameter.SetText(value);
			parameter.SetDescription(description);
			parameter.SetIsHidden(true);
			parameter.MoveToXY(location.X, location.Y);

			parameterSet.AddEx(parameter);

			return parameter;
		}

		private void AddRoutingTrackWidthDirectiveParameter(ISchDataParameterSet parameterSet, TLocation location, int width)
		{
			//Object String
			string widthString = (width).ToString();
			string name = "Rule";
			string value = "RULEKIND{}Width" +
		  			   "[]NETSCOPE{}DifferentNets" +
		  			   "[]LAYERKIND{}SameLayer" +
		  			   "[]NAME{}Schematic Width Constraint" +
		  			   "[]MAXLIMIT{}" + widthString + "mil" +
		  			   "[]MINLIMIT{}" + widthString + "mil" +
		  			   "[]PREFEREDWIDTH{}" + widthString + "mil" +
		  			   "[]PcbType{}CylelorPcb";

			string description = "Width Constraint [Pref Width = " + widthString + "mil" +
								 "    Min Width = " + widthString + "mil" +
								 "    Max Width = " + widthString + "mil" +
								 "]";

			AddDirectiveParameter(TParameterType.eRULE_PARAMETER, name, value, description, location, parameterSet);
		}

		private void AddRoutingViaWidthDirectiveParameter(ISchDataParameterSet parameterSet, TLocation location, int diameter)
		{
			// The via value is the diameter minus 20, never below zero. For example, 50 gives 30,
			// and 15 gives 0 instead of -5.
			string diameterValue = Math.Max(diameter - 20, 0).ToString();
			string name = "Rule";
			string value = "RULEKIND{}RoutingVias" +
						"[]NETSCOPE{}DifferentNets" +
						"[]LAYERKIND{}SameLayer" +
						"[]NAME{}Schematic Routing Via Style" +
						"[]HOLEWIDTH{}" + diameterValue + "mil" +
						"[]WIDTH{}" + diameterValue + "mil" +
						"[]VIASTYLE{}Through Hole" +
						"[]MINHOLEWIDTH{}" + diameterValue + "mil" +
						"[]MINWIDTH{}" + diameterValue + "mil" +
						"[]MAXHOLEWIDTH{}" + diameterValue + "mil" +
						"[]MAXWIDTH{}" + diameterValue + "mil" +
						"[]PcbType{}CylelorPcb";

			string description = "Routing Via Style [Pref Size = " + diameterValue + "mil" +
											     "    Pref Hole Size = " + diameterValue + "mil" + "]";

			AddDirectiveParameter(TParameterType.eRULE_PARAMETER, name, value, description, location, parameterSet);
		}

		private void AddNetTopologyDirectiveParameter(ISchDataParameterSet parameterSet, TLocation location, TNetTopology netTopology)
		{
			string name = "Rule";
			string value = "RULEKIND{}RoutingTopology" +
						   "[]NETSCOPE{}DifferentNets" +
						   "[]LAYERKIND{}SameLayer" +
						   "[]NAME{}Schematic Routing Topology" +
						   "[]TOPOLOGY{}" + Consts.cNetTopologyStrings[netTopology] +
						   "[]PcbType{}CylelorPcb";

			string description = "Routing Topology [" + Consts.cNetTopologyDescStrings[netTopology] + "]";

			AddDirectiveParameter(TParameterType.eSTRING_PARAMETER, name, value, description, location, parameterSet);
		}

		private void AddRoutingPriorityDirectiveParameter(ISchDataParameterSet parameterSet, TLocation location, TRoutePriority priority)
		{
			// Enum.GetValues sorts by unsigned magnitude, so Last() is the highest-valued member.
			// The result is that member's value minus the given priority, so a priority equal to
			// that member gives 0.
			string priorityValue = ((int)Enum.GetValues(typeof(TRoutePriority)).Cast<TRoutePriority>().Last() - (int)priority).ToString();
			string name = "Rule";
			string value = "RULEKIND{}RoutingPriority" +
		  	    	       "[]NETSCOPE{}DifferentNets" +
		  	               "[]LAYERKIND{}SameLayer" +
		  	               "[]NAME{}Schematic Routing Priority" +
		  	               "[]ROUTINGPRIORITY{}" + priorityValue +
		  	               "[]PcbType{}CylelorPcb";
		  	
			string description = "Routing Priority [Priority = " + priorityValue + "]";

			AddDirectiveParameter(TParameterType.eSTRING_PARAMETER, name, value, description, location, parameterSet);
		}

		private void AddRoutingLayerDirectiveParameter(ISchDataParameterSet parameterSet, TLocation location, TSignalLayer layer)
		{
			string name = "Rule";
			string value = string.Empty;
			// When the top layer is chosen, only the top layer is marked TRUE. For any other
			// layer, the top layer is marked FALSE and the chosen layer is marked True.
			if (layer == TSignalLayer.TOP_LAYER)
			{
				value = "RULEKIND{}RoutingLayers" +
			            "[]NETSCOPE{}DifferentNets" +
			            "[]LAYERKIND{}SameLayer" +
			            "[]NAME{}Schematic Routing Layers" +
			            "[]" + Consts.cSignalLayerStrings[TSignalLayer.TOP_LAYER] + "{}TRUE" +
			            "[]PcbType{}CylelorPcb";
			}
			else
			{
				value = "RULEKIND{}RoutingLayers" +
						"[]NETSCOPE{}DifferentNets" +
						"[]LAYERKIND{}SameLayer" +
						"[]NAME{}Schematic Routing Layers" +
						"[]" + Consts.cSignalLayerStrings[TSignalLayer.TOP_LAYER] + "{}FALSE" +
						"[]" + Consts.cSignalLayerStrings[layer] + "{}True" +
						"[]PcbType{}CylelorPcb";
			}

			string description = string.Empty;
			// For example, BOTTOM_LAYER gives "Routing Layers [TopLayer - Disabled BottomLayer -
			// Enabled]", and TOP_LAYER gives "Routing Layers [TopLayer - Enabled BottomLayer -
			// Disabled]".
			if (layer == TSignalLayer.TOP_LAYER)
			{
				description = "Routing Layers [TopLayer - Enabled";
			}
			else
			{
				description = "Routing Layers [TopLayer - Disabled";
			}

			if (layer == TSignalLayer.BOTTOM_LAYER)
			{
				description += " BottomLayer - Enabled]";
			}
			else
			{
				description += " BottomLayer - Disabled]";
			}

			AddDirectiveParameter(TParameterType.eSTRING_PARAMETER, name, value, description, location, parameterSet);
		}
	}
}
