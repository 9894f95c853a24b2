/*
 * Writes a schematic sheet to a serializer as a version-4 file built from four passes over one
 * depth-one iterator of spatial objects and labels. Run first clones every component found down to
 * depth three into an export cache, storing each original's cache index in its general field, then
 * writes a header and a total weight. ExportComponentsV1 writes fonts, the cache, title-block
 * parameters, sheet settings, the objects and auto junctions; V2 adds part field data, cached
 * components in V15 form and junction lock flags; V3 writes implementation lists; V4 writes
 * component unique ids. The finally block resets the parts' general fields and closes the progress
 * status even if a pass throws.
 */
using Melnotro.Sch.DataModel.FileFormats;
using Melnotro.Sch.DataModel.FontManager;
using Melnotro.Sch.DataModel.Iterator;
using Melnotro.Sch.DataModel.Events;
using Melnotro.Sch.DataModel.Objects;
using rt_basic;
using RT_SchDataModel;
using Rt_Schematic;
using RT_Workspace;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Melnotro.Sch.DataModel.ImportExport
{
    public class SchDataExporterSheetV4 : SchDataExporterLibraryV4
    {
        /// <summary>
        /// Yields null when the document passed to the constructor is not an ISchDataSheet.
        /// </summary>
        private ISchDataSheet Sheet { get { return Document as ISchDataSheet; } }

		public SchDataExporterSheetV4(ISchDataSheet sheet, string fileName,
			ISchDataSerializer serializer, IDataModelEventHandler eventHandler)
			: base(sheet, fileName, serializer, eventHandler)
		{
		}

		public override void Run()
		{
			// The data format is chosen from the serializer type and GetVersion before anything is
			// written.
			Document.SetDataFormat(FileFormatUtils.GetDataFormatByParameters(Serializer.GetSerializerType(), GetVersion()));

			// The progress total starts as the count of all levels of the sheet; the cache weight
			// is added to sheetWeight only after InitializeStatus has used it.
			int sheetWeight = this.Sheet.CountAllLevels();

			this.InitializeStatus(this.GetStatusString(), sheetWeight);

			try
			{
				// The same iterator is enumerated again in each of the four passes, so every pass
				// sees the same filtered set of top-level objects.
				SchDataIterator iterator = new SchDataIterator(Sheet);
				iterator.SetDepth(TLookupDepth.cSchDataLookupDepthOne);
				// The filter is the spatial object ids with the core label id appended as one
				// extra last entry.
				TObjectId[] filterIds = SchDataConsts.SpatialObjectObjectIdSet.Clone() as TObjectId[];
				Array.Resize(ref filterIds, filterIds.Length+1);
				filterIds[filterIds.Length-1] = TObjectId.cCoreLabelObject;
				TObjectSet filter = new TObjectSet(filterIds);
				iterator.AddObjectIdFilter(filter);

				List<ISchDataComponent> cache = new List<ISchDataComponent>();
				// Runs before the header because the Weight field written next includes the cached
				// components' level counts.
				this.CopyComponentsIntoExportCache(cache);
				sheetWeight += this.GetExportCacheWeight(cache);
				
				this.Serializer.Export_String("Cylelor for Windows - Schematic Capture Binary File Version 1.2 - 2.0", "HEADER");
				this.Serializer.Export_LongInt(sheetWeight, "Weight");
				
				// Fetched once so the V1 pass, which writes these junctions as connection objects,
				// and the V15 pass, which writes one lock flag per junction, use the same list and
				// count.
				ISchDataVertices autoJunctionList = this.GetAutoJunctionList();
				this.ExportComponentsV1(cache, iterator, autoJunctionList);
				this.ExportComponentsV2(cache, iterator, autoJunctionList);
				this.ExportComponentsV3(iterator);
				this.ExportComponentsV4(iterator);
			}
			finally
			{
                Sheet.ResetPartsGeneralField();
				this.FinalizeStatus();
			}
		}

		private void ExportComponentsV1(List<ISchDataComponent> cache, SchDataIterator iterator, ISchDataVertices autoJunctionList)
		{
			// Resets the font save flags, lets the sheet mark the fonts it uses, then builds the
			// translator table; the font table is exported only after these three steps.
			SchDataFontManager.Instance.ResetSaveFlags();
			this.Sheet.MarkFontEntryInFontTable();
			SchDataFontManager.Instance.SetupTranslatorTableForExportToFile();
			this.ExportFontTable();
            this.ExportComponentCache(cache);
			this.ExportNameAddressParameters();
			this.Serializer.Export_Boolean(Sheet.GetHotSpotGridOn(), "HotSpotGridOn");
			this.Serializer.Export_Boolean(Sheet.GetHotSpotGridOn(), "HotSpotGridOn");
			this.Serializer.Export_Coord(Sheet.GetHotSpotGridSize(), "HotSpotGridSize");
			// The raw sheet style goes here; the later SheetStyle field carries the mapped value
			// from GetSheetStyleForExport.
			this.Serializer.Export_Byte((byte)Sheet.GetSheetStyle(), "SheetStyle");
			// Reserved fields are always written as zero.
			this.Serializer.Export_Byte((byte)0, "Reserved1");
			this.Serializer.Export_FontID(Sheet.GetSystemFont(), "SystemFont");
			this.Serializer.Export_LongInt(0, "Reserved2");
			this.Serializer.Export_LongInt(0, "Reserved3");
			this.Serializer.Export_SheetDocumentBorderStyle(Sheet.GetDocumentBorderStyle(), "DocumentBorderStyle");
			this.Serializer.Export_Byte((byte)this.GetSheetStyleForExport(), "SheetStyle");
			this.Serializer.Export_SheetOrientation(Sheet.GetWorkspaceOrientation(), "WorkspaceOrientation");
			this.Serializer.Export_Boolean(Sheet.GetBorderOn(), "BorderOn");
			this.Serializer.Export_Boolean(Sheet.GetTitleBlockOn(), "TitleBlockOn");
			this.Serializer.Export_Color(Sheet.GetColor(), "Color");
			this.Serializer.Export_Color(Sheet.GetAreaColor(), "AreaColor");
			this.Serializer.Export_Boolean(Sheet.GetSnapGridOn(), "SnapGridOn");
			this.Serializer.Export_Coord(Sheet.GetSnapGridSize(), "SnapGridSize");
			this.Serializer.Export_Boolean(Sheet.GetVisibleGridOn(), "VisibleGridOn");
			this.Serializer.Export_Coord(Sheet.GetVisibleGridSize(), "VisibleGridSize");
			this.Serializer.Export_Coord(Sheet.GetCustomX(), "CustomX");
			this.Serializer.Export_Coord(Sheet.GetCustomY(), "CustomY");
			this.Serializer.Export_Boolean(Sheet.GetUseCustomSheet(), "UseCustomSheet");

			// ExportDataV1 writes everything except implementation lists and parameters.
			foreach (ISchDataObject obj in iterator)
			{
				this.ExportDataV1(obj);
			}

			// Auto junctions follow the sheet objects, and byte 255 then closes the section.
			this.ExportConnectionJunctionsV1(autoJunctionList);
			this.Serializer.Export_Byte((byte)255, "EndInstruction");
		}

		private void ExportComponentsV2(List<ISchDataComponent> cache, SchDataIterator iterator, ISchDataVertices autoJunctionList)
		{
			this.Serializer.Export_Byte((byte)203, "RECORD");

			// Objects that are not components arrive as null and write nothing.
			foreach (ISchDataObject obj in iterator)
			{
                ExportPartDataV15(obj as ISchDataComponent);
			}

			this.ExportComponentCacheV15(cache);

			this.Serializer.Export_Boolean(Sheet.GetReferenceZonesOn(), "ReferenceZonesOn");
			this.Serializer.Export_ShortInt(Sheet.GetCustomXZones(), "CustomXZones");
			this.Serializer.Export_ShortInt(Sheet.GetCustomYZones(), "CustomYZones");
			this.Serializer.Export_Coord(Sheet.GetCustomMarginWidth(), "CustomMarginWidth");
			this.Serializer.Export_Boolean(Sheet.GetShowTemplateGraphics(), "ShowTemplateGraphics");
			this.Serializer.Export_String(Sheet.GetTemplateFileName(), "TemplateFileName");
			this.Serializer.Export_Byte((byte)255, "EndInstruction");

			// A second walk writes a Locked flag for each junction, then one false flag for each
			// auto junction.
			foreach (ISchDataObject obj in iterator)
			{
			    ExportJunctionV15(obj as ISchDataJunction);
			}

			this.ExportConnectionJunctionsV15(autoJunctionList);
		}

		private void ExportComponentsV3(SchDataIterator iterator)
		{
			// Only implementation lists are written in this section.
			this.Serializer.Export_Byte((byte)205, "RECORD");

			foreach (ISchDataObject obj in iterator)
			{
				this.ExportDataV3(obj);
			}

			this.Serializer.Export_Byte((byte)255, "EndInstruction");
		}

		private void ExportComponentsV4(SchDataIterator iterator)
		{
			this.Serializer.Export_Byte((byte)206, "RECORD");

			foreach (ISchDataObject obj in iterator)
			{
				// Only components emit a record: one UniqueID string each, in iterator order.
				this.ExportPartUniqueId(obj);
			}

			this.Serializer.Export_Byte((byte)255, "EndInstruction");
		}

		private void ExportNameAddressParameters()
		{
			// The fields are always written in this order: organisation, four address lines,
			// title, document number, revision, sheet number and sheet count.
			this.ExportStringSystemParameter(TSystemParameterKind.cSystemParameterOrganisation, "Organisation");

			this.ExportStringSystemParameter(TSystemParameterKind.cSystemParameterAddress1, "Address1");
			this.ExportStringSystemParameter(TSystemParameterKind.cSystemParameterAddress2, "Address2");
			this.ExportStringSystemParameter(TSystemParameterKind.cSystemParameterAddress3, "Address3");
			this.ExportStringSystemParameter(TSystemParameterKind.cSystemParameterAddress4, "Address4");

			this.ExportStringSystemParameter(TSystemParameterKind.cSystemParameterTitle, "Title");
			this.ExportStringSystemParameter(TSystemParameterKind.cSystemParameterDocNum, "DocNum");
			this.ExportStringSystemParameter(TSystemParameterKind.cSystemParameterRevision, "Revision");

			this.ExportIntSystemParameter(TSystemParameterKind.cSystemParameterSheetNum, "SheetNum");
			this.ExportIntSystemParameter(TSystemParameterKind.cSystemParameterSheetCount, "SheetCount");
		}


		private void ExportStringSystemParameter(TSystemParameterKind kind, string name)
		{
			// The kind is mapped to a parameter name; a parameter missing from the sheet is
			// written as an empty string.
			var paraName = RT_Workspace.Consts.cSystemParameterNames[kind];
			var paraValue = Sheet.GetParameterByName(paraName);
			var valueStr = paraValue?.GetText() ?? string.Empty;
			this.Serializer.Export_DynamicString(valueStr, name);
		}

		private void ExportIntSystemParameter(TSystemParameterKind kind, string name)
		{
			var paraName = RT_Workspace.Consts.cSystemParameterNames[kind];
			var paraValue = Sheet.GetParameterByName(paraName);
			var valueStr = paraValue?.GetText() ?? string.Empty;
			// Text such as "3" gives 3; empty or non-numeric text gives 0.
			if (!Int32.TryParse(valueStr, out int valueInt))
				valueInt = 0;

			this.Serializer.Export_ShortInt(valueInt, name);
		}

		/// <summary>
		/// Depth three reaches components below the top level, unlike the depth-one iterator used
		/// by the export passes.
		/// </summary>
		private void CopyComponentsIntoExportCache(List<ISchDataComponent> cache)
		{
			SchDataIterator iterator = new SchDataIterator(Sheet);
			iterator.SetDepth(TLookupDepth.cSchDataLookupDepthThree);
			iterator.AddObjectIdFilter(SchDataConsts.ComponentObjectSet);

			foreach (ISchDataObject obj in iterator)
			{
				ISchDataComponent component = obj as ISchDataComponent;
				if (component != null)
				{
					ISchDataComponent clonedCompoment = this.CloneComponentForExport(component);
					// The original receives the index its clone will have. For example, the first
					// component gets 0 and the second gets 1, and the clone is what goes into the
					// cache.
					component.SetGeneralField(cache.Count);
					cache.Add(clonedCompoment);
				}
			}
		}

		private void ExportComponentCache(List<ISchDataComponent> cache)
		{
			// The count comes first, then a V10 header and body for each cached component.
			this.Serializer.Export_ShortInt(cache.Count, "CacheCount");

			foreach (ISchDataComponent component in cache)
			{
				this.ExportComponentHeaderV10(component);
				this.ExportComponentBodyV10(component);
			}
		}

		private void ExportComponentCacheV15(List<ISchDataComponent> cache)
		{
			this.Serializer.Export_Byte((byte)203, "RECORD");
			this.Serializer.Export_ShortInt(cache.Count, "CacheCount");

			foreach (ISchDataComponent component in cache)
			{
			    ExportComponentV15(component);
				// Progress advances once per cached component by its level count.
				this.UpdateStatus(component.CountAllLevels());
			}
		}

		private int GetExportCacheWeight(List<ISchDataComponent> cache)
		{
			// Sums CountAllLevels over the cache; an empty cache gives 0.
			int weight = 0;
			foreach (ISchDataComponent component in cache)
			{
				weight += component.CountAllLevels();
			}
			return weight;
		}

		private void ExportParameter(ISchDataParameter parameter)
		{
			// A notify-about-to-be-saved event is raised for each parameter before its record
			// (type 36) is written.
			this.ThrowEvent(parameter, (int)TSchDataApiEventId.cSchDataApiEventNotifyAboutToBeSaved);
			this.Serializer.Export_Byte((byte)36, "RECORD");
			this.Serializer.Export_Coord(parameter.GetLocation().X, "Location.X");
			this.Serializer.Export_Coord(parameter.GetLocation().Y, "Location.Y");
			this.Serializer.Export_RotationBy90(parameter.GetOrientation(), "Orientation");
			this.Serializer.Export_Color(parameter.GetColor(), "Color");
			this.Serializer.Export_FontID(parameter.GetFontID(), "FontID");
			this.Serializer.Export_Boolean(false, "Selection"); // Ignored and set to false on save
			this.Serializer.Export_Boolean(parameter.GetIsHidden(), "IsHidden");
			this.Serializer.Export_DynamicString(parameter.GetFormulaText(), "Text");
		}

		private void ExportPartDataV15(ISchDataComponent component)
		{
			if (component == null)
				return;

			// The part record is the colours, two flags and exactly eight parameter records.
			this.Serializer.Export_Instruction((byte)1, "RECORD");
			this.Serializer.Export_Color(component.GetAreaColor(), "AreaColor");
			this.Serializer.Export_Color(component.GetColor(), "Color");
			this.Serializer.Export_Color(component.GetPinColor(), "PinColor");
			this.Serializer.Export_Boolean(component.GetOverideColors(), "OverideColors");
			this.Serializer.Export_Boolean(component.GetDisplayFieldNames(), "DisplayFieldNames");

			List <ISchDataParameter> parameters = new List <ISchDataParameter>();
			this.GetPartFieldParametersV15(component, parameters);
			// Only the first eight field parameters are written; any beyond that are dropped.
			int parametersCount = Math.Min(parameters.Count, 8);
			for (int i=0; i < parametersCount; i++)
			{
				this.ExportParameter(parameters[i]);
			}

			if (parametersCount < 8)
			{
				// Slots with no parameter are filled by a hidden parameter placed at the
				// component's location.
				SchDataParameter emptyParameter = new SchDataParameter(null, TObjectId.cParameterObject);
				emptyParameter.MoveToXY(component.GetLocation().X, component.GetLocation().Y);
				emptyParameter.SetIsHidden(true);
				// Writes 8 minus parametersCount copies. For example, with 3 parameters, i runs
				// from 4 to 8, giving 5 empty records and 8 records in total.
				for (int i=parametersCount+1; i <= 8; i++)
				{
					this.ExportParameter(emptyParameter);
				}
			}

			this.UpdateStatus(component.CountAllLevels());
		}

		private void ExportJunctionV15(ISchDataJunction junction)
		{
			if (junction != null)
			{
				this.Serializer.Export_Boolean(junction.GetLocked(), "Locked");
				this.UpdateStatus(junction.CountAllLevels());
			}
		}

		private void ExportDataV1(ISchDataObject obj)
		{
			ISchDataGraphicalObject graphicalObject = obj as ISchDataGraphicalObject;
			// Implementation lists are left to the V3 pass, and parameters are skipped here.
			if (graphicalObject != null && graphicalObject.GetObjectID() != TObjectId.cImplementationListObject && graphicalObject.GetObjectID() != TObjectId.cParameterObject)
			{
				this.FileFormat.ExportToFile(this.Serializer, graphicalObject);
				this.UpdateStatus(graphicalObject.CountAllLevels());
			}
		}

		private void ExportDataV3(ISchDataObject obj)
		{
			ISchDataGraphicalObject graphicalObject = obj as ISchDataGraphicalObject;
			// This is the counterpart of ExportDataV1's filter: only implementation lists pass.
			if (graphicalObject != null && graphicalObject.GetObjectID() == TObjectId.cImplementationListObject)
			{
				this.FileFormat.ExportToFile(this.Serializer, graphicalObject);
				this.UpdateStatus(graphicalObject.CountAllLevels());
			}
		}
		private void ExportPartUniqueId(ISchDataObject obj)
		{
			var component = obj as ISchDataComponent;
			if (component != null)
			{
				this.Serializer.Export_String(component.GetUniqueId(), "UniqueID");
			}
		}

		private void ExportConnectionJunctionsV1(ISchDataVertices autoJunctionList)
		{
			// Vertex lists are indexed from 1 to Count inclusive.
			int count = autoJunctionList.Count();
			for (int i = 1; i <= count; i++)
			{
				// A new connection object is created for each location and written unlocked
				// through the file format.
				ISchDataJunction junction = SchDataModel.Instance.CreateDataModelObject(null, TObjectId.cConnectionObject) as ISchDataJunction;
				junction.SetLocation(autoJunctionList.GetLocation(i));
				junction.SetLocked(false);
				this.FileFormat.ExportToFile(this.Serializer, junction);
			}
		}

		private void ExportConnectionJunctionsV15(ISchDataVertices autoJunctionList)
		{
			int count = autoJunctionList.Count();
			for (int i = 1; i <= count; i++)
			{
				// Auto junctions are always written as unlocked.
				this.Serializer.Export_Boolean(false, "Locked");
			}
		}

		private ISchDataVertices CreateAutoJunctionConnectionList(ISchDataSheet sheet)
		{
			List<TLocation> allWireVertices = new List<TLocation>();
			SchDataIterator iterator = new SchDataIterator(sheet);
			iterator.SetDepth(TLookupDepth.cSchDataLookupDepthOne);
			iterator.AddObjectIdFilter(SchDataConsts.WireObjectSet);
			foreach (ISchDataObject obj in iterator)
			{
				ISchDataWire wire = obj as ISchDataWire;
				if (wire != null)
				{
					ISchDataVertices vertices = wire.GetVertices();
					int count = vertices.Count();
					for (int i = 1; i <= count; i++)
					{
						allWireVertices.Add(vertices.GetLocation(i));
					}
				}
			}

			// Keeps each location that occurs more than twice across all wire vertices. For
			// example, three wire ends meeting at (10,20) give one junction there, while a point
			// shared by only two wires gives none.
			allWireVertices = allWireVertices.GroupBy(i => i, new TLocationComparer()).Where(g => (g.Count() > 2)).Select(j => j.Key).ToList();

			SchDataVertices list = new SchDataVertices();
			foreach (TLocation vertex in allWireVertices)
			{
				list.Add(vertex);
			}

			return list;
		}

		private ISchDataVertices GetAutoJunctionList()
		{
			// An event handler may supply the list itself; otherwise, or when it does not handle
			// the event, the list is computed from the wires.
			if (EventHandler != null)
			{
				SchDataFillAutoJunctionListEvent evt = new SchDataFillAutoJunctionListEvent(this.Sheet);
				if (EventHandler.HandleEvent((int)TSchDataApiEventId.cSchDataApiEventRequestFillAutoJunctionList, evt))
				{
					return evt.GetList();
				}
			}
			return this.CreateAutoJunctionConnectionList(Sheet);
		}

		private ISchDataComponent CloneComponentForExport(ISchDataComponent component)
		{
			// A handler may produce the clone; otherwise, or when it does not handle the event,
			// Replicate is used.
			if (EventHandler != null)
			{
				SchDataDataObjectCloneForExport evt = new SchDataDataObjectCloneForExport(component);
				if (EventHandler.HandleEvent((int)TSchDataApiEventId.cSchDataApiEventCloneComponentForExport, evt))
				{
					return evt.GetDestinationDataObject() as ISchDataComponent;
				}
			}
			return component.Replicate() as ISchDataComponent;
		}

		protected void ThrowEvent(ISchDataObject obj, int code)
		{
			// The event carries no file format version; the data model instance dispatches it for
			// the object with the given code.
			SchDataImportExportEvent evt = new SchDataImportExportEvent(TFileFormatVersion.cSchFileFormatVersionNone);
			SchDataModel.Instance.HandleEvent(obj, code, evt);
		}

		private TSheetStyle GetSheetStyleForExport()
		{
			// Ribbon styles are folded into plain letters: A, B and D ribbons become A, C and E
			// ribbons become B, and F, G and H ribbons become C, D and E. Any other style is
			// returned unchanged.
			switch (this.Sheet.GetSheetStyle())
			{
				case TSheetStyle.cSheetStyleARibbon:
				case TSheetStyle.cSheetStyleBRibbon:
				case TSheetStyle.cSheetStyleDRibbon:
					return TSheetStyle.cSheetStyleA;
				case TSheetStyle.cSheetStyleCRibbon:
				case TSheetStyle.cSheetStyleERibbon:
					return TSheetStyle.cSheetStyleB;
				case TSheetStyle.cSheetStyleFRibbon:
					return TSheetStyle.cSheetStyleC;
				case TSheetStyle.cSheetStyleGRibbon:
					return TSheetStyle.cSheetStyleD;
				case TSheetStyle.cSheetStyleHRibbon:
					return TSheetStyle.cSheetStyleE;
				default:
					return this.Sheet.GetSheetStyle();
			}
		}

		private string GetStatusString()
		{
			// Only the file name, without its directory, appears in the status text.
			return "Saving " + Path.GetFileName(this.FileName) + " (Version 4.0)";
		}
	}
}
