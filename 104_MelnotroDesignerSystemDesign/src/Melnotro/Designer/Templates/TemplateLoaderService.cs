/*
 * Loads a schematic template file through the schematic server and turns it into a SheetTemplate
 * made of sheet properties, drawing primitives and named parameters. The measurement system is
 * derived first, because both sheet properties and primitives convert their lengths with it. The
 * document is then walked twice with separate iterators: once over every object for
 * SheetTemplatePrimitiveFactory, and once filtered to parameters. Each iterator is destroyed in a
 * finally block, and each visited object is handed to ComObjectReleaser after use.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.IO;
using Melnotro.Designer.SystemDesign.External;
using Melnotro.Designer.Templates.Converters;
using Melnotro.Designer.Templates.Primitives;
using Rt_Schematic;
using rt_basic;

namespace Melnotro.Designer.Templates
{
	/// <summary>
	/// Exported through MEF under ITemplateLoaderService, so the composition container supplies it
	/// to importers of that interface.
	/// </summary>
	[Export(typeof(ITemplateLoaderService))]
	public class TemplateLoaderService : ITemplateLoaderService
	{
		public SheetTemplate Load(string templateFileName)
		{
            // A missing file returns null without touching the server. A null server (via the
            // null-conditional call) or a document that fails to load also ends in null.
            if (File.Exists(templateFileName) == false)
            {
                return null;
            }
            
            var serverInterface = GetServerModule();
			using (new ComObjectReleaser(serverInterface))
			{
				var sch_Document = serverInterface?.LoadSchDocumentByPath(templateFileName);
				if (sch_Document != null)
				{
					var measurementSystem = GetMeasurementSystem(sch_Document);
					var sheetProperties = GetSheetProperties(sch_Document, measurementSystem);
					var primitives = GetSheetPrimitives(sch_Document, measurementSystem, serverInterface);
					var sheetParameters = GetSheetParameters(sch_Document);
					var sheetTemplate = new SheetTemplate(sheetProperties, primitives, sheetParameters);
					return sheetTemplate;
				}
			}
			return null;
		}

		private Dictionary<string, string> GetSheetParameters(ISch_Document document)
		{
			var sheetParameters = new Dictionary<string,string>();
			var iterator = document.SchIterator_Create();

			try
			{
				var objectSet = new TObjectSet(TObjectId.eParameter);
				iterator.AddFilter_ObjectSet(ref objectSet);
				iterator.SetState_IterationDepth(TIterationDepth.eIterateSingleObject);

				{
					var parameter = iterator.FirstSchObject() as ISch_Parameter;
					while (parameter != null)
					{
						var name = parameter.GetState_Name();
						// Null or empty names are skipped, and the first parameter with a given
						// name wins. The ContainsKey check keeps Dictionary.Add from throwing on
						// duplicates.
						if (string.IsNullOrEmpty(name) == false && sheetParameters.ContainsKey(name) == false)
						{
							sheetParameters.Add(name, parameter.GetState_Text());
						}
						ComObjectReleaser.ReleaseComObject(parameter);
						parameter = iterator.NextSchObject() as ISch_Parameter;
					} 
				}
			}
			finally
			{
				document.SchIterator_Destroy(ref iterator);
			}

			return sheetParameters;
		}

		private SheetTemplatePrimitive[] GetSheetPrimitives(ISch_Document document, TemplateMeasurementSystem measurementSystem, ISch_ServerInterface serverInterface)
		{
			var primitives = new List<SheetTemplatePrimitive>();
			var iterator = document.SchIterator_Create();

			try
			{
				// This iterator has no filter, so every object the document yields is offered to
				// the factory. Objects that are not graphical are passed as null after the
				// as-cast.
				var schPrimitive = iterator.FirstSchObject();
				while (schPrimitive != null)
				{
					var newPrimitives = SheetTemplatePrimitiveFactory.CreatePrimitives(schPrimitive as ISch_GraphicalObject, measurementSystem, serverInterface);
					primitives.AddRange(newPrimitives);
					ComObjectReleaser.ReleaseComObject(schPrimitive);
					schPrimitive = iterator.NextSchObject();
				}
			}
			finally
			{
				document.SchIterator_Destroy(ref iterator);
			}

			return primitives.ToArray();
		}

		private SheetTemplateProperties GetSheetProperties(ISch_Document document, TemplateMeasurementSystem measurementSystem)
		{
			// StandardSizeName is the document name without its extension; for example, A4.SchDot
			// gives A4.
			var sheetProperties = new SheetTemplateProperties()
			{
				MeasurementSystem = measurementSystem,
				ShowZones = document.GetState_ReferenceZonesOn(),
				TemplateFileName = document.GetState_DocumentName(),
				StandardSizeName = Path.GetFileNameWithoutExtension(document.GetState_DocumentName())

			};
			// Custom sheets take size, zone counts and margin from the custom fields, and standard
			// sheets take them from the sheet-size fields. Sizes and margin are then converted to
			// the measurement system.
			var isCustomSize = document.GetState_UseCustomSheet();
			var sizeX = isCustomSize ? document.GetState_CustomX() : document.GetState_SheetSizeX();
			var sizeY = isCustomSize ? document.GetState_CustomY() : document.GetState_SheetSizeY();
			sheetProperties.Size = new System.Windows.Size(SchematicUnitValueConverter.Convert(sizeX, sheetProperties.MeasurementSystem), SchematicUnitValueConverter.Convert(sizeY, sheetProperties.MeasurementSystem));
			sheetProperties.HorizontalZoneCount = isCustomSize ? document.GetState_CustomXZones() : document.GetState_SheetZonesX();
			sheetProperties.VerticalZoneCount = isCustomSize ? document.GetState_CustomYZones() : document.GetState_SheetZonesY();

			var marginWidth = isCustomSize ? document.GetState_CustomMarginWidth() : document.GetState_SheetMarginWidth();
			// The single margin width is applied to all four sides.
			sheetProperties.Margin = new TemplateMargin(SchematicUnitValueConverter.Convert(marginWidth, sheetProperties.MeasurementSystem));
			sheetProperties.ReferenceZoneStyle = SchematicReferenceZoneStyleConverter.Convert(document.GetState_ReferenceZoneStyle());
			return sheetProperties;
		}

		private TemplateMeasurementSystem GetMeasurementSystem(ISch_Document document)
		{
			var units = document.GetState_Unit();
			var system = SchematicUnitsToMeasurementSystem(units);
			return system;
		}

		private TemplateMeasurementSystem SchematicUnitsToMeasurementSystem(TUnit unit)
		{
			switch (unit)
			{
				// Any unit value not listed here throws, so Load fails with ArgumentException for
				// a document in any other unit.
				case TUnit.eUnit_None:
				case TUnit.eUnit_IMPERIAL:
				case TUnit.eUnit_SI_TENTHS:
				case TUnit.eUnit_MIL:
					return TemplateMeasurementSystem.Imperial;
				case TUnit.eUnit_MM:
				case TUnit.eUnit_METRIC:
				case TUnit.eUnit_SI_MILS:
				case TUnit.eUnit_SI_FACTOR10:
					return TemplateMeasurementSystem.Metric;
				default:
					throw new ArgumentException("unit");
			}
		}

		private ISch_ServerInterface GetServerModule()
		{
			var serverModuleName = "SCH";
			// If the SCH server module is not found, it is started and looked up again. A failed
			// start, or a module that is not a schematic server, ends up as null, which Load turns
			// into a null result.
			var schServerModule = DXP.GlobalVars.Client.GetServerModuleByName(serverModuleName);

			if (schServerModule == null)
			{
				DXP.GlobalVars.Client.StartServer(serverModuleName);
				schServerModule = DXP.GlobalVars.Client.GetServerModuleByName(serverModuleName);
			}

			return schServerModule as ISch_ServerInterface;
		}
	}
}
