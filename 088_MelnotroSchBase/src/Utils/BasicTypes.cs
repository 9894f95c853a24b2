/*
 * Maps workspace object ids to display texts and image indices, maps document-kind strings to
 * object ids, and converts error-kind sets to and from comma-separated text. Two fill methods load
 * static dictionaries with explicit entries, then give each remaining enum value a fallback, so
 * the indexer lookups after them find an entry for any id. Those fill methods must run exactly
 * once before any lookup: a second run throws on duplicate Add, and a lookup on an unfilled table
 * throws KeyNotFoundException. The Try methods read further string-keyed static tables and return
 * false for unknown keys instead of throwing. Error-kind text is parsed through ErrorKindForString
 * but formatted through Consts.cErrorKindStrings, so the two directions only agree where those
 * tables hold the same names.
 */
using RT_Workspace;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using RT_Schematic = Rt_Schematic;
using RT_Classes = Melnotro.Rt_Classes;
using RT_Core = Melnotro.Rt_Core;
using Melnotro.Dxp.Utils;
using Melnotro.CommonNames;
using Melnotro.Edp.Utils;
using NLog;
using ISystemFeatures = RT_ProductFeatureInterfaces.ISystemFeatures;
using Rt_Core;
using Melnotro.Dxp.Classes;

namespace Melnotro.Sch.Base.Utils
{
	/// <summary>
	/// Exports helper functions to be used in the Rulechecker and Techchecker 
	/// or also in other places
	/// </summary>
	public static partial class BasicTypes
	{
		/// <summary>
		/// Display text for each workspace object id, filled by
		/// FillWorkspaceObjectIdStringDictionary and read by GetWorkspaceObjectIdEnumAsString;
		/// texts are not unique, so it cannot be reversed into an id.
		/// </summary>
		private static readonly Dictionary<TWorkspaceObjectId, string> WorkspaceObjectIdString = new Dictionary<TWorkspaceObjectId, string>();
		/// <summary>
		/// Image index for each workspace object id, filled by FillImageIndicesForObjectsDictionary
		/// and read by GetImageIndicesForObjects; after filling, ids without an explicit index map
		/// to 4.
		/// </summary>
		private static readonly Dictionary<TWorkspaceObjectId, int> ImageIndicesForObjects = new Dictionary<TWorkspaceObjectId, int>();
		/// <summary>
		/// Name-to-kind table behind TryGetErrorKind and GetErrorKindSetFromString; keys are
		/// compared case-sensitively with the default string comparer, so a name must match
		/// exactly, spaces included.
		/// </summary>
		private static readonly Dictionary<string, TErrorKind> ErrorKindForString = new Dictionary<string, TErrorKind>();
		/// <summary>
		/// Short-string-to-code table behind TryGetConnectionCode; unknown short strings make that
		/// method return false.
		/// </summary>
		private static readonly Dictionary<string, TConnectionCode> ConnectionCodeForShortString = new Dictionary<string, TConnectionCode>();
		/// <summary>
		/// String-to-rule-kind table behind the TryGetRuleKind extension method, with the same
		/// exact, case-sensitive key matching as the other string tables.
		/// </summary>
		private static readonly Dictionary<string, RT_PCB.TRuleKind> RuleKindForString = new Dictionary<string, RT_PCB.TRuleKind>();

		/// <summary>
		/// Built once when the type initializes, from the sequence Utility.EnumValues returns for
		/// TLeftRightSide, so callers can loop over the directions without building the sequence
		/// again.
		/// </summary>
		public static readonly RT_Schematic.TLeftRightSide[] AllDirections = Utility.EnumValues<RT_Schematic.TLeftRightSide>().ToArray();

		/// <summary>
		/// Adds the explicit texts first and the enum-name fallbacks last; the order matters
		/// because the fallback loop only fills ids that are still missing, so moving it first
		/// would leave raw enum names where display texts are meant to be.
		/// </summary>
		private static void FillWorkspaceObjectIdStringDictionary()
		{
			// Dictionary.Add throws ArgumentException on a key already present, so calling this
			// method a second time fails on this first line instead of overwriting.
			WorkspaceObjectIdString.Add(TWorkspaceObjectId.WO_Abstract, "Abstract Object");
			WorkspaceObjectIdString.Add(TWorkspaceObjectId.WO_ConnectiveItem, "Connective Item");
			WorkspaceObjectIdString.Add(TWorkspaceObjectId.WO_ConnectiveItemList, "List of Connective Items");
			WorkspaceObjectIdString.Add(TWorkspaceObjectId.WO_ProjectGroup, "PROJECTGROUP");
			WorkspaceObjectIdString.Add(TWorkspaceObjectId.WO_PCBProject, "PCB Project");
			WorkspaceObjectIdString.Add(TWorkspaceObjectId.WO_FPGAProject, "FPGA Project");
			WorkspaceObjectIdString.Add(TWorkspaceObjectId.WO_CoreProject, "Core Project");
			WorkspaceObjectIdString.Add(TWorkspaceObjectId.WO_EmbeddedProject, "Embedded Project");
			WorkspaceObjectIdString.Add(TWorkspaceObjectId.WO_IntegratedLibrary, "Integrated Library");
			WorkspaceObjectIdString.Add(TWorkspaceObjectId.WO_ScriptProject, "Script Project");
			WorkspaceObjectIdString.Add(TWorkspaceObjectId.WO_FreeDocuments, "Free Documents");
			WorkspaceObjectIdString.Add(TWorkspaceObjectId.WO_Document, "Document");
			// WO_Document and WO_DocumentGeneric share the text "Document", as other pairs below
			// do, so two ids can display identically.
			WorkspaceObjectIdString.Add(TWorkspaceObjectId.WO_DocumentGeneric, "Document");
			WorkspaceObjectIdString.Add(TWorkspaceObjectId.WO_Sheet, "Schematic Sheet");
			WorkspaceObjectIdString.Add(TWorkspaceObjectId.WO_SchLib, "Schematic Library");
			WorkspaceObjectIdString.Add(TWorkspaceObjectId.WO_PCBLibrary, "PCB Library");
			WorkspaceObjectIdString.Add(TWorkspaceObjectId.WO_FlattenedProject, "Flattened Project");
			WorkspaceObjectIdString.Add(TWorkspaceObjectId.WO_EDIF, "EDIF Document");
			WorkspaceObjectIdString.Add(TWorkspaceObjectId.WO_VHDL, "VHDL Document");
			WorkspaceObjectIdString.Add(TWorkspaceObjectId.WO_Verilog, "Verilog Document");
			WorkspaceObjectIdString.Add(TWorkspaceObjectId.WO_NetListCylelor, "Cylelor Netlist");
			WorkspaceObjectIdString.Add(TWorkspaceObjectId.WO_NetListP99, "P-CAD Netlist");
			WorkspaceObjectIdString.Add(TWorkspaceObjectId.WO_PCB, "PCB");
			WorkspaceObjectIdString.Add(TWorkspaceObjectId.WO_CUPL, "CUPL PLD File");
			WorkspaceObjectIdString.Add(TWorkspaceObjectId.WO_MDL, "Mixed Sim Model File");
			// WO_MDL and WO_CKT both display as "Mixed Sim Model File"; the kind strings "MDL" and
			// "CKT" still resolve to separate ids in GetObjectIdFromDocumentKind.
			WorkspaceObjectIdString.Add(TWorkspaceObjectId.WO_CKT, "Mixed Sim Model File");
			WorkspaceObjectIdString.Add(TWorkspaceObjectId.WO_IntegratedLib, "Integrated Library");
			WorkspaceObjectIdString.Add(TWorkspaceObjectId.WO_Constraints, "Constraint File");
			WorkspaceObjectIdString.Add(TWorkspaceObjectId.WO_VendorConstraints, "Vendor Constraint File");
			WorkspaceObjectIdString.Add(TWorkspaceObjectId.WO_P99PCB, "P-CAD PCB");
			WorkspaceObjectIdString.Add(TWorkspaceObjectId.WO_P99PCBLib, "P-CAD Pattern Library");
			WorkspaceObjectIdString.Add(TWorkspaceObjectId.WO_WaveSimulation, "Wave");
			WorkspaceObjectIdString.Add(TWorkspaceObjectId.WO_LogicAnalyser, "Logic Analyser");
			WorkspaceObjectIdString.Add(TWorkspaceObjectId.WO_MagmaHWEditor, "Hardware Part Editor");
			WorkspaceObjectIdString.Add(TWorkspaceObjectId.WO_BOM, "BOM");
			WorkspaceObjectIdString.Add(TWorkspaceObjectId.WO_DraftsmanDocument, "Draftsman Template");
			WorkspaceObjectIdString.Add(TWorkspaceObjectId.WO_Net, "Net");
			WorkspaceObjectIdString.Add(TWorkspaceObjectId.WO_Bus, "Bus");
			WorkspaceObjectIdString.Add(TWorkspaceObjectId.WO_Constraint, "Constraint");
			WorkspaceObjectIdString.Add(TWorkspaceObjectId.WO_ConstraintGroup, "ConstraintGroup");
			WorkspaceObjectIdString.Add(TWorkspaceObjectId.WO_Partline, "Part");
			WorkspaceObjectIdString.Add(TWorkspaceObjectId.WO_Component, "Component");
			WorkspaceObjectIdString.Add(TWorkspaceObjectId.WO_CompInstance, "Component Instance");
			WorkspaceObjectIdString.Add(TWorkspaceObjectId.WO_Model, "Model");
			WorkspaceObjectIdString.Add(TWorkspaceObjectId.WO_Parameter, "Parameter");
			WorkspaceObjectIdString.Add(TWorkspaceObjectId.WO_SheetSymbol, "Sheet Symbol");
			WorkspaceObjectIdString.Add(TWorkspaceObjectId.WO_TextFrame, "Text Frame");
			WorkspaceObjectIdString.Add(TWorkspaceObjectId.WO_ComponentClass, "Component Class");
			WorkspaceObjectIdString.Add(TWorkspaceObjectId.WO_NetClass, "Net Class");
			WorkspaceObjectIdString.Add(TWorkspaceObjectId.WO_DifferentialPair, "Differential Pair");
			WorkspaceObjectIdString.Add(TWorkspaceObjectId.WO_ChannelClass, "Channel Class");
			WorkspaceObjectIdString.Add(TWorkspaceObjectId.WO_Rule, "Rule");
			WorkspaceObjectIdString.Add(TWorkspaceObjectId.WO_Room, "Room");
			WorkspaceObjectIdString.Add(TWorkspaceObjectId.WO_Pin, "Pin");
			WorkspaceObjectIdString.Add(TWorkspaceObjectId.WO_SheetEntry, "Sheet Entry");
			WorkspaceObjectIdString.Add(TWorkspaceObjectId.WO_NetLabel, "Net Label");
			WorkspaceObjectIdString.Add(TWorkspaceObjectId.WO_PowerPort, "Power Object");
			WorkspaceObjectIdString.Add(TWorkspaceObjectId.WO_OffSheetConnector, "Cross-Sheet Connector");
			WorkspaceObjectIdString.Add(TWorkspaceObjectId.WO_Port, "Port");
			WorkspaceObjectIdString.Add(TWorkspaceObjectId.WO_Difference, "Difference");
			WorkspaceObjectIdString.Add(TWorkspaceObjectId.WO_DifferenceManager, "Difference Manager");
			WorkspaceObjectIdString.Add(TWorkspaceObjectId.WO_Modification, "Modification");
			WorkspaceObjectIdString.Add(TWorkspaceObjectId.WO_Modifications, "Change Manager");
			WorkspaceObjectIdString.Add(TWorkspaceObjectId.WO_Violation, "Violation");
			WorkspaceObjectIdString.Add(TWorkspaceObjectId.WO_Violations, "Violation List");
			WorkspaceObjectIdString.Add(TWorkspaceObjectId.WO_MappingManager, "Component Mapping Manager");
			WorkspaceObjectIdString.Add(TWorkspaceObjectId.WO_VariantManager, "Variant Manager");
			WorkspaceObjectIdString.Add(TWorkspaceObjectId.WO_VHDLEntity, "VHDL Entity");
			WorkspaceObjectIdString.Add(TWorkspaceObjectId.WO_Configuration, "Configuration");
			WorkspaceObjectIdString.Add(TWorkspaceObjectId.WO_NetParameter, "NetParameter");
			WorkspaceObjectIdString.Add(TWorkspaceObjectId.WO_Line, "Line");
			WorkspaceObjectIdString.Add(TWorkspaceObjectId.WO_SpatialAnalyzer, "Spatial Analyser");
			WorkspaceObjectIdString.Add(TWorkspaceObjectId.WO_SpatialCompileMask, "Spatial Compile Mask");
			WorkspaceObjectIdString.Add(TWorkspaceObjectId.WO_SheetProcessor, "Schematic Sheet Processor");
			WorkspaceObjectIdString.Add(TWorkspaceObjectId.WO_SchLibraryProcessor, "Schematic Library Processor");
			WorkspaceObjectIdString.Add(TWorkspaceObjectId.WO_PCBLibraryProcessor, "PCB Library Processor");
			WorkspaceObjectIdString.Add(TWorkspaceObjectId.WO_EDIFProcessor, "EDIF Document Processor");
			WorkspaceObjectIdString.Add(TWorkspaceObjectId.WO_CUPLProcessor, "CUPL Document Processor");
			WorkspaceObjectIdString.Add(TWorkspaceObjectId.WO_ScriptProcessor, "Script Document Processor");
			WorkspaceObjectIdString.Add(TWorkspaceObjectId.WO_VHDLProcessor, "VHDL Document Processor");
			WorkspaceObjectIdString.Add(TWorkspaceObjectId.WO_VerificProcessor, "Verific Database Processor");
			WorkspaceObjectIdString.Add(TWorkspaceObjectId.WO_NetListFileProcessor, "Netlist File Processor");
			WorkspaceObjectIdString.Add(TWorkspaceObjectId.WO_P99NetListFileProcessor, "P-PCAD Netlist File Processor");
			WorkspaceObjectIdString.Add(TWorkspaceObjectId.WO_BoardProcessor, "Board Processor");
			WorkspaceObjectIdString.Add(TWorkspaceObjectId.WO_AdvSimLibraryDocProcessor, "AdvSim Library Document Processor");
			WorkspaceObjectIdString.Add(TWorkspaceObjectId.WO_BOMProcessor, "BOM Processor");
			WorkspaceObjectIdString.Add(TWorkspaceObjectId.WO_CamOutputDoc, "CamOutputDoc");
			WorkspaceObjectIdString.Add(TWorkspaceObjectId.WO_CamView, "CamView");
			WorkspaceObjectIdString.Add(TWorkspaceObjectId.WO_CamJob, "CamJob");
			WorkspaceObjectIdString.Add(TWorkspaceObjectId.WO_GeneratedPage, "Generated Page");
			WorkspaceObjectIdString.Add(TWorkspaceObjectId.WO_PrintView, "PrintView");
			WorkspaceObjectIdString.Add(TWorkspaceObjectId.WO_PrintViewJob, "PrinterJob");
			WorkspaceObjectIdString.Add(TWorkspaceObjectId.WO_Printer, "Printer");
			WorkspaceObjectIdString.Add(TWorkspaceObjectId.WO_SignalManager, "Signal Manager");
			WorkspaceObjectIdString.Add(TWorkspaceObjectId.WO_Signal, "Signal");
			WorkspaceObjectIdString.Add(TWorkspaceObjectId.WO_SignalNode, "Signal Node");
			WorkspaceObjectIdString.Add(TWorkspaceObjectId.WO_SignalLink, "Signal Link");
			WorkspaceObjectIdString.Add(TWorkspaceObjectId.WO_Subnet, "Sub-Net");
			WorkspaceObjectIdString.Add(TWorkspaceObjectId.WO_EntityPort, "Entity Port");
			WorkspaceObjectIdString.Add(TWorkspaceObjectId.WO_InstancePort, "Instance Port");
			WorkspaceObjectIdString.Add(TWorkspaceObjectId.WO_Instance, "Instance");
			// WO_Connector, WO_Harness and WO_Signaling all get the generic text "Object".
			WorkspaceObjectIdString.Add(TWorkspaceObjectId.WO_Connector, "Object");
			WorkspaceObjectIdString.Add(TWorkspaceObjectId.WO_Harness, "Object");
			WorkspaceObjectIdString.Add(TWorkspaceObjectId.WO_Signaling, "Object");
			WorkspaceObjectIdString.Add(TWorkspaceObjectId.WO_PCBInstance, "PCBInstance");
			WorkspaceObjectIdString.Add(TWorkspaceObjectId.WO_PortMapping, "Connector");
			WorkspaceObjectIdString.Add(TWorkspaceObjectId.WO_ConnectorMapping, "Connection");
			WorkspaceObjectIdString.Add(TWorkspaceObjectId.WO_ConnectorMap, "ConnectorMap");
			WorkspaceObjectIdString.Add(TWorkspaceObjectId.WO_MemoryConfiguration, "Memory Configuration");
			WorkspaceObjectIdString.Add(TWorkspaceObjectId.WO_ToolChain, "ToolChain");
			WorkspaceObjectIdString.Add(TWorkspaceObjectId.WO_OPENBUS, "OpenBus System Document");
			WorkspaceObjectIdString.Add(TWorkspaceObjectId.WO_FPGACableCable, "Harness Definitions File");
			WorkspaceObjectIdString.Add(TWorkspaceObjectId.WO_FPGACableDefinition, "Harness Definition");
			WorkspaceObjectIdString.Add(TWorkspaceObjectId.WO_AdvSimData, "PlugIn");
			WorkspaceObjectIdString.Add(TWorkspaceObjectId.WO_SimData, "Simulation Data File");
			WorkspaceObjectIdString.Add(TWorkspaceObjectId.WO_C, "C File");
			WorkspaceObjectIdString.Add(TWorkspaceObjectId.WO_H, "H File");
			WorkspaceObjectIdString.Add(TWorkspaceObjectId.WO_CodeRecoderSymbol, "Code Symbol");
			WorkspaceObjectIdString.Add(TWorkspaceObjectId.WO_SpatialBlanket, "Spatial Blanket");
			WorkspaceObjectIdString.Add(TWorkspaceObjectId.WO_StructureClass, "Structure Class");
			WorkspaceObjectIdString.Add(TWorkspaceObjectId.WO_AliumLibrary, "Melnotro Library");
			WorkspaceObjectIdString.Add(TWorkspaceObjectId.WO_PCBConfig, "PCB Configuration");
			WorkspaceObjectIdString.Add(TWorkspaceObjectId.WO_FPGAConfig, "FPGA Configuration");
			WorkspaceObjectIdString.Add(TWorkspaceObjectId.WO_EmbeddedConfig, "Embeded Configuration");
			WorkspaceObjectIdString.Add(TWorkspaceObjectId.WO_AdvSimPortTimingSource, "Port Timing Source");
			WorkspaceObjectIdString.Add(TWorkspaceObjectId.WO_StateExplorer, "Finite State Machine Document");
			WorkspaceObjectIdString.Add(TWorkspaceObjectId.WO_StateExplorerState, "FSM State");
			WorkspaceObjectIdString.Add(TWorkspaceObjectId.WO_StateExplorerTransition, "FSM Transition");
			WorkspaceObjectIdString.Add(TWorkspaceObjectId.WO_CodeRoutine, "Code Routine");
			WorkspaceObjectIdString.Add(TWorkspaceObjectId.WO_CodeMemory, "Code Memory");
			WorkspaceObjectIdString.Add(TWorkspaceObjectId.WO_PadViaLibrary, "Pad Via Library");
			WorkspaceObjectIdString.Add(TWorkspaceObjectId.WO_SystemDesignDocument, "Multi-board Design Project");
			WorkspaceObjectIdString.Add(TWorkspaceObjectId.WO_HarnessDocument, "Harness Project");
			WorkspaceObjectIdString.Add(TWorkspaceObjectId.WO_MultiBoardAssembly, "Multi-board Assembly");
			WorkspaceObjectIdString.Add(TWorkspaceObjectId.WO_MultiBoardSchematic, "Multi-board Schematic");
			WorkspaceObjectIdString.Add(TWorkspaceObjectId.WO_MultiBoardSchematicModule, "Multi-board Schematic Module");
			WorkspaceObjectIdString.Add(TWorkspaceObjectId.WO_MultiBoardSchematicFunctionalBlock, "Multi-board Schematic Functional Block");
			WorkspaceObjectIdString.Add(TWorkspaceObjectId.WO_MultiBoardSchematicConnector, "Multi-board Schematic Connector");
			WorkspaceObjectIdString.Add(TWorkspaceObjectId.WO_MultiBoardSchematicHarness, "Multi-board Schematic Harness");
			WorkspaceObjectIdString.Add(TWorkspaceObjectId.WO_MBAEmbeddedDoc, "MBA Embedded Document");
			WorkspaceObjectIdString.Add(TWorkspaceObjectId.WO_MultiBoardSchematicConnection, "Multi-board Schematic Connection");
			WorkspaceObjectIdString.Add(TWorkspaceObjectId.WO_MultiBoardSchematicPhysicalConnection, "Multi-board Schematic Physical Connection");
			WorkspaceObjectIdString.Add(TWorkspaceObjectId.WO_DifferentialPairClass, "Differential Pair Class");
			WorkspaceObjectIdString.Add(TWorkspaceObjectId.WO_PCBLayerStack, "PCB Layer Stack");

			// These two ids get texts here but have no explicit image index, so in the image table
			// the fallback loop gives them 4.
			WorkspaceObjectIdString.Add(TWorkspaceObjectId.WO_HarnessDefinitionConnector, "Harness Connector");
			WorkspaceObjectIdString.Add(TWorkspaceObjectId.WO_HarnessDefinitionEntry, "Harness Entry");

			// Enum.GetValues yields each value declared in TWorkspaceObjectId, so after this loop
			// the indexer in GetWorkspaceObjectIdEnumAsString cannot throw for a declared id.
			foreach (TWorkspaceObjectId enumValue in Enum.GetValues(typeof(TWorkspaceObjectId)))
			{
				// The ContainsKey check keeps the explicit texts above and stops Add from throwing
				// when an id already has an entry.
				if (!WorkspaceObjectIdString.ContainsKey(enumValue))
				{
					// Fallback text is the enum member name itself; an id without an explicit
					// entry displays as its identifier, such as a name starting with "WO_".
					WorkspaceObjectIdString.Add(enumValue, enumValue.ToString());
				}
			}
		}

		/// <summary>
		/// Same two-phase pattern as the text table: explicit indices first, then the fallback loop
		/// for ids still missing, and like that method it must run only once because Add throws on
		/// a duplicate key.
		/// </summary>
		private static void FillImageIndicesForObjectsDictionary()
		{
			// Index 4 here is also the value the fallback loop assigns below, so unlisted ids get
			// the same image as WO_Abstract.
			ImageIndicesForObjects.Add(TWorkspaceObjectId.WO_Abstract, 4);
			ImageIndicesForObjects.Add(TWorkspaceObjectId.WO_ConnectiveItem, 4);
			ImageIndicesForObjects.Add(TWorkspaceObjectId.WO_ConnectiveItemList, 6);
			ImageIndicesForObjects.Add(TWorkspaceObjectId.WO_ProjectGroup, 54);
			ImageIndicesForObjects.Add(TWorkspaceObjectId.WO_PCBProject, 62);
			ImageIndicesForObjects.Add(TWorkspaceObjectId.WO_FPGAProject, 62);
			ImageIndicesForObjects.Add(TWorkspaceObjectId.WO_CoreProject, 62);
			ImageIndicesForObjects.Add(TWorkspaceObjectId.WO_EmbeddedProject, 62);
			ImageIndicesForObjects.Add(TWorkspaceObjectId.WO_IntegratedLibrary, 62);
			ImageIndicesForObjects.Add(TWorkspaceObjectId.WO_ScriptProject, 62);
			ImageIndicesForObjects.Add(TWorkspaceObjectId.WO_FreeDocuments, 6);
			ImageIndicesForObjects.Add(TWorkspaceObjectId.WO_Document, 62);
			ImageIndicesForObjects.Add(TWorkspaceObjectId.WO_DocumentGeneric, 62);
			ImageIndicesForObjects.Add(TWorkspaceObjectId.WO_Sheet, 62);
			ImageIndicesForObjects.Add(TWorkspaceObjectId.WO_SchLib, 62);
			ImageIndicesForObjects.Add(TWorkspaceObjectId.WO_PCBLibrary, 62);
			ImageIndicesForObjects.Add(TWorkspaceObjectId.WO_FlattenedProject, 115);
			ImageIndicesForObjects.Add(TWorkspaceObjectId.WO_EDIF, 62);
			ImageIndicesForObjects.Add(TWorkspaceObjectId.WO_VHDL, 62);
			ImageIndicesForObjects.Add(TWorkspaceObjectId.WO_Verilog, 62);
			ImageIndicesForObjects.Add(TWorkspaceObjectId.WO_NetListCylelor, 62);
			ImageIndicesForObjects.Add(TWorkspaceObjectId.WO_NetListP99, 62);
			ImageIndicesForObjects.Add(TWorkspaceObjectId.WO_PCB, 62);
			ImageIndicesForObjects.Add(TWorkspaceObjectId.WO_CUPL, 62);
			ImageIndicesForObjects.Add(TWorkspaceObjectId.WO_MDL, 62);
			ImageIndicesForObjects.Add(TWorkspaceObjectId.WO_CKT, 62);
			ImageIndicesForObjects.Add(TWorkspaceObjectId.WO_IntegratedLib, 62);
			ImageIndicesForObjects.Add(TWorkspaceObjectId.WO_Constraints, 62);
			ImageIndicesForObjects.Add(TWorkspaceObjectId.WO_VendorConstraints, 62);
			ImageIndicesForObjects.Add(TWorkspaceObjectId.WO_P99PCB, 62);
			ImageIndicesForObjects.Add(TWorkspaceObjectId.WO_P99PCBLib, 62);
			ImageIndicesForObjects.Add(TWorkspaceObjectId.WO_WaveSimulation, 62);
			ImageIndicesForObjects.Add(TWorkspaceObjectId.WO_LogicAnalyser, 62);
			ImageIndicesForObjects.Add(TWorkspaceObjectId.WO_MagmaHWEditor, 62);
			ImageIndicesForObjects.Add(TWorkspaceObjectId.WO_BOM, 62);
			ImageIndicesForObjects.Add(TWorkspaceObjectId.WO_DraftsmanDocument, 333);
			ImageIndicesForObjects.Add(TWorkspaceObjectId.WO_Net, 1);
			ImageIndicesForObjects.Add(TWorkspaceObjectId.WO_Bus, 21);
			ImageIndicesForObjects.Add(TWorkspaceObjectId.WO_Constraint, 24);
			ImageIndicesForObjects.Add(TWorkspaceObjectId.WO_ConstraintGroup, 24);
			ImageIndicesForObjects.Add(TWorkspaceObjectId.WO_Partline, 2);
			ImageIndicesForObjects.Add(TWorkspaceObjectId.WO_Component, 20);
			ImageIndicesForObjects.Add(TWorkspaceObjectId.WO_CompInstance, 20);
			ImageIndicesForObjects.Add(TWorkspaceObjectId.WO_Model, 8);
			ImageIndicesForObjects.Add(TWorkspaceObjectId.WO_Parameter, 24);
			ImageIndicesForObjects.Add(TWorkspaceObjectId.WO_SheetSymbol, 13);
			ImageIndicesForObjects.Add(TWorkspaceObjectId.WO_TextFrame, 18);
			ImageIndicesForObjects.Add(TWorkspaceObjectId.WO_ComponentClass, 7);
			ImageIndicesForObjects.Add(TWorkspaceObjectId.WO_NetClass, 7);
			ImageIndicesForObjects.Add(TWorkspaceObjectId.WO_DifferentialPair, 337);
			ImageIndicesForObjects.Add(TWorkspaceObjectId.WO_ChannelClass, 7);
			ImageIndicesForObjects.Add(TWorkspaceObjectId.WO_Rule, 2);
			ImageIndicesForObjects.Add(TWorkspaceObjectId.WO_Room, 3);
			ImageIndicesForObjects.Add(TWorkspaceObjectId.WO_Pin, 19);
			ImageIndicesForObjects.Add(TWorkspaceObjectId.WO_SheetEntry, 14);
			ImageIndicesForObjects.Add(TWorkspaceObjectId.WO_NetLabel, 22);
			ImageIndicesForObjects.Add(TWorkspaceObjectId.WO_PowerPort, 16);
			ImageIndicesForObjects.Add(TWorkspaceObjectId.WO_OffSheetConnector, 91);
			ImageIndicesForObjects.Add(TWorkspaceObjectId.WO_Port, 17);
			ImageIndicesForObjects.Add(TWorkspaceObjectId.WO_Difference, 4);
			ImageIndicesForObjects.Add(TWorkspaceObjectId.WO_DifferenceManager, 8);
			ImageIndicesForObjects.Add(TWorkspaceObjectId.WO_Modification, 4);
			ImageIndicesForObjects.Add(TWorkspaceObjectId.WO_Modifications, 9);
			ImageIndicesForObjects.Add(TWorkspaceObjectId.WO_Violation, 4);
			ImageIndicesForObjects.Add(TWorkspaceObjectId.WO_Violations, 6);
			ImageIndicesForObjects.Add(TWorkspaceObjectId.WO_MappingManager, 8);
			ImageIndicesForObjects.Add(TWorkspaceObjectId.WO_VariantManager, 8);
			ImageIndicesForObjects.Add(TWorkspaceObjectId.WO_VHDLEntity, 8);
			ImageIndicesForObjects.Add(TWorkspaceObjectId.WO_Configuration, 121);
			ImageIndicesForObjects.Add(TWorkspaceObjectId.WO_NetParameter, 24);
			ImageIndicesForObjects.Add(TWorkspaceObjectId.WO_Line, 1);
			ImageIndicesForObjects.Add(TWorkspaceObjectId.WO_SpatialAnalyzer, 15);
			ImageIndicesForObjects.Add(TWorkspaceObjectId.WO_SpatialCompileMask, 3);
			ImageIndicesForObjects.Add(TWorkspaceObjectId.WO_SheetProcessor, 15);
			ImageIndicesForObjects.Add(TWorkspaceObjectId.WO_SchLibraryProcessor, 15);
			ImageIndicesForObjects.Add(TWorkspaceObjectId.WO_PCBLibraryProcessor, 15);
			ImageIndicesForObjects.Add(TWorkspaceObjectId.WO_EDIFProcessor, 15);
			ImageIndicesForObjects.Add(TWorkspaceObjectId.WO_CUPLProcessor, 63);
			ImageIndicesForObjects.Add(TWorkspaceObjectId.WO_ScriptProcessor, 65);
			ImageIndicesForObjects.Add(TWorkspaceObjectId.WO_VHDLProcessor, 15);
			ImageIndicesForObjects.Add(TWorkspaceObjectId.WO_VerificProcessor, 15);
			ImageIndicesForObjects.Add(TWorkspaceObjectId.WO_NetListFileProcessor, 15);
			ImageIndicesForObjects.Add(TWorkspaceObjectId.WO_P99NetListFileProcessor, 15);
			ImageIndicesForObjects.Add(TWorkspaceObjectId.WO_BoardProcessor, 15);
			ImageIndicesForObjects.Add(TWorkspaceObjectId.WO_AdvSimLibraryDocProcessor, 15);
			ImageIndicesForObjects.Add(TWorkspaceObjectId.WO_BOMProcessor, 15);
			ImageIndicesForObjects.Add(TWorkspaceObjectId.WO_CamOutputDoc, 33);
			ImageIndicesForObjects.Add(TWorkspaceObjectId.WO_CamView, 61);
			ImageIndicesForObjects.Add(TWorkspaceObjectId.WO_CamJob, 262);
			ImageIndicesForObjects.Add(TWorkspaceObjectId.WO_GeneratedPage, 33);
			ImageIndicesForObjects.Add(TWorkspaceObjectId.WO_PrintView, 61);
			ImageIndicesForObjects.Add(TWorkspaceObjectId.WO_PrintViewJob, 67);
			ImageIndicesForObjects.Add(TWorkspaceObjectId.WO_Printer, 49);
			ImageIndicesForObjects.Add(TWorkspaceObjectId.WO_SignalManager, 15);
			ImageIndicesForObjects.Add(TWorkspaceObjectId.WO_Signal, 1);
			ImageIndicesForObjects.Add(TWorkspaceObjectId.WO_SignalNode, 1);
			ImageIndicesForObjects.Add(TWorkspaceObjectId.WO_SignalLink, 1);
			ImageIndicesForObjects.Add(TWorkspaceObjectId.WO_Subnet, 1);
			ImageIndicesForObjects.Add(TWorkspaceObjectId.WO_EntityPort, 17);
			ImageIndicesForObjects.Add(TWorkspaceObjectId.WO_InstancePort, 19);
			ImageIndicesForObjects.Add(TWorkspaceObjectId.WO_Instance, 20);
			ImageIndicesForObjects.Add(TWorkspaceObjectId.WO_Connector, 4);
			ImageIndicesForObjects.Add(TWorkspaceObjectId.WO_Harness, 4);
			ImageIndicesForObjects.Add(TWorkspaceObjectId.WO_Signaling, 4);
			ImageIndicesForObjects.Add(TWorkspaceObjectId.WO_PCBInstance, 1);
			ImageIndicesForObjects.Add(TWorkspaceObjectId.WO_PortMapping, 1);
			ImageIndicesForObjects.Add(TWorkspaceObjectId.WO_ConnectorMapping, 1);
			ImageIndicesForObjects.Add(TWorkspaceObjectId.WO_ConnectorMap, 1);
			ImageIndicesForObjects.Add(TWorkspaceObjectId.WO_MemoryConfiguration, 24);
			ImageIndicesForObjects.Add(TWorkspaceObjectId.WO_ToolChain, 24);
			ImageIndicesForObjects.Add(TWorkspaceObjectId.WO_OPENBUS, 62);
			ImageIndicesForObjects.Add(TWorkspaceObjectId.WO_FPGACableCable, 147);
			ImageIndicesForObjects.Add(TWorkspaceObjectId.WO_FPGACableDefinition, 147);
			ImageIndicesForObjects.Add(TWorkspaceObjectId.WO_AdvSimData, 1);
			ImageIndicesForObjects.Add(TWorkspaceObjectId.WO_SimData, 25);
			ImageIndicesForObjects.Add(TWorkspaceObjectId.WO_C, 62);
			ImageIndicesForObjects.Add(TWorkspaceObjectId.WO_H, 62);
			ImageIndicesForObjects.Add(TWorkspaceObjectId.WO_CodeRecoderSymbol, 155);
			ImageIndicesForObjects.Add(TWorkspaceObjectId.WO_SpatialBlanket, 3);
			ImageIndicesForObjects.Add(TWorkspaceObjectId.WO_StructureClass, 7);
			ImageIndicesForObjects.Add(TWorkspaceObjectId.WO_AliumLibrary, 62);
			ImageIndicesForObjects.Add(TWorkspaceObjectId.WO_PCBConfig, 121);
			ImageIndicesForObjects.Add(TWorkspaceObjectId.WO_FPGAConfig, 121);
			ImageIndicesForObjects.Add(TWorkspaceObjectId.WO_EmbeddedConfig, 121);
			ImageIndicesForObjects.Add(TWorkspaceObjectId.WO_AdvSimPortTimingSource, 17);
			ImageIndicesForObjects.Add(TWorkspaceObjectId.WO_StateExplorer, 62);
			ImageIndicesForObjects.Add(TWorkspaceObjectId.WO_StateExplorerState, 2);
			ImageIndicesForObjects.Add(TWorkspaceObjectId.WO_StateExplorerTransition, 1);
			ImageIndicesForObjects.Add(TWorkspaceObjectId.WO_CodeRoutine, 155);
			ImageIndicesForObjects.Add(TWorkspaceObjectId.WO_CodeMemory, 155);
			ImageIndicesForObjects.Add(TWorkspaceObjectId.WO_PadViaLibrary, 62);
			ImageIndicesForObjects.Add(TWorkspaceObjectId.WO_SystemDesignDocument, 62);
			ImageIndicesForObjects.Add(TWorkspaceObjectId.WO_HarnessDocument, 62);
			ImageIndicesForObjects.Add(TWorkspaceObjectId.WO_MultiBoardAssembly, 62);
			ImageIndicesForObjects.Add(TWorkspaceObjectId.WO_MultiBoardSchematic, 62);
			ImageIndicesForObjects.Add(TWorkspaceObjectId.WO_MultiBoardSchematicModule, 316);
			ImageIndicesForObjects.Add(TWorkspaceObjectId.WO_MultiBoardSchematicFunctionalBlock, 13);
			ImageIndicesForObjects.Add(TWorkspaceObjectId.WO_MultiBoardSchematicConnector, 14);
			ImageIndicesForObjects.Add(TWorkspaceObjectId.WO_MultiBoardSchematicHarness, 322);
			ImageIndicesForObjects.Add(TWorkspaceObjectId.WO_MBAEmbeddedDoc, 52);
			ImageIndicesForObjects.Add(TWorkspaceObjectId.WO_MultiBoardSchematicConnection, 14);
			ImageIndicesForObjects.Add(TWorkspaceObjectId.WO_MultiBoardSchematicPhysicalConnection, 1);
			ImageIndicesForObjects.Add(TWorkspaceObjectId.WO_DifferentialPairClass, 7);
			ImageIndicesForObjects.Add(TWorkspaceObjectId.WO_PCBLayerStack, 332);

			// After this loop the indexer in GetImageIndicesForObjects finds an entry for each
			// value Enum.GetValues returns for TWorkspaceObjectId.
			foreach (TWorkspaceObjectId enumValue in Enum.GetValues(typeof(TWorkspaceObjectId)))
			{
				if (!ImageIndicesForObjects.ContainsKey(enumValue))
				{
					// Default image index for ids not listed above; for example,
					// WO_HarnessDefinitionConnector has no explicit entry and so ends up with 4.
					ImageIndicesForObjects.Add(enumValue, 4);
				}
			}
		}

		/// <summary>
		/// Gets the defined workspace objects string.
		/// </summary>
		/// <param name="objectId">The object id.</param>
		/// <returns></returns>
		public static string GetWorkspaceObjectIdEnumAsString(TWorkspaceObjectId objectId)
		{
			// Direct indexer lookup: throws KeyNotFoundException if the fill method has not run,
			// otherwise returns either the explicit text or the enum name fallback.
			return WorkspaceObjectIdString[objectId];
		}

		/// <summary>
		/// Returns the index stored for the id, with the same rule as the text lookup: the fill
		/// method must have run first, or the indexer throws KeyNotFoundException.
		/// </summary>
		public static int GetImageIndicesForObjects(TWorkspaceObjectId objectId)
		{
			// Explicit index when one was listed, otherwise the fallback 4 set by the fill loop.
			return ImageIndicesForObjects[objectId];
		}

		/// <summary>
		/// Translates a document-kind string into a workspace object id; matching is exact and
		/// case-sensitive, and any kind not recognized ends at WO_DocumentGeneric instead of
		/// throwing.
		/// </summary>
		public static TWorkspaceObjectId GetObjectIdFromDocumentKind(string documentKind)
		{
			// Cases are case-sensitive C# string constants, mostly upper case but with mixed-case
			// ones such as "LogicAnalyser", "HWPart" and "PcbDrawing"; a null kind matches no case
			// and falls to default.
			switch (documentKind)
			{
				case "EDIF": return TWorkspaceObjectId.WO_EDIF;
				case "PROTELNETLIST": return TWorkspaceObjectId.WO_NetListCylelor;
				case "PCAD16_NETLIST": return TWorkspaceObjectId.WO_NetListP99;
				case "PCB": return TWorkspaceObjectId.WO_PCB;
				case "SCH": return TWorkspaceObjectId.WO_Sheet;
				case "SCHLIB": return TWorkspaceObjectId.WO_SchLib;
				case "PCBLIB": return TWorkspaceObjectId.WO_PCBLibrary;
                case "PVLIB": return TWorkspaceObjectId.WO_PadViaLibrary;
				case "CUPL": return TWorkspaceObjectId.WO_CUPL;
				case "MDL": return TWorkspaceObjectId.WO_MDL;
				case "CKT": return TWorkspaceObjectId.WO_CKT;
				case "VHDL": return TWorkspaceObjectId.WO_VHDL;
				case "VERILOG": return TWorkspaceObjectId.WO_Verilog;
				case "CONSTRAINT": return TWorkspaceObjectId.WO_Constraints;
				case "VENDORCONSTRAINT": return TWorkspaceObjectId.WO_VendorConstraints;
				case "FREEDOCSPROJECT": return TWorkspaceObjectId.WO_FreeDocuments;
				case "PCBPROJECT": return TWorkspaceObjectId.WO_PCBProject;
				case "FPGAPROJECT": return TWorkspaceObjectId.WO_FPGAProject;
				case "COREPROJECT": return TWorkspaceObjectId.WO_CoreProject;
				case "EMBEDDEDPROJECT": return TWorkspaceObjectId.WO_EmbeddedProject;
				case "INTEGRATEDLIBRARY": return TWorkspaceObjectId.WO_IntegratedLibrary;
				case "SCRIPTPROJECT": return TWorkspaceObjectId.WO_ScriptProject;
				case "PROJECTGROUP": return TWorkspaceObjectId.WO_ProjectGroup;
				case "INTLIBRARY": return TWorkspaceObjectId.WO_IntegratedLib;
				case "PCADPCB": return TWorkspaceObjectId.WO_P99PCB;
				case "PCADLIB": return TWorkspaceObjectId.WO_P99PCBLib;
				// "WAVE" falls through to the "WAVESIM" case, so both map to WO_WaveSimulation.
				case "WAVE":
				case "WAVESIM": return TWorkspaceObjectId.WO_WaveSimulation;
				// Mixed case must match exactly: "LOGICANALYSER" would not hit this case and would
				// return WO_DocumentGeneric.
				case "LogicAnalyser": return TWorkspaceObjectId.WO_LogicAnalyser;
                case "OPENBUS": return TWorkspaceObjectId.WO_OPENBUS;
				case "FSM": return TWorkspaceObjectId.WO_StateExplorer;
				case "HARNESS": return TWorkspaceObjectId.WO_FPGACableCable;
				case "SIMDATA": return TWorkspaceObjectId.WO_SimData;
				case "C": return TWorkspaceObjectId.WO_C;
				case "H": return TWorkspaceObjectId.WO_H;
				case "HWPart": return TWorkspaceObjectId.WO_MagmaHWEditor;
				case "BOM": return TWorkspaceObjectId.WO_BOM;
				case "PcbDrawing": return TWorkspaceObjectId.WO_DraftsmanDocument;
				case "LsmPcbDoc": return TWorkspaceObjectId.WO_PCBLayerStack; // Masterlayer Stack

                // Only kinds with no direct case reach here, so the feature lookup below runs just
                // for unrecognized or system-design kinds.
                default:
                    // Resolves ISystemFeatures from the IoC container on each call that reaches
                    // default; the system-design kinds are recognized only while
                    // IsSystemLevelDesign returns true. Example: "SdDoc" gives
                    // WO_SystemDesignDocument when it returns true, and WO_DocumentGeneric when it
                    // returns false.
                    if (IoCProvider.Resolve<ISystemFeatures>().IsSystemLevelDesign())
                    {
                        switch (documentKind)
                        {
							case "SystemDesign":
							case "SdDoc":
								return TWorkspaceObjectId.WO_SystemDesignDocument;
							case "HarnessProject":
								return TWorkspaceObjectId.WO_HarnessDocument;
							case "MultiBoardAssembly":
								return TWorkspaceObjectId.WO_MultiBoardAssembly;
						}
                    }
                    // Leaves the switch for any kind the nested switch did not return, including
                    // the system-design kinds when the feature check is false.
                    break;
			}

			// Shared fallback for unrecognized, null and feature-gated kinds.
			return TWorkspaceObjectId.WO_DocumentGeneric;
		}

		/// <summary>
		/// Non-throwing lookup of one error-kind name; returns false and sets errorKind to its
		/// default for names not in ErrorKindForString. A null name makes Dictionary.TryGetValue
		/// throw ArgumentNullException.
		/// </summary>
		public static bool TryGetErrorKind(string errorKindString, out TErrorKind errorKind)
		{
			return ErrorKindForString.TryGetValue(errorKindString, out errorKind);
		}

		/// <summary>
		/// Parses a comma-separated list of error-kind names into a set, skipping names it doesn't
		/// recognize, so bad input gives a smaller set rather than an error.
		/// </summary>
		public static TErrorKindSet GetErrorKindSetFromString(string errorKindSetString)
		{
			// Null or empty input returns an empty set at once; this also keeps a null string away
			// from Split and TryGetValue.
			if (string.IsNullOrEmpty(errorKindSetString))
			{
				return new TErrorKindSet();
			}

			List<TErrorKind> errorKindsInSet = new List<TErrorKind>();
			// Pieces are not trimmed, so "A, B" looks up " B" with its leading space; unless the
			// table holds that exact key, that name is dropped.
			foreach (string errorKindString in errorKindSetString.Split(','))
			{
				TErrorKind errorKindOfString;
				// Failed lookups are ignored silently: for input with two names where only the
				// first is registered, the resulting set holds only the first kind.
				bool success = TryGetErrorKind(errorKindString, out errorKindOfString);
				if (success)
				{
					errorKindsInSet.Add(errorKindOfString);
				}
			}

			// Duplicate names produce duplicate entries in the array; whether the set keeps one
			// copy depends on the TErrorKindSet constructor.
			return new TErrorKindSet(errorKindsInSet.ToArray());
		}

		/// <summary>
		/// Looks up a connection code by its short string; returns false for unknown strings, and a
		/// null string makes TryGetValue throw ArgumentNullException.
		/// </summary>
		public static bool TryGetConnectionCode(string connectionCodeShortString, out TConnectionCode connectionCode)
		{
			return ConnectionCodeForShortString.TryGetValue(connectionCodeShortString, out connectionCode);
		}

		/// <summary>
		/// Declared as an extension on string, so it is called as text.TryGetRuleKind(out kind); a
		/// null receiver reaches TryGetValue and throws ArgumentNullException.
		/// </summary>
		public static bool TryGetRuleKind(this string ruleKindString, out RT_PCB.TRuleKind ruleKind)
		{
			return RuleKindForString.TryGetValue(ruleKindString, out ruleKind);
		}

        /// <summary>
        /// Formats an error-kind set as comma-separated names, the reverse of
        /// GetErrorKindSetFromString, but using Consts.cErrorKindStrings for the names instead of
        /// ErrorKindForString.
        /// </summary>
        public static string GetStringFromErrorKindSet(TErrorKindSet errorKindSet)
        {
            var strings = new List<string>();
			
            // Walks the kinds GetValues returns, in that order, so the output order follows the
            // set and not any order given in earlier input.
            foreach (var errorKind in errorKindSet.GetValues())
            {
                string errorKindName;
                
                // Kinds without a name in Consts.cErrorKindStrings are left out silently, so the
                // text can describe fewer kinds than the set holds.
                if (Consts.cErrorKindStrings.TryGetValue(errorKind, out errorKindName))
                {
                    strings.Add(errorKindName);
                }
            }

            // Joined with a bare comma and no spaces, the same separator the parser splits on; an
            // empty set gives an empty string, which the parser turns back into an empty set.
            return string.Join(",", strings);
        }
    }
}
