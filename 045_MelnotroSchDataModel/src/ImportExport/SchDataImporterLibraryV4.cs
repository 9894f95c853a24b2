/*
 * Reads a version 4.0 binary schematic library stream into a library document. It can load the
 * whole library, or find and build one component by its library reference. Run() reads the header,
 * the system parameters, a font table and a table of component headers, each giving a file
 * position and aliases. It then seeks to each recorded position to read the component body:
 * library fields, footprints, designator, the primitives of every part and display mode, and a
 * version 1.5 block of part field names. Afterwards it merges pins repeated across parts, gives
 * hidden pins hidden nets and drops placeholder parameters. Objects are created, destroyed,
 * aligned and announced through the optional event handler, and a component's general field
 * decides whether its body is read.
 */
using System;
using System.Collections.Generic;

using Rt_Schematic;
using RT_Workspace;

using RT_SchDataModel;
using Melnotro.Sch.DataModel.Events;
using Melnotro.Sch.DataModel.FileFormats;
using Melnotro.Sch.DataModel.Iterator;
using Melnotro.Sch.DataModel.Objects;

namespace Melnotro.Sch.DataModel.ImportExport
{
	/// <summary>
	/// Importer for version 4.0 binary libraries. It reads the stream in a fixed order through the
	/// serializer, and keeps the target document cast to a library for the library-specific steps.
	/// </summary>
	public class SchDataImporterLibraryV4 : SchDataImporterExporterBase
	{
		public SchDataImporterLibraryV4(RT_SchDataModel.ISchDataDocument library, string fileName, RT_SchDataModel.ISchDataSerializer serializer, RT_SchDataModel.IDataModelEventHandler eventHandler) :
			base(library, fileName, serializer, eventHandler)
		{
			// The "as" cast leaves this field null when the document is not a library. The
			// iteration and creation code below reads it.
			this.library = library as RT_SchDataModel.ISchDataLibrary;
		}

		/// <summary>
		/// Loads every component of the stream. All headers are read first, then each body is read
		/// by seeking to the position stored in its header, so the serializer must support random
		/// access.
		/// </summary>
		public override void Run()
		{
			// Runs the base setup first. The code below relies on Serializer and Document being
			// ready.
			base.Run();

			// Initialize fields
			SchDataLibraryIterator libraryIterator = new SchDataLibraryIterator(library);
			// Components already in the library are marked Uninitialized. ImportComponentBody then
			// skips them, and only components created in this pass get a body read.
			libraryIterator.AddObjectIdFilter(SchDataConsts.ComponentObjectSet);
			foreach (RT_SchDataModel.ISchDataObject obj in libraryIterator)
			{
				(obj as RT_SchDataModel.ISchDataComponent)?.SetGeneralField(TGeneralFields.Uninitialized);
			}

			// Read header
			library.SetDataFormat("Advanced Schematic binary library v4.0 (*.lib)");
			library.SetDisplayUnit(TUnit.Mils);

			// The header text is read only to move the stream past it. Unlike Run(string), this
			// path does not check it.
			string header = string.Empty;
			Serializer.Import_String(ref header, "HEADER");
			int weight = 0;
			// Weight is read to keep the stream position in step. Its value is not stored.
			Serializer.Import_LongInt(ref weight, "Weight");
			ImportNameAddressParameters();
			SchDataImporterExporterUtils.ImportFontTableV40(Serializer);

			// Read component headers
			int componentCount = 0;
			// Each header entry is a 32-bit file position followed by the alias list.
			Serializer.Import_ShortInt(ref componentCount, "ComponentCount");
			// Progress is sized by the number of components and advanced by one per body read
			// below.
			InitializeStatus(GetStatusString(), componentCount);
			try
			{
				for (int i = 0; i < componentCount; ++i)
				{
					// A component is created per header entry. Its library reference is later
					// taken from the first alias when it is still "*" (see
					// ImportComponentHeaderV10).
					RT_SchDataModel.ISchDataComponent component = CreateObject((int)BinTag.Component) as RT_SchDataModel.ISchDataComponent;

					int filePosition = 0;
					Serializer.Import_LongInt(ref filePosition, "FilePosition");
					component.SetFilePosition(filePosition);

					ImportComponentHeaderV10(component);

					// Inserting at index 0 puts the list in reverse file order. Bodies are still
					// found correctly because each one is reached by seeking to its own stored
					// file position.
					library.GetComponentList().Insert(0, component);
					library.SetOwnershipFields(component);
					// ChildrenInitialized is the flag ImportComponentBody checks before reading a
					// body. Without it, the new component would be skipped.
					component.SetGeneralField(TGeneralFields.ChildrenInitialized);
				}

				// Read component bodies
				byte instruction = 0;
				// Consumes the record instruction between the header table and the bodies. Its
				// value is not checked.
				Serializer.Import_Instruction(ref instruction, "RECORD");
				// Reuses the filtered iterator from the start of Run. It visits both pre-existing
				// and new components, but only new ones pass the flag check in
				// ImportComponentBody.
				foreach (RT_SchDataModel.ISchDataObject obj in libraryIterator)
				{
					RT_SchDataModel.ISchDataComponent component = obj as RT_SchDataModel.ISchDataComponent;
					ImportComponentBody(component);

					// Update process status (current loaded component count)
					UpdateStatus(1);
				}

				Serializer.Import_Instruction(ref instruction, "RECORD");

				// Reduce
				ReduceComponentsCommonPins(library);
				// Hidden nets are set after common pins have been merged, so pins removed as
				// duplicates never reach that step.
				SetHiddenNetForHiddenPins(library);
				ReduceComponentsUnnecessaryParameters(library);

				// Fires the post-import event for the whole library once every component has been
				// read and reduced.
				UpdateObjectAfterImport(library);
			}
			finally
			{
				// Clean process status
				FinalizeStatus();
			}
		}

		/// <summary>
		/// Loads a single component matching libraryReference, compared case-insensitively against
		/// trimmed aliases. It returns null when the stream header does not match or when no alias
		/// matches. The stream must be positioned at its start.
		/// </summary>
		public RT_SchDataModel.ISchDataComponent Run(string libraryReference)
		{
			string header = string.Empty;
			Serializer.Import_String(ref header, "HEADER");
			// Comparison ignores case. Any other header makes the method return null before
			// anything else is read.
			if (!string.Equals(header, "Cylelor for Windows - Schematic Library Editor Binary File Version 1.2 - 2.0", StringComparison.OrdinalIgnoreCase))
			{
				return null;
			}

			int filePosition = GetComponentFilePosition(libraryReference);
			if (filePosition == UndefinedFilePosition)
			{
				return null;
			}

			RT_SchDataModel.ISchDataComponent component = CreateObject((int)BinTag.Component) as RT_SchDataModel.ISchDataComponent;
			// This path reads no header table, so the library path and reference come from the
			// arguments rather than the stream.
			component.SetLibraryPath(FileName);
			component.SetLibReference(libraryReference);
			component.SetFilePosition(filePosition);
			// Required so that ImportComponentBody actually reads the body instead of returning at
			// once.
			component.SetGeneralField(TGeneralFields.ChildrenInitialized);

			ImportComponentBody(component);

			// The reductions run in this fixed order on just this component. This path also
			// applies simulation defaults, which the full Run() does not.
			ReduceComponentCommonPins(component);
			component.SetHiddenNetForHiddenPins();
			ReduceComponentSimulationParameters(component);
			ReduceComponentUnnecessaryParameters(component);

			SchDataImporterExporterUtils.UpdateComponentLibReferenceAndSimulationImplementation(component, component.GetLibReference(), string.Empty);
			component.UpdatePrimitivesAccessibility();
			component.ResetOrientation();

			return component;
		}

		protected override TFileFormatVersion GetVersion()
		{
			return TFileFormatVersion.Sch;
		}

		/// <summary>
		/// Reads the ten title-block system parameters in the order the stream stores them. The
		/// eight text fields are dynamic strings and the last two are 16-bit integers.
		/// </summary>
		protected void ImportNameAddressParameters()
		{
			ImportStringSystemParameter(TSystemParameterKind.spkOrganization, "Organisation");
			ImportStringSystemParameter(TSystemParameterKind.spkAddress1, "Address1");
			ImportStringSystemParameter(TSystemParameterKind.spkAddress2, "Address2");
			ImportStringSystemParameter(TSystemParameterKind.spkAddress3, "Address3");
			ImportStringSystemParameter(TSystemParameterKind.spkAddress4, "Address4");
			ImportStringSystemParameter(TSystemParameterKind.spkTitle, "Title");
			ImportStringSystemParameter(TSystemParameterKind.spkDocNumber, "DocNum");
			ImportStringSystemParameter(TSystemParameterKind.spkRevision, "Revision");
			ImportIntSystemParameter(TSystemParameterKind.spkSheetNumber, "SheetNum");
			ImportIntSystemParameter(TSystemParameterKind.spkSheetCount, "SheetCount");
		}

		// Reads Component Header as defined in Data Model Specifications: Standard Binary Files #5.
		protected void ImportComponentHeaderV10(RT_SchDataModel.ISchDataComponent component)
		{
			// Reads the alias count, then that many aliases labelled Alias1, Alias2 and so on.
			// While the library reference is still "*", the first alias becomes the reference and
			// later aliases go to the alias list. For example, aliases "74LS00" and "7400" on a
			// fresh component give reference 74LS00 and one alias 7400.
			int aliasCount = 0;
			Serializer.Import_ShortInt(ref aliasCount, "AliasCount");
			for (int i = 1; i <= aliasCount; ++i)
			{
				string aliasName = string.Empty;
				Serializer.Import_String(ref aliasName, "Alias" + i.ToString());
				aliasName = (aliasName ?? string.Empty).Trim();
				if (string.Equals(component.GetLibReference(), "*", StringComparison.OrdinalIgnoreCase))
				{
					component.SetLibReference(aliasName);
				}
				else
				{
					component.GetAliasList().Add(aliasName);
				}
			}
		}

		// Reads Component Body as defined in Data Model Specifications: Standard Binary Files #5.
		protected void ImportComponentBodyV10(RT_SchDataModel.ISchDataComponent component)
		{
			// Reads the body fields in stream order: library path, description, four footprints,
			// eight library fields, designator, sheet part file name, then the parts.
			string libPath = string.Empty;
			Serializer.Import_String(ref libPath, "LibraryPath");
			component.SetLibraryPath(libPath);

			// ComponentDescription
			string description = string.Empty;
			Serializer.Import_String(ref description, "ComponentDescription");
			component.SetComponentDescription(description);

			ImportImplementationListV10(component);

			string simulationType, simulationModel, simulationFile, simulationPins, simulationNetlist, simulationDefaults;
			// The simulation strings are only gathered here. They are handed on after all
			// primitives exist, at the end of this method.
			ImportParameterListV10(component, out simulationType, out simulationModel, out simulationFile, out simulationPins, out simulationNetlist, out simulationDefaults);

			// Designator
			string designator = string.Empty;
			Serializer.Import_String(ref designator, "Designator");
			component.GetDesignator().SetText(designator);

			// Sheet part filename
			string sheetPartFileName = string.Empty;
			Serializer.Import_String(ref sheetPartFileName, "SheetPartFileName");
			component.SetSheetPartFileName(sheetPartFileName);

			int partCount = 0;
			Serializer.Import_ShortInt(ref partCount, "PartCount");
			// Stores one more part than the stream holds, because stream parts get ids 1 to N. For
			// example, PartCount 2 stores 3, reads parts 1 and 2, and leaves id 0 for pins merged
			// as common.
			component.SetPartCount(partCount + 1);
			for (int i = 0; i < partCount; ++i)
			{
				// OrcadXSize
				int orcadXSize = 0;
				// The two size values must be read to stay in step with the stream. They are not
				// stored.
				Serializer.Import_ShortInt(ref orcadXSize, "OrcadXSize");
				// OrcadYSize
				int orcadYSize = 0;
				Serializer.Import_ShortInt(ref orcadYSize, "OrcadYSize");

				// Every part holds three primitive lists in this order: display modes 0, 1 and 2.
				ImportComponentPrimitivesForPartIdAndMode(component, i + 1, 0);
				ImportComponentPrimitivesForPartIdAndMode(component, i + 1, 1);
				ImportComponentPrimitivesForPartIdAndMode(component, i + 1, 2);
			}

			// This sets a document to imported components.
			UpdateObjectAfterImport(component);

			// Only raises an event. Without an event handler, the collected simulation strings are
			// dropped.
			AddComponentSimulationImplementation(component, simulationType, simulationModel, simulationFile,
				simulationPins, simulationNetlist, simulationDefaults);
		}

		// Reads Component Body V1.5 as defined in Data Model Specifications: Standard Binary Files #5.
		protected void ImportComponentV15(RT_SchDataModel.ISchDataComponent component)
		{
			// Version must be 1.5 (implies it really exists in binary stream.)
			string version = string.Empty;
			// When the version marker is not "V 1.5", nothing further is read and the 16 part
			// field names are not processed.
			Serializer.Import_String(ref version, "Version");
			if (!(string.Equals(version, "V 1.5", StringComparison.OrdinalIgnoreCase)))
			{
				// Weird file format. Shouldn't be here.
				return;
			}

			// LibReference isn't used.
			string libReference = string.Empty;
			Serializer.Import_String(ref libReference, "LibReference");

			// Find the simulation implementation.
			RT_SchDataModel.ISchDataImplementation simulationImplementation = SchDataImporterExporterUtils.FindSimulationImplementation(component);

			// PartFieldName1...16
			for (int i = 0; i < 16; ++i)
			{
				string parameterName = string.Empty;
				// Reads 16 part field names. Each one either renames a simulation parameter of the
				// found implementation or becomes a new hidden string parameter.
				Serializer.Import_String(ref parameterName, "PartFieldName" + (i + 1).ToString());
				parameterName = parameterName ?? string.Empty;

				// If it refers to a simulation parameter, update the parameter name; otherwise create new parameter
				if (!SchDataImporterExporterUtils.AddSimulationParameter(component, simulationImplementation, i + 1, parameterName, AddParameterFactory))
				{
					// The new parameter holds "*" as its text.
					// ReduceComponentUnnecessaryParameters later removes such a parameter when its
					// name is empty or contains "Part Field ".
					RT_SchDataModel.ISchDataParameter parameter = AddParameter(TParameterType.String, parameterName.Trim(), "*", component, true);
					// Tags the parameter with its slot number as an offset from
					// NetList1Initialized. Slot 0 gets NetList1Initialized + 1.
					parameter.SetGeneralField(TGeneralFields.NetList1Initialized + i + 1);
				}
			}

			// Runs once after all 16 names, so the netlist translation sees every renamed
			// parameter.
			SchDataImporterExporterUtils.FinishTranslationOfNetlistParameter(simulationImplementation);
		}

		/// <summary>
		/// Walks the same header layout as Run() without creating anything, and returns the file
		/// position of the first component whose trimmed alias equals libraryReference, ignoring
		/// case. It returns UndefinedFilePosition when the table holds no match. It must be called
		/// right after the header string is read.
		/// </summary>
		private int GetComponentFilePosition(string libraryReference)
		{
			string temp = string.Empty;

			int weight = 0;
			// The weight variable doubles as scratch storage for the two integer sheet fields
			// further down.
			Serializer.Import_LongInt(ref weight, "Weight");
			Serializer.Import_DynamicString(ref temp, "Organisation");
			Serializer.Import_DynamicString(ref temp, "Address1");
			Serializer.Import_DynamicString(ref temp, "Address2");
			Serializer.Import_DynamicString(ref temp, "Address3");
			Serializer.Import_DynamicString(ref temp, "Address4");
			Serializer.Import_DynamicString(ref temp, "Title");
			Serializer.Import_DynamicString(ref temp, "DocNum");
			Serializer.Import_DynamicString(ref temp, "Revision");
			Serializer.Import_ShortInt(ref weight, "SheetNum");
			Serializer.Import_ShortInt(ref weight, "SheetCount");
			SchDataImporterExporterUtils.ImportFontTableV40(Serializer);

			int componentCount = 0;
			Serializer.Import_ShortInt(ref componentCount, "ComponentCount");

			for (int i = 0; i < componentCount; ++i)
			{
				int filePosition = 0;
				Serializer.Import_LongInt(ref filePosition, "FilePosition");

				int aliasCount = 0;
				Serializer.Import_ShortInt(ref aliasCount, "AliasCount");
				// Aliases are checked in stream order, and the method returns as soon as one
				// matches. A reference used by two components resolves to the earlier table entry.
				for (int j = 0; j < aliasCount; ++j)
				{
					string aliasName = string.Empty;
					Serializer.Import_String(ref aliasName, "Alias" + (j + 1).ToString());
					aliasName = (aliasName ?? string.Empty).Trim();
					if (string.Equals(aliasName, libraryReference, StringComparison.OrdinalIgnoreCase))
					{
						return filePosition;
					}
				}
			}

			return UndefinedFilePosition;
		}

		/// <summary>
		/// Reads one component body from its stored file position. It needs the component flagged
		/// ChildrenInitialized and its file position already set.
		/// </summary>
		private void ImportComponentBody(RT_SchDataModel.ISchDataComponent component)
		{
			// If the component body has been imported.
			if (component.GetGeneralField() != TGeneralFields.ChildrenInitialized)
			{
				return;
			}

			// Seeking makes the order in which components are visited irrelevant to the stream
			// layout.
			Serializer.Seek(component.GetFilePosition());

			ImportComponentBodyV10(component);
			// The 1.5 block directly follows the 1.0 body. It must be read after
			// ImportComponentBodyV10, because it looks up the simulation implementation that is
			// added there.
			ImportComponentV15(component);
			component.ValidateImplementationsCurrentState();
		}

		// Reads Implementation List as defined in Data Model Specifications: Standard Binary Files #5.
		private void ImportImplementationListV10(RT_SchDataModel.ISchDataComponent component)
		{
			// Four fixed footprint slots labelled Footprint0 to Footprint3. Each non-empty name
			// creates a PCBLIB implementation with one data file link whose location is left
			// empty.
			for (int i = 0; i < 4; ++i)
			{
				string fpName = string.Empty;
				Serializer.Import_String(ref fpName, "Footprint" + i.ToString());
				if (!string.IsNullOrEmpty(fpName))
				{
					// fpName is used as description and model name here.
					ISch_ModelDatafileLink fpLink =
						AddImplementation(fpName, "PCBLIB", fpName, component).GetDatafileLinkList().AddNew();
					fpLink.SetState_EntityName(fpName);
					fpLink.SetState_Location(string.Empty);
					fpLink.SetState_FileKind("PCBLib");
				}
			}
		}

		// Reads Parameter List as defined in Data Model Specifications: Standard Binary Files #5.
		private void ImportParameterListV10(RT_SchDataModel.ISchDataComponent component, out string simulationType, out string simulationModel, out string simulationFile, out string simulationPins, out string simulationNetlist, out string simulationDefaults)
		{
			// All six outputs start empty, so a component with no matching library field passes
			// empty strings on.
			simulationType = string.Empty;
			simulationModel = string.Empty;
			simulationFile = string.Empty;
			simulationPins = string.Empty;
			simulationNetlist = string.Empty;
			simulationDefaults = string.Empty;

			// Eight library fields, labelled LibraryField0 to LibraryField7. Fields that are
			// empty, "*" or only whitespace after trimming are skipped.
			for (int i = 0; i < 8; ++i)
			{
				string s = string.Empty;
				Serializer.Import_String(ref s, "LibraryField" + i.ToString());
				s = string.IsNullOrEmpty(s) ? string.Empty : s.Trim();
				if (!string.IsNullOrEmpty(s) && s != "*")
				{
					// Prefixes are matched on an upper-case copy, while values are cut from the
					// original string, so their case is kept. For example, "Model=BC547" sets
					// simulationModel to "BC547".
					string sUpper = s.ToUpper();

					// There is VHDL_USE -> VHDL model
					if (sUpper.Contains("VHDL_USE"))
					{
						string modelName = component.GetLibReference();
						AddImplementation(modelName, "VHDL", modelName, component);
					}
					else if (sUpper.StartsWith("TYPE="))
					{
						simulationType = s.Substring(5, s.Length - 5);
					}
					else if (sUpper.StartsWith("MODEL="))
					{
						simulationModel = s.Substring(6, s.Length - 6);
					}
					else if (sUpper.StartsWith("FILE="))
					{
						simulationFile = s.Substring(5, s.Length - 5);
					}
					else if (sUpper.StartsWith("PINS="))
					{
						simulationPins = s.Substring(5, s.Length - 5);
					}
					else if (sUpper.StartsWith("NETLIST="))
					{
						simulationNetlist = s.Substring(8, s.Length - 8);
					}
					else if (sUpper.StartsWith("DEFAULTS="))
					{
						simulationDefaults = s.Substring(9, s.Length - 9);
					}
					else
					{
						// Any other text becomes a hidden parameter named after its 1-based slot.
						// For example, slot 0 gives "Text Field1".
						RT_SchDataModel.ISchDataParameter parameter = AddParameter(TParameterType.String, "Text Field" + (i + 1).ToString(), s, component, true);
						parameter.SetIsHidden(true);
					}
				}
			}
		}

		// Reads the component primitives of one part and display mode.
		private void ImportComponentPrimitivesForPartIdAndMode(RT_SchDataModel.ISchDataComponent component, int partId, byte mode)
		{
			// Adds display modes until one exists for this mode index. Reading mode 2 on a
			// component with one mode adds two.
			while (mode > component.GetDisplayModeCount() - 1)
			{
				component.AddDisplayMode();
			}

			byte instruction = 0;
			Serializer.Import_Instruction(ref instruction, "End");

			// Instruction 255 ends the list for this part and mode. Each other code creates an
			// object, and only graphical objects read their data from the stream and are added.
			while (instruction != 255)
			{
				if (CreateObject(instruction) is RT_SchDataModel.ISchDataGraphicalObject primitive)
				{
					FileFormat.ImportFromFile(Serializer, primitive);
					primitive.SetOwnerPartId(partId);
					primitive.SetOwnerPartDisplayMode(mode);
					component.AddEx(primitive);
				}
				Serializer.Import_Instruction(ref instruction, "End");
			}
		}

		/// <summary>
		/// Applies the per-component hidden net step to every component in the library.
		/// </summary>
		private void SetHiddenNetForHiddenPins(RT_SchDataModel.ISchDataLibrary library)
		{
			// Set net identifiers
			SchDataLibraryIterator libraryIterator = new SchDataLibraryIterator(library);
			libraryIterator.SetDepth(TLookupDepth.PartEx);
			libraryIterator.AddObjectIdFilter(SchDataConsts.ComponentObjectSet);
			foreach (RT_SchDataModel.ISchDataObject obj in libraryIterator)
			{
				(obj as RT_SchDataModel.ISchDataComponent)?.SetHiddenNetForHiddenPins();
			}
		}

		// Pins are in the binary stream in opposite order than in the project -> hence pins iterator is useless.
		private List<RT_SchDataModel.ISchDataPin> GetPinListByMode(RT_SchDataModel.ISchDataComponent component, byte mode)
		{
			// Collects the component's pins that belong to the given display mode, in iterator
			// order and across all parts.
			List<RT_SchDataModel.ISchDataPin> pins = new List<RT_SchDataModel.ISchDataPin>();
			SchDataIterator componentIterator = new SchDataIterator(component);
			componentIterator.SetDepth(TLookupDepth.PartEx);
			componentIterator.AddObjectIdFilter(SchDataConsts.PinObjectSet);
			foreach (RT_SchDataModel.ISchDataObject obj in componentIterator)
			{
				if (obj is RT_SchDataModel.ISchDataPin pin && pin.GetOwnerPartDisplayMode() == mode)
				{
					pins.Add(pin);
				}
			}
			return pins;
		}

		/// <summary>
		/// Runs the common-pin merge for each component in the library.
		/// </summary>
		private void ReduceComponentsCommonPins(RT_SchDataModel.ISchDataLibrary library)
		{
			SchDataLibraryIterator libraryIterator = new SchDataLibraryIterator(library);
			libraryIterator.SetDepth(TLookupDepth.PartEx);
			libraryIterator.AddObjectIdFilter(SchDataConsts.ComponentObjectSet);
			foreach (RT_SchDataModel.ISchDataObject obj in libraryIterator)
			{
				if (obj is RT_SchDataModel.ISchDataComponent component)
				{
					ReduceComponentCommonPins(component);
				}
			}
		}

		/// <summary>
		/// Runs the placeholder-parameter cleanup for each component in the library.
		/// </summary>
		private void ReduceComponentsUnnecessaryParameters(RT_SchDataModel.ISchDataLibrary library)
		{
			SchDataLibraryIterator libraryIterator = new SchDataLibraryIterator(library);
			libraryIterator.SetDepth(TLookupDepth.PartEx);
			libraryIterator.AddObjectIdFilter(SchDataConsts.ComponentObjectSet);
			foreach (RT_SchDataModel.ISchDataObject obj in libraryIterator)
			{
				if (obj is RT_SchDataModel.ISchDataComponent component)
				{
					ReduceComponentUnnecessaryParameters(component);
				}
			}
		}

		// Removes common pins used in different modes.
		private void ReduceComponentCommonPins(RT_SchDataModel.ISchDataComponent component)
		{
			// Merges common pins separately in each of the three display modes read from the
			// stream. Pins in different modes are never compared.
			ReduceComponentCommonPinsForMode(component, 0);
			ReduceComponentCommonPinsForMode(component, 1);
			ReduceComponentCommonPinsForMode(component, 2);
		}

		// Removes common pins used in different modes.
		private void ReduceComponentCommonPinsForMode(RT_SchDataModel.ISchDataComponent component, byte mode)
		{
			// Compares every pair of pins that are not already in part 0. Pins with the same
			// designator and name (ignoring case) and the same hidden flag are merged: the earlier
			// pin moves to part 0 and the later one is removed. For example, identical pins in
			// parts 1, 2 and 3 end as one pin in part 0.
			List<RT_SchDataModel.ISchDataPin> pins = GetPinListByMode(component, mode);
			List<RT_SchDataModel.ISchDataPin> pinsToRemove = new List<RT_SchDataModel.ISchDataPin>();

			int pinCount = pins.Count;
			for (int i = 0; i < pinCount - 1; ++i)
			{
				RT_SchDataModel.ISchDataPin pinI = pins[i];
				// The check is made once per outer pin. After its first match moves it to part 0,
				// the inner loop still continues, which removes every later duplicate of it.
				if (pinI.GetOwnerPartId() != 0)
				{
					for (int j = i + 1; j < pinCount; ++j)
					{
						RT_SchDataModel.ISchDataPin pinJ = pins[j];
						if (pinJ.GetOwnerPartId() != 0 && string.Equals(pinI.GetDesignator(), pinJ.GetDesignator(), StringComparison.OrdinalIgnoreCase) && string.Equals(pinI.GetName(),
							pinJ.GetName(), StringComparison.OrdinalIgnoreCase) && pinI.GetIsHidden() == pinJ.GetIsHidden())
						{
							pinI.SetOwnerPartId(0);
							pinJ.SetOwnerPartId(0);
							pinsToRemove.Add(pinJ);
						}
					}
				}
			}

			// Remove pins
			foreach (RT_SchDataModel.ISchDataPin pin in pinsToRemove)
			{
				// Removal waits until both loops finish, so the index-based scan works on a list
				// that does not change.
				component.RemoveEx(pin);
				RT_SchDataModel.ISchDataObject obj = pin;
				DestroyObject(ref obj);
			}
		}

		// We don't need component simulation parameters -> remove component attributes that are not used.
		private void ReduceComponentUnnecessaryParameters(RT_SchDataModel.ISchDataComponent component)
		{
			// Marks a parameter for removal when its text is empty or "*" and its name is empty or
			// contains "Part Field ". Removal happens after the iteration, so the iterator never
			// sees a changed container.
			List<RT_SchDataModel.ISchDataParameter> parametetersToRemove = new List<RT_SchDataModel.ISchDataParameter>();
			SchDataIterator componentIterator = new SchDataIterator(component);
			componentIterator.SetDepth(TLookupDepth.PartEx);
			componentIterator.AddObjectIdFilter(SchDataConsts.ParameterObjectSet);
			foreach (RT_SchDataModel.ISchDataObject obj in componentIterator)
			{
				if (obj is RT_SchDataModel.ISchDataParameter parameter)
				{
					string text = parameter.GetText();
					string name = parameter.GetName();
					if (string.IsNullOrEmpty(text) || text == "*")
					{
						if (string.IsNullOrEmpty(name) || name.Contains("Part Field "))
						{
							parametetersToRemove.Add(parameter);
						}
					}
				}
			}

			foreach (RT_SchDataModel.ISchDataParameter parameter in parametetersToRemove)
			{
				component.RemoveEx(parameter);
				RT_SchDataModel.ISchDataObject obj = parameter;
				DestroyObject(ref obj);
			}
		}

		/// <summary>
		/// For each SIM implementation, overwrites parameters whose text is "Part Field1" to "Part
		/// Field16" with the matching default value, or with empty text when there is none. It then
		/// removes the temporary defaults parameter.
		/// </summary>
		private void ReduceComponentSimulationParameters(RT_SchDataModel.ISchDataComponent component)
		{
			SchDataObjectList implementationList = new SchDataObjectList();
			component.FillImplementationListByModelType("SIM", implementationList);
			int implementationCount = implementationList.Count();
			for (int i = 0; i < implementationCount; ++i)
			{
				RT_SchDataModel.ISchDataImplementation implementation = implementationList.Get(i) as RT_SchDataModel.ISchDataImplementation;
				if (implementation == null)
				{
					continue;
				}

				RT_SchDataModel.ISchDataParameter defaults = implementation.GetParameterByName(ParameterNameTempSimDefaults);
				for (int j = 0; j < 16; ++j)
				{
					// Slots are 1-based. The loop finds only the first parameter with that exact
					// text on the implementation.
					RT_SchDataModel.ISchDataParameter parameter = SchDataUtils.FindFirstParameterByText(implementation, "Part Field" + (j + 1).ToString());
					if (parameter != null)
					{
						if (defaults != null)
						{
							string defaultValue = SchDataImporterExporterUtils.GetDefaultSimulationParameterValue(j + 1, defaults);
							if (string.IsNullOrEmpty(defaultValue))
							{
								parameter.SetText(string.Empty);
							}
							else
							{
								parameter.SetText(defaultValue);
							}
						}
						else
						{
							parameter.SetText(string.Empty);
						}
					}
				}

				// Delete ParameterNameTempSimDefaults.
				if (defaults != null)
				{
					// The defaults parameter is removed only after all 16 slots have read from it.
					implementation.RemoveEx(defaults);
				}
			}
		}

		/// <summary>
		/// Looks up the parameter name for the kind, then updates a document parameter with that
		/// name or creates and adds a new one. Importing twice therefore never duplicates a system
		/// parameter.
		/// </summary>
		private void CreateOrSetSystemParameter(TSystemParameterKind kind, string value)
		{
			string parameterName = RT_Workspace.Consts.cSystemParameterNames[kind];
			RT_SchDataModel.ISchDataParameter parameter = Document.GetParameterByName(parameterName);
			if (parameter != null)
			{
				parameter.SetText(value);
			}
			else
			{
				parameter = CreateObject((int)BinTag.SchParameter) as RT_SchDataModel.ISchDataParameter;
				parameter.SetName(parameterName);
				parameter.SetText(value);
				Document.AddEx(parameter);
			}
		}

		// In Binary File Version 4.0, Strings as dynamic strings
		private void ImportStringSystemParameter(TSystemParameterKind kind, string name)
		{
			// Reads a dynamic string and stores it as the system parameter of the given kind.
			string value = string.Empty;
			Serializer.Import_DynamicString(ref value, name);

			CreateOrSetSystemParameter(kind, value);
		}

		/// <summary>
		/// Reads a 16-bit integer and stores its decimal text, for example sheet number 3 as "3".
		/// </summary>
		private void ImportIntSystemParameter(TSystemParameterKind kind, string name)
		{
			int value = 0;
			Serializer.Import_ShortInt(ref value, name);
			CreateOrSetSystemParameter(kind, value.ToString());
		}

		/// <summary>
		/// Wraps AddParameter so it can be passed as a delegate to the simulation parameter helper.
		/// </summary>
		private RT_SchDataModel.ISchDataParameter AddParameterFactory(TParameterType type, string name, string value, RT_SchDataModel.ISchDataContainer container, bool alignRequired)
		{
			return AddParameter(type, name, value, container, alignRequired);
		}

		// Makes component and library document linked together.
		private void UpdateObjectAfterImport(RT_SchDataModel.ISchDataObject obj)
		{
			// Raises the import-update event with the document's unit system and minor version. It
			// falls back to mils and 0 when there is no document, and does nothing when there is
			// no event handler.
			if (EventHandler != null)
			{
				TUnitSystem unitSystem = Document != null ? SchDataUtils.GetUnitSystem(Document) : TUnitSystem.Mils;
				SchDataDataObjectImportExportEvent updateComponentPostImportEvent = new SchDataDataObjectImportExportEvent(obj, unitSystem,
					Document != null ? Document.GetMinorVersion() : 0);
				EventHandler.HandleEvent((int)TDataModelEvents.dmeUpdateOnImportMode, updateComponentPostImportEvent);
			}
		}

		/// <summary>
		/// Lets the event handler supply the object first. When there is no handler, or it returns
		/// false, the built-in factory creates the object by binary code using the library's unit
		/// system.
		/// </summary>
		private RT_SchDataModel.ISchDataObject CreateObject(int binCode)
		{
			if (EventHandler != null)
			{
				TUnitSystem unitSystem = Document != null ? SchDataUtils.GetUnitSystem(Document) : TUnitSystem.Mils;
				SchDataDataObjectCreatingEvent createEvent = new SchDataDataObjectCreatingEvent(binCode, unitSystem, null);
				if (EventHandler.HandleEvent((int)TDataModelEvents.dmeCreateForImportExportMode, createEvent))
				{
					return createEvent.GetDataObject();
				}
			}

			return FileFormatUtils.CreateObjectByBinaryCode(binCode, SchDataUtils.GetUnitSystem(library));
		}

		/// <summary>
		/// Announces destruction to the event handler and clears the caller's reference. Callers
		/// remove the object from its container beforehand.
		/// </summary>
		private void DestroyObject(ref RT_SchDataModel.ISchDataObject dataObject)
		{
			if (EventHandler != null)
			{
				SchDataDataObjectDestroyingEvent destroyEvent = new SchDataDataObjectDestroyingEvent(dataObject);
				EventHandler.HandleEvent((int)TDataModelEvents.dmeDestroyForImportExportMode, destroyEvent);
			}

			dataObject = null;
		}

		/// <summary>
		/// Aligns a new object to its owner through the event handler. Without a handler, nothing
		/// is aligned.
		/// </summary>
		private void AlignObject(RT_SchDataModel.ISchDataObject obj, RT_SchDataModel.ISchDataObject objOwner)
		{
			if (EventHandler != null)
			{
				SchDataDataObjectAlignEvent alignEvent = new SchDataDataObjectAlignEvent(obj, objOwner);
				EventHandler.HandleEvent((int)TDataModelEvents.dmeImportExportAlign, alignEvent);
			}
		}

		/// <summary>
		/// Creates an implementation with the given model name, type and description and adds it to
		/// the component. The current implementation list is rebuilt after every addition.
		/// </summary>
		private RT_SchDataModel.ISchDataImplementation AddImplementation(string modelName, string modelType, string description, RT_SchDataModel.ISchDataComponent component)
		{
			RT_SchDataModel.ISchDataImplementation implementation = CreateObject((int)BinTag.ImplementationList) as RT_SchDataModel.ISchDataImplementation;
			implementation.SetModelName(modelName);
			implementation.SetModelType(modelType);
			implementation.SetDescription(description);
			component.AddEx(implementation);

			component.RebuildCurrentImplementationList();

			return implementation;
		}

		/// <summary>
		/// Creates a parameter, always hidden, and adds it to the container. It is aligned to the
		/// container only when alignRequired is true.
		/// </summary>
		private RT_SchDataModel.ISchDataParameter AddParameter(TParameterType type, string name, string value, RT_SchDataModel.ISchDataContainer container, bool alignRequired)
		{
			RT_SchDataModel.ISchDataParameter parameter = CreateObject((int)BinTag.SchParameter) as RT_SchDataModel.ISchDataParameter;
			parameter.SetParamType(type);
			parameter.SetName(name);
			parameter.SetText(value);
			parameter.SetIsHidden(true);
			container.AddEx(parameter);
			if (alignRequired)
			{
				AlignObject(parameter, container);
			}

			return parameter;
		}

		/// <summary>
		/// Hands the six simulation strings to the event handler, which is expected to build the
		/// implementation. Without a handler, nothing is added.
		/// </summary>
		private void AddComponentSimulationImplementation(RT_SchDataModel.ISchDataComponent component,
			 string simulationType, string simulationModel, string simulationFile,
			 string simulationPins, string simulationNetlist, string simulationDefaults)
		{
			if (EventHandler != null)
			{
				SchDataAddComponentSimImplementationEvent simulationEvent = new SchDataAddComponentSimImplementationEvent(component,
					simulationType, simulationModel, simulationFile, simulationPins, simulationNetlist, simulationDefaults);
				EventHandler.HandleEvent((int)TDataModelEvents.dmeAddComponentSimImplementation, simulationEvent);
			}
		}

		/// <summary>
		/// Progress text built from the bare file name. For example, a file "parts.lib" in any
		/// folder gives "Loading parts.lib (Version 4.0)".
		/// </summary>
		private string GetStatusString()
		{
			return "Loading " + System.IO.Path.GetFileName(FileName) + " (Version 4.0)";
		}

		/// <summary>
		/// Value returned by GetComponentFilePosition when no alias matches. Run(string) turns it
		/// into a null result.
		/// </summary>
		private const int UndefinedFilePosition = -1;
		/// <summary>
		/// Name of the parameter looked up on SIM implementations.
		/// ReduceComponentSimulationParameters takes default values from it and then removes it.
		/// </summary>
		private const string ParameterNameTempSimDefaults = "TempSimDefaults";

		/// <summary>
		/// The target document seen as a library. It is used for iteration and for the fallback
		/// unit system in CreateObject.
		/// </summary>
		private readonly RT_SchDataModel.ISchDataLibrary library;
	}
}
