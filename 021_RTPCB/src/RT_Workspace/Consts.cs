//--------------------------------------------------------------------------------------------------
// Description
//    Defines shared constants within the same assembly 
//--------------------------------------------------------------------------------------------------

using System;
using System.Collections.Generic;
using System.Text;
using System.Collections.ObjectModel;

using RT_ClientServerInterface;
using ProjectRTObject_Compile;
using Rt_ComponentValidation;

using Boolean = System.Boolean;
using Byte = System.Byte;
using Char = System.Char;
using Delegate = System.Delegate;
using Double = System.Double;
using Int16 = System.Int16;
using Int32 = System.Int32;
using Int64 = System.Int64;
using IntPtr = System.IntPtr;
using Object = System.Object;
using SByte = System.SByte;
using Single = System.Single;
using String = System.String;
using UInt16 = System.UInt16;
using UInt32 = System.UInt32;
using UInt64 = System.UInt64;


// ReSharper disable once CheckNamespace
namespace RT_Workspace
{
    /// <summary>
    /// Defines shared constants within the same assembly
    /// </summary>
    public class Consts
    {
        /// <summary>
        /// An Melnotro GUI design document.
        /// </summary>
        public const String cDocKind_AGUIDesign = "AGUIDesign";

        /// <summary>
        /// An Melnotro integrated library document (*.IntLib).
        /// </summary>
        public const String cDocKind_MelnotroLib = "MelnotroLib";

        /// <summary>
        /// A Scripting Annotation document (*.Ann).
        /// </summary>
        public const String cDocKind_Annotation = "Annotation";

        /// <summary>
        /// A 8051 assembly file (*.Asm).
        /// </summary>
        public const String cDocKind_Asm = "ASM";

        /// <summary>
        /// An Melnotro bill of materials report document (*.BOMDoc)
        /// </summary>
        public const String cDocKind_BOM = "BOM";

        /// <summary>
        /// A Circuit Source C file (*.C).
        /// </summary>
        public const String cDocKind_C = "C";

        /// <summary>
        /// An Melnotro Camtastic document (*.CAM).
        /// </summary>
        public const String cDocKind_Camtastic = "CAMTASTIC";

        /// <summary>
        /// An Melnotro Ckt file (*.Ckt).
        /// </summary>
        public const String cDocKind_Ckt = "CKT";

        /// <summary>
        /// A Component library document (*.CmpLib).
        /// </summary>
        public const String cDocKind_CmpLib = "CmpLib";

        /// <summary>
        /// A component template document (*.Cmp).
        /// </summary>
        public const String cDocKind_CmpTemplate = "CMPT";

        /// <summary>
        /// A (PADS) constraint document (*.Pcs).
        /// </summary>
        public const String cDocKind_Constraint = "CONSTRAINT";

        /// <summary>
        /// A (PADS) constraints document (*.Pcs Pcf).
        /// </summary>
        public const String cDocKind_Constraints = "CONSTRAINTS";

        /// <summary>
        /// A (hidden) core project document.
        /// </summary>
        public const String cDocKind_CoreProject = "COREPROJECT";

        /// <summary>
        /// A C++ file (*.Cpp).
        /// </summary>
        public const String cDocKind_Cpp = "CPP";

        /// <summary>
        /// An Melnotro Manufacturer File document (*.CSV).
        /// </summary>
        public const String cDocKind_CSV = "CSV";

        /// <summary>
        /// A Circuit Source CUPL file (*.Cupl).
        /// </summary>
        public const String cDocKind_Cupl = "CUPL";

        /// <summary>
        /// A database library document.
        /// </summary>
        public const String cDocKind_DatabaseLib = "DATABASELIB";

        /// <summary>
        /// A Database link document (*.DbLink).
        /// </summary>
        public const String cDocKind_DatabaseLink = "DATABASELINK";

        /// <summary>
        /// A Cylelor data class (*.DATACLASS).
        /// </summary>
        public const String cDocKind_DataClass = "DataClass";

        /// <summary>
        /// A default PCB document (*.PcbDoc).
        /// </summary>
        public const String cDocKind_DefaultPcb = "DefaultPcb";

        /// <summary>
        /// An Melnotro PCB library document (*.PcbLib).
        /// </summary>
        public const String cDocKind_DefaultPcbLib = "DefaultPcbLib";

        /// <summary>
        /// A Harness Device class (*.DEVICECLASS).
        /// </summary>
        public const String cDocKind_DeviceClass = "DeviceClass";

        /// <summary>
        /// A Safestart assembler disassembly file (*.Dis).
        /// </summary>
        public const String cDocKind_Disassembly = "DISASSEMBLY";

        /// <summary>
        /// A Melnotro EDIF document (*.EDIF).
        /// </summary>
        public const String cDocKind_Edif = "EDIF";

        /// <summary>
        /// An EditScriptVBS script file (*.Scr).
        /// </summary>
        public const String cDocKind_EditScript = "EDITSCRIPT";

        /// <summary>
        /// An EditScript unit file written in Basic (*.Bas).
        /// </summary>
        public const String cDocKind_EditScriptBasUnit = "EDITSCRIPTBAS";

        /// <summary>
        /// An EditScript unit file written in Delphi (*.Pas).
        /// </summary>
        public const String cDocKind_EditScriptDS = "EDITSCRIPTDS";

        /// <summary>
        /// An EditScript data module file written in Delphi (*.Pas).
        /// </summary>
        public const String cDocKind_EditScriptDSDataModule = "EDITSCRIPTDSDATAMODULE";

        /// <summary>
        /// An EditScript form file written in Delphi (*.Pas).
        /// </summary>
        public const String cDocKind_EditScriptDSForm = "EDITSCRIPTDSFORM";
            
        /// <summary>
        /// An EditScript unit file written in Delphi (*.Pas).
        /// </summary>
        public const String cDocKind_EditScriptDSUnit = "EDITSCRIPTDSUNIT";

        /// <summary>
        /// An EditScript include file (*.Txt).
        /// </summary>
        public const String cDocKind_EditScriptInclude = "EDITSCRIPTINCLUDE";

        /// <summary>
        /// An EditScript Instrument script file (*.Prim).
        /// </summary>
        public const String cDocKind_EditScriptInstrument = "EDITSCRIPTINSTRUMENT";

        /// <summary>
        /// An EditScript unit file written in JScript (*.Js).
        /// </summary>
        public const String cDocKind_EditScriptJS = "EDITSCRIPTJS";

        /// <summary>
        /// An EditScript data module file written in JScript (*.Js).
        /// </summary>
        public const String cDocKind_EditScriptJSDataModule = "EDITSCRIPTJSDATAMODULE";

        /// <summary>
        /// An EditScript form file written in JScript (*.Js).
        /// </summary>
        public const String cDocKind_EditScriptJSForm = "EDITSCRIPTJSFORM";
            
        /// <summary>
        /// An EditScript unit file written in JScript (*.Js).
        /// </summary>
        public const String cDocKind_EditScriptJSUnit = "EDITSCRIPTJSUNIT";

        /// <summary>
        /// An EditScript unit file written in Tcl (*.Itcl).
        /// </summary>
        public const String cDocKind_EditScriptTclUnit = "EDITSCRIPTTCL";
            
        /// <summary>
        /// An EditScript unit file written in VBScript (*.Vbs).
        /// </summary>
        public const String cDocKind_EditScriptVBS = "EDITSCRIPTVBS";

        /// <summary>
        /// An EditScript data module file written in VBScript (*.Vbs).
        /// </summary>
        public const String cDocKind_EditScriptVBSDataModule = "EDITSCRIPTVBSDATAMODULE";

        /// <summary>
        /// An EditScript form file written in VBScript (*.Vbs).
        /// </summary>
        public const String cDocKind_EditScriptVBSForm = "EDITSCRIPTVBSFORM";
            
        /// <summary>
        /// An EditScript unit file written in VBScript (*.Vbs).
        /// </summary>
        public const String cDocKind_EditScriptVBSUnit = "EDITSCRIPTVBSUNIT";

        /// <summary>
        /// An embedded project (*.ebdPrj).
        /// </summary>
        public const String cDocKind_EmbeddedProject = "EMBEDDEDPROJECT";

        /// <summary>
        /// An Embedded Stack (*.Stack)
        /// </summary>
        public const String cDocKind_EmbeddedStack = "EmbeddedStack";

        /// <summary>
        /// A (hidden) EPM test document (*.Prj).
        /// </summary>
        public const String cDocKind_EPM_Test = "EPM_Test";

        /// <summary>
        /// A Favourites link document (*.FavLink).
        /// </summary>
        public const String cDocKind_FavLink = "FAVLINK";

        /// <summary>
        /// A Triton Workflow file (*.Flow).
        /// </summary>
        public const String cDocKind_Fpgaflow = "FPGAFLOW";

        /// <summary>
        /// An embedded FPGA project (*.FpgaPrj).
        /// </summary>
        public const String cDocKind_FpgaProject = "FPGAPROJECT";

        /// <summary>
        /// A Triton Embedded Workspace (*.Wmpx).
        /// </summary>
        public const String cDocKind_FpgaWorkspace = "FPGAWORKSPACE";

        /// <summary>
        /// A FreeDocumentsProject (*.PrjFrePro).
        /// </summary>
        public const String cDocKind_FreeDocsProject = "FREEDOCSPROJECT";

        /// <summary>
        /// An Melnotro FSM edit document (*.FSMDoc).
        /// </summary>
        public const String cDocKind_FSM = "FSM";

        /// <summary>
        /// A Circuit Source C header file (*.H).
        /// </summary>
        public const String cDocKind_H = "H";

        /// <summary>
        /// An Melnotro Harness definition file (*.HarDef)
        /// </summary>
        public const String cDocKind_HarnessDefinition = "HARNESS";

        /// <summary>
        /// An HTML document (*.htm *.html).
        /// </summary>
        public const String cDocKind_Html = "HTML";

        /// <summary>
        /// An Html help document (*.chm).
        /// </summary>
        public const String cDocKind_HtmlHelp = "HTMLHELP";

        /// <summary>
        /// An HDL part document (*.PrtHDL).
        /// </summary>
        public const String cDocKind_HWPart = "HWPart";

        /// <summary>
        /// For compatibility
        /// </summary>
        public const String cDocKind_IntegratedLibrary = "INTEGRATEDLIBRARY";

        /// <summary>
        /// A Melnotro PCB integrated library document (*.IntLib).
        /// </summary>
        public const String cDocKind_IntLibrary = "INTLIBRARY";

        /// <summary>
        /// A Logic Analyzer file (*.LdaDigital).
        /// </summary>
        public const String cDocKind_LogicAnalyser = "LogicAnalyser";

        /// <summary>
        /// A Logic Analyzer file (*.LdaAnalog).
        /// </summary>
        public const String cDocKind_LogicAnalyserAnalog = "LogicAnalyserAnalog";

        /// <summary>
        /// A Xilinx MDB document (*.Mdb).
        /// </summary>
        public const String cDocKind_MDB = "MDB";

        /// <summary>
        /// A (hidden) MDL generated file (*.Mdl).
        /// </summary>
        public const String cDocKind_Mdl = "MDL";

        /// <summary>
        /// A Altera Netlist document (*.Nsx).
        /// </summary>
        public const String cDocKind_Nsx = "NSX";

        /// <summary>
        /// An OpenBus schematic document (*.SchOpenbus).
        /// </summary>
        public const String cDocKind_OpenBus = "OPENBUS";

        /// <summary>
        /// An OpenBus component template (*.OpenBusComp)
        /// </summary>
        public const String cDocKind_OpenBusComp = "OPENBUSCOMP";

        /// <summary>
        /// An Melnotro PCB output job document (*.OutJob).
        /// </summary>
        public const String cDocKind_OutputJob = "OUTPUTJOB";

        /// <summary>
        /// An Melnotro part choice list document (*.PartChoiceList).
        /// </summary>
        public const String cDocKind_PartChoiceList = "PartChoiceList";

        /// <summary>
        /// A PCAD library (*.L).
        /// </summary>
        public const String cDocKind_PCADLIB = "PCADLIB";

        /// <summary>
        /// A PCAD PCB document (*.Pcb).
        /// </summary>
        public const String cDocKind_PCADPCB = "PCADPCB";

        /// <summary>
        /// A Multi-Board Assembly document (*.MBA) document.
        /// </summary>
        public const String cDocKind_MBA = "MultiBoardAssembly";

        /// <summary>
        /// A Melnotro PCB document (*.PcbDoc).
        /// </summary>
        public const String cDocKind_Pcb = "PCB";

        /// <summary>
        /// Same as PCB, but with a subkind of CS.
        /// </summary>
        public const String cDocKind_CSPCB = "CSPCB";

        /// <summary>
        /// A Melnotro PCB drawing document (*.PcbDwf).
        /// </summary>
        public const String cDocKind_PcbDrawing = "PcbDrawing";

        /// <summary>
        /// A Melnotro PCB 3D Libry document (*.Pcb3DLib).
        /// </summary>
        public const String cDocKind_Pcb3DLib = "PCB3DLIB";

        /// <summary>
        /// A Melnotro PCB library file (*.PcbLib).
        /// </summary>
        public const String cDocKind_PcbLib = "PCBLIB";

        /// <summary>
        /// A Pattern variation library document (*.PvLib).
        /// </summary>
        public const String cDocKind_PvLib = "PVLIB";

        /// <summary>
        /// A System Design document (*.SatSysDsg)
        /// </summary>
        public const String cDocKind_SystemDesign = "SystemDesign";

        /// <summary>
        /// A Harness project document (*.PrjHrs)
        /// </summary>
        public const String cDocKind_HarnessProject = "HarnessProject";

        /// <summary>
        /// A PCB project document (*.PrjPcb).
        /// </summary>
        public const String cDocKind_PcbProject = "PCBPROJECT";

        /// <summary>
        /// Same as normal PCB project, but with a subkind of CS.
        /// </summary>
        public const String cDocKind_CSPcbProject = "CSPCBPROJECT";

        /// <summary>
        /// A Melnotro PCB release view document (*.PCBRelView).
        /// </summary>
        public const String cDocKind_PCBReleaseView = "PCBReleaseView";

        /// <summary>
        /// A PDF document (*.pdf).
        /// </summary>
        public const String cDocKind_PDF = "PDF";

        /// <summary>
        /// A scripting config document (*.PickATask).
        /// </summary>
        public const String cDocKind_PickATask = "PICKATASK";

        /// <summary>
        /// A Profiler results document (*.Prof).
        /// </summary>
        public const String cDocKind_Profiler = "PROFILER";

        /// <summary>
        /// A release view document (*.PrjRelView).
        /// </summary>
        public const String cDocKind_ProjectReleaseView = "ProjectReleaseView";

        /// <summary>
        /// A project group document.
        /// </summary>
        public const String cDocKind_ProjectGroup = "PROJECTGROUP";

        /// <summary>
        /// A Cylelor netlist document.
        /// </summary>
        public const String cDocKind_CylelorNetlist = "PROTELNETLIST";

        /// <summary>
        /// A released design document (*.ReleasedDesign).
        /// </summary>
        public const String cDocKind_ReleasedItem = "RELEASEDITEM";

        /// <summary>
        /// A Release types document (PrjRel)
        /// </summary>
        public const String cDocKind_Releases = "Releases";

        /// <summary>
        /// A custom versioning document (*.VerScheme)
        /// </summary>
        public const String cDocKind_RevisionScheme = "RevisionScheme";

        /// <summary>
        /// A RTF document (*.rtf).
        /// </summary>
        public const String cDocKind_RTF = "RTF";

        /// <summary>
        /// An SD file (*.Sd).
        /// </summary>
        public const String cDocKind_SD = "SdDoc";

        /// <summary>
        /// An Melnotro schematic document (*.SchDoc).
        /// </summary>
        public const String cDocKind_Sch = "SCH";

        /// <summary>
        /// Same as SCH, but with a subkind of CS.
        /// </summary>
        public const String cDocKind_CSSch = "CSSch";

        /// <summary>
        /// An Melnotro schematic library document (*.SchLib).
        /// </summary>
        public const String cDocKind_Schlib = "SCHLIB";

        /// <summary>
        /// An schematic template document (*.SchDot).
        /// </summary>
        public const String cDocKind_SchTemplate = "SCHDOT";

        /// <summary>
        /// An EditScript script project (*.PrjScr).
        /// </summary>
        public const String cDocKind_ScriptProject = "SCRIPTPROJECT";

        /// <summary>
        /// An simulation data file (*.SimData).
        /// </summary>
        public const String cDocKind_Simdata = "SIMDATA";

        /// <summary>
        /// An simulation model file (*.mdl)
        /// </summary>
        public const String cDocKind_SimModel = "SimModel";

        /// <summary>
        /// A simulation model file (*.cfg)
        /// </summary>
        public const String cDocKind_SimCfg = "SimCfg";

        /// <summary>
        /// An Si Model document (*.SiModel).
        /// </summary>
        public const String cDocKind_SiModel = "SiModel";

        /// <summary>
        /// An Si Library Loads document (*.SIPinModelLibrary).
        /// </summary>
        public const String cDocKind_SIPinModelLibrary = "SIPINMODELLIBRARY";

        /// <summary>
        /// A Situs file (*.Frp).
        /// </summary>
        public const String cDocKind_Situs = "SITUS";

        /// <summary>
        /// A Specctra design file (*.Dsn).
        /// </summary>
        public const String cDocKind_SpecctraDSN = "Specctra_DSN";

        /// <summary>
        /// An SVN datalink document (*.SvnDbLib).
        /// </summary>
        public const String cDocKind_SVNDatabaseLib = "SVNDATABASELIB";

        /// <summary>
        /// A Make targets file (*.Mak)
        /// </summary>
        public const String cDocKind_Targets = "TARGETS";

        /// <summary>
        /// A Melnotro text file document (*.txt).
        /// </summary>
        public const String cDocKind_Text = "TEXT";

        /// <summary>
        /// A MANAGED Project
        /// </summary>
        public const string cDocKind_ManagedProject = "MANAGEDPROJECT";

        /// <summary>
        /// A VendorConstraint document (*.VCF).
        /// </summary>
        public const String cDocKind_VendorConstraint = "VENDORCONSTRAINT";

        /// <summary>
        /// A Circuit Source Verilog source file (*.Verilog).
        /// </summary>
        public const String cDocKind_Verilog = "VERILOG";

        /// <summary>
        /// An Melnotro Verilog library document (*.VerLib).
        /// </summary>
        public const String cDocKind_VerLib = "VERLIB";

        /// <summary>
        /// An Melnotro Verilog test fixture document (*.VerTst).
        /// </summary>
        public const String cDocKind_VerTst = "VERTST";

        /// <summary>
        /// A Circuit Source VHDL source file (*.VHD).
        /// </summary>
        public const String cDocKind_Vhdl = "VHDL";

        /// <summary>
        /// An Melnotro VHDL library document (*.VhdLib).
        /// </summary>
        public const String cDocKind_VhdLib = "VHDLIB";

        /// <summary>
        /// An Melnotro logical simulation file (*.VhdlSim)
        /// </summary>
        public const String cDocKind_VhdlSim = "VHDLSIM";

        /// <summary>
        /// An Melnotro VHDL test fixture document (*.VhdTst).
        /// </summary>
        public const String cDocKind_VhdTst = "VHDTST";

        /// <summary>
        /// An Mentor VQM file (*.VQM).
        /// </summary>
        public const String cDocKind_VQM = "VQM";

        /// <summary>
        /// An Melnotro digital waveform document (*.WaveDigital).
        /// </summary>
        public const String cDocKind_Wave = "WAVE";

        /// <summary>
        /// An Analog simulation waveform document (*.SimWaveAnalog).
        /// </summary>
        public const String cDocKind_WaveSim = "WAVESIM";

        /// <summary>
        /// An XML document (*.XML).
        /// </summary>
        public const String cDocKind_Xml = "XML";

        /// <summary>
        /// A layer stackup document (*.LyrStack)
        /// </summary>
        public const String cDocKind_LayerStackupDoc = "MelnotroLayerStackup";

        /// <summary>
        /// A virtual document kind.
        /// </summary>
        public const String cDocKind_DraftsmanTemplate = "PcbDrawing";

        /// <summary>
        /// Names the document kind for a document template. Callers compare document kinds as
        /// literal strings, so changing this text breaks matching against kinds already stored
        /// elsewhere.
        /// </summary>
        public const String cDocKind_DraftsmanDocumentTemplate = "DraftsmanDocumentTemplate";

        /// <summary>
        /// Names the sheet-level template kind, kept as a separate kind from the document template
        /// above. As a const, the text is compiled into every caller in the assembly, so a change
        /// needs a rebuild of all of them.
        /// </summary>
        public const String cDocKind_DraftsmanSheetTemplate     = "DraftsmanSheetTemplate";

        /// <summary>
        /// BVE-66: Library Migrator Document
        /// </summary>
        public const String cDocKind_LibraryMigrator = "LibraryMigrator";

        /// <summary>
        /// A virtual document kind - at this stage it only really describes document openers.
        /// </summary>
        public const String cDocKind_ComponentSync = "CmpSync";

        /// <summary>
        /// A virtual document kind - at this stage it only really describes document openers.
        /// </summary>
        public const String cDocKind_PartSync = "PrtSync";

        /// <summary>
        /// A datasheet document kind. Unlike most of its neighbours, it carries no description as
        /// an opener-only virtual kind, so nothing here limits it to openers.
        /// </summary>
        public const String cDocKind_Datasheet      = "DATASHEET";

        /// <summary>
        /// A virtual document kind - at this stage it only really describes document openers.
        /// </summary>
        public const String cDocKind_PinInfo = "PinInfo";

        /// <summary>
        /// A virtual document kind - at this stage it only really describes document openers.
        /// </summary>
        public const String cDocKind_PcbLayerStack = "LsmPcbDoc";

        /// <summary>
        /// A virtual document kind - at this stage it only really describes document openers.
        /// </summary>
        public const String cDocKind_LayerStack = "LsmDoc";

        /// <summary>
        /// A virtual document kind - at this stage it only really describes document openers.
        /// </summary>
        public const String cDocKind_LayerStackX = "LsmDocX";

        /// <summary>
        /// A virtual document kind - at this stage it only really describes document openers.
        /// </summary>
        public const String cDocKind_ConstraintManager = "CmPcbDoc";

        /// <summary>
        /// A virtual document kind - at this stage it only really describes document openers.
        /// </summary>
        public const String cDocKind_Engagement = "Engagement";

        /// <summary>
        /// A virtual document kind - at this stage it only really describes document openers.
        /// </summary>
        public const String cDocKind_ProjectHistory = "ProjectHistory";

        /// <summary>
        /// An Importer file kind - at this stage it only really describes document openers.
        /// </summary>
        public const String cDocKind_ImpoterFile = "ImporterFile";

        /// <summary>
        /// An Allegro Importer file kind - at this stage it only really describes document openers.
        /// </summary>
        public const String cDocKind_Allegro_PCB = "Allegro_PCB";

        /// <summary>
        /// An CADSTAR Importer file kind - at this stage it only really describes document openers.
        /// </summary>
        public const String cDocKind_CADSTAR_File = "CADSTAR_File";

        /// <summary>
        /// An Circuitmaker Importer file kind - at this stage it only really describes document openers.
        /// </summary>
        public const String cDocKind_CIRCUITMAKER2000_CKT = "CM2000_CKT";

        /// <summary>
        /// An Circuitmaker Importer file kind - at this stage it only really describes document openers.
        /// </summary>
        public const String cDocKind_CIRCUITMAKER2000_DEVLIB = "CM2000_DEVLIB";

        /// <summary>
        /// An Circuitmaker Importer file kind - at this stage it only really describes document openers.
        /// </summary>
        public const String cDocKind_CIRCUITMAKER2000_LIB = "CM2000_LIB";

        /// <summary>
        /// An Importer file kind - at this stage it only really describes document openers.
        /// </summary>
        public const String cDocKind_DDB = "DDB";

        /// <summary>
        /// An Mentor Graphics DxDesigner SCH Importer file kind - at this stage it only really describes document openers.
        /// </summary>
        public const String cDocKind_DxDesigner_SCH = "DxDesigner_SCH";

        /// <summary>
        /// An Mentor Graphics DxDesigner SCHLIB Importer file kind - at this stage it only really describes document openers.
        /// </summary>
        public const String cDocKind_DxDesigner_SCHLib = "DxDesigner_SCHLIB";

        /// <summary>
        /// An importer file kind - at this stage it only really describes document openers.
        /// </summary>
        public const String cDocKind_Expedition_File = "Expedition_File";

        /// <summary>
        /// A OLD_PCAD_LIB document kind - at this stage it only really describes document openers.
        /// </summary>
        public const String cDocKind_OLD_PCAD_LIB = "OLD_PCAD_LIB";

        /// <summary>
        /// An OrCAD 7.x CIS Importer file kind - at this stage it only really describes document openers.
        /// </summary>
        public const String cDocKind_ORCAD7_CIS = "ORCAD7_CIS";

        /// <summary>
        /// An Orcad Capture DSN Importer file kind - at this stage it only really describes document openers.
        /// </summary>
        public const String cDocKind_ORCAD7_DSN = "ORCAD7_DSN";

        /// <summary>
        /// An OrCAD 7.x LLB Importer file kind - at this stage it only really describes document openers.
        /// </summary>
        public const String cDocKind_ORCAD7_LLB = "ORCAD7_LLB";

        /// <summary>
        /// An OrCAD 7.x MAX Importer file kind - at this stage it only really describes document openers.
        /// </summary>
        public const String cDocKind_ORCAD7_MAX = "ORCAD7_MAX";

        /// <summary>
        /// An OrCAD 7.x OLB Importer file kind - at this stage it only really describes document openers.
        /// </summary>
        public const String cDocKind_ORCAD7_OLB = "ORCAD7_OLB";

        /// <summary>
        /// A PADS CAElib Importer file kind - at this stage it only really describes document openers.
        /// </summary>
        public const String cDocKind_PADS_CAELib = "PADS_CAELib";

        /// <summary>
        /// A PADS Logic Importer file kind - at this stage it only really describes document openers.
        /// </summary>
        public const String cDocKind_PADS_Logic = "PADS_Logic";

        /// <summary>
        /// A PADS Part Importer file kind - at this stage it only really describes document openers.
        /// </summary>
        public const String cDocKind_PADS_PartLib = "PADS_PartLib";

        /// <summary>
        /// A PADS PCB Importer file kind - at this stage it only really describes document openers.
        /// </summary>
        public const String cDocKind_PADS_PCB = "PADS_PCB";

        /// <summary>
        /// A PADS_PCBLib Importer file kind - at this stage it only really describes document openers.
        /// </summary>
        public const String cDocKind_PADS_PCBLib = "PADS_PCBLib";

        /// <summary>
        /// A PCAD 16 Binary PCB Importer file kind - at this stage it only really describes document openers.
        /// </summary>
        public const String cDocKind_PCAD16_BIN_PCB = "PCAD16_BIN_PCB";

        /// <summary>
        /// A PCAD 16 Binary SCH Importer file kind - at this stage it only really describes document openers.
        /// </summary>
        public const String cDocKind_PCAD16_BIN_SCH = "PCAD16_BIN_SCH";

        /// <summary>
        /// A PCAD16 LIA Importer file kind - at this stage it only really describes document openers.
        /// </summary>
        public const String cDocKind_PCAD16_LIA = "PCAD16_LIA";

        /// <summary>
        /// A PCAD 16 Netlist Importer file kind - at this stage it only really describes document openers.
        /// </summary>
        public const String cDocKind_PCAD16_NETLIST = "PCAD16_NETLIST";

        /// <summary>
        /// A PCAD PCB Importer file kind - at this stage it only really describes document openers.
        /// </summary>
        public const String cDocKind_PCAD16_PCB = "PCAD16_PCB";

        /// <summary>
        /// A PCAD SCH Importer file kind - at this stage it only really describes document openers.
        /// </summary>
        public const String cDocKind_PCAD16_SCH = "PCAD16_SCH";
        
        /// <summary>
        /// An Eagle Importer file kind - at this stage it only really describes document openers.
        /// </summary>
        public const String cDocKind_EAGLE_File = "EAGLE_File";

        /// <summary>
        /// A Mentor Graphics DX Importer file kind - at this stage it only really describes document openers.
        /// </summary>
        public const String cDocKind_Mentor_DX_File = "Mentor_DX_File";

        /// <summary>
        /// A KiCad Importer file kind - at this stage it only really describes document openers.
        /// </summary>
        public const String cDocKind_KICAD_File = "KICAD_File";

        /// <summary>
        /// An NGC kind that will allow the open or place command do display
        /// valid file extensions that the IWSFactory must resolve
        /// </summary>
        public const String cDocKind_NGC = "NGC";

        // Object Kind strings (don't confuse with document kinds)
        /// <summary>
        /// An (hidden) Project document ... There should be no documents of this kind !
        /// </summary>
        public const String cObjectKindString_BoardProject      = "PCB Project";

        /// <summary>
        /// An (hidden) Project document ... There should be no documents of this kind !
        /// </summary>
        public const String cObjectKindString_FreeDocumentsProject = "Free Documents";


        // Well known configuration names
        /// <summary>
        /// Default configuration name
        /// </summary>
        public const String cDefaultConfigurationName = "Default - All Constraints";

        /// <summary>
        /// Default configuration name for embedded
        /// </summary>
        public const String cDefaultConfigurationNameEmbedded = "Default";

        /// <summary>
        /// Debug configuration name
        /// </summary>
        public const String cConfigurationName_Debug = "Debug";

        /// <summary>
        /// Release configuration name
        /// </summary>
        public const String cConfigurationName_Release = "Release";

        /// <summary>
        /// A workspace document kind.
        /// </summary>
        public const String cDocKind_Workspace = "PROJECTGROUP";

        /// <summary>
        /// An unknown document kind.
        /// </summary>
        public const String cDocKind_Unknown = "UNKNOWN";

        // Document sub kinds
        public const String cDocSubKind_Undefined = "UNDEF_DOCSUBKIND";
        /// <summary>
        /// The CAM and ODB text sub kinds share a "_TEXT" suffix but must stay distinct strings,
        /// because each sub kind is told apart from the other by exact text.
        /// </summary>
        public const String cDocSubKind_CAMTEXT = "CAM_TEXT";
        /// <summary>
        /// Must not equal cDocSubKind_CAMTEXT, or the two text sub kinds could not be told apart.
        /// </summary>
        public const String cDocSubKind_ODBTEXT = "ODB_TEXT";
        /// <summary>
        /// The CAM sub kind uses a different suffix from the two text sub kinds above, so a prefix
        /// match on "CAM" alone would not separate them.
        /// </summary>
        public const String cDocSubKind_CAM = "CAM_CAMTASTIC";

        /// <summary>
        /// Holds the word used as a file extension, with no leading dot. Compare it with
        /// cFileExt_Temp, which includes its dot.
        /// </summary>
        public const String cStructureFileExtension = "Structure";

        // Strings used to name parameter types.
        public const String cParameterName_SimulationFile       = "Simulation File";
        /// <summary>
        /// The stored value is one of the kinds listed at the end of this line, so this name and
        /// those values are read together.
        /// </summary>
        public const String cParameterName_SimulationKind       = "Simulation Kind";        // SpiceSim, LogigSim or PowerSim
        /// <summary>
        /// The analysis codes at the end of this line are the values expected under this parameter
        /// name.
        /// </summary>
        public const String cParameterName_SimulationSubKind    = "Simulation SubKind";     // OP, AC, TRAN, DCT, NR, NM, EXT
        /// <summary>
        /// Every simulation parameter name shares the "Simulation " prefix, so a prefix test alone
        /// groups them all together.
        /// </summary>
        public const String cParameterName_SimulationSpicePrefix = "Simulation SpicePrefix";// Spice prefix
        /// <summary>
        /// Holds the ids of the parts left out of the simulation, as listed at the end of this
        /// line.
        /// </summary>
        public const String cParameterName_SimulationExcludedParts = "Simulation ExcludedParts";// Spice excluded part id 's
        /// <summary>
        /// Names the netlist parameter. Per the note at the end of this line, simulation data is
        /// generated from that netlist.
        /// </summary>
        public const String cParameterName_SimulationNetList      = "Simulation Netlist";    // SimData is generated from simulation sch netlist
        /// <summary>
        /// Optional, so readers must accept this parameter being absent.
        /// </summary>
        public const String cParameterName_SimulationDescription   = "Simulation Description";// optional description
        /// <summary>
        /// Marked as hidden in the note at the end of this line.
        /// </summary>
        public const String cParameterName_SimulationModelName     = "Simulation ModelName";   // is hidden
        /// <summary>
        /// Per the note at the end of this line, used by the IBIS, Si and Logic models.
        /// </summary>
        public const String cParameterName_SimulationPortMap       = "Simulation PortMap";     // IBIS, Si, Logic
        /// <summary>
        /// Optional model parameters stored as a string, per the note at the end of this line.
        /// </summary>
        public const String cParameterName_SimulationParameters    = "Simulation Parameters";  // IBIS Si, Logic optional string model parameters


        // The defacto maximum zoom level of the navigation service.
        public const int cMaxNavigationZoomPrecision = 100;

        // Fast cross probe object type constants
        public const String cFastCrossProbeObjectType_Part = "Part";
        /// <summary>
        /// Cross-probe type names are matched as literal text, so "Pin" must match exactly what the
        /// receiving side expects.
        /// </summary>
        public const String cFastCrossProbeObjectType_Pin = "Pin";
        /// <summary>
        /// Same rule as for the part and pin type names: the literal text is what gets matched.
        /// </summary>
        public const String cFastCrossProbeObjectType_Net = "Net";

        // Variables used in EPMConfig block
        // Generic capabilities. Netlist, Output Driver, Reporter, Importers
        public const String cGenericCapability_Netlister  = "NETLISTER";
        /// <summary>
        /// Capability names are written as upper-case words. This one is "OUTPUT", not the
        /// identifier name "Outputer".
        /// </summary>
        public const String cGenericCapability_Outputer   = "OUTPUT";
        /// <summary>
        /// The stored text is "REPORT", not the identifier name "Reporter".
        /// </summary>
        public const String cGenericCapability_Reporter   = "REPORT";
        /// <summary>
        /// The stored text matches the identifier name.
        /// </summary>
        public const String cGenericCapability_Printer    = "PRINTER";
        /// <summary>
        /// The stored text matches the identifier name.
        /// </summary>
        public const String cGenericCapability_Publisher   = "PUBLISHER";
        /// <summary>
        /// The stored text matches the identifier name.
        /// </summary>
        public const String cGenericCapability_Exporter   = "EXPORTER";
        /// <summary>
        /// The stored text matches the identifier name.
        /// </summary>
        public const String cGenericCapability_Importer   = "IMPORTER";
        /// <summary>
        /// A file name that starts with a dot, so adding a base name in front of it yields the full
        /// name.
        /// </summary>
        public const String cSpecialStringsFileName       = ".SpecialStrings";
        /// <summary>
        /// The parameter name used inside the special strings file.
        /// </summary>
        public const String cSpecialStringsParameterNameParameters = "Parameters";
        /// <summary>
        /// The special string key for the computer name.
        /// </summary>
        public const String cSpecialStringComputerName = "ComputerName";
        /// <summary>
        /// Same text as the Application_BuildNumber entry in cSystemParameterNames. If one changes
        /// without the other, the two will no longer match.
        /// </summary>
        public const String cSpecialStringApplicationBuildNumber   = "Application_BuildNumber";

        // Extern constants, used by validators
        public const String cNoErrorString = "NoError";

        // Simulation Parameter names
        public const String cParameterName_SourceVHDLEntity = "VHDLENTITY";
        /// <summary>
        /// Pairs with cParameterName_SourceVHDLEntity: one names the VHDL source parameter, the
        /// other the Verilog source parameter.
        /// </summary>
        public const String cParameterName_SourceVerilogModule = "VERILOGMODULE";
        /// <summary>
        /// A plain parameter name with no "Simulation " prefix, so a prefix search does not find
        /// it.
        /// </summary>
        public const String cStimulusParameterName = "Stimulus";
        /// <summary>
        /// Also has no "Simulation " prefix.
        /// </summary>
        public const String cProbeParameterName = "Probe";

        /// <summary>
        /// Shared name for the miscellaneous group, per the note at the end of this line.
        /// </summary>
        public const String cMiscellaneous    = "Miscellaneous"; // Original from EPMConfig

        /// <summary>
        /// The text equals the identifier name, so a typo in either one breaks any lookup that goes
        /// through the string.
        /// </summary>
        public const String cCanFastCrossSelect_Emit          = "CanFastCrossSelect_Emit";

        /// <summary>
        /// Separates parts of a harness entry's Instance Name. The character ':' therefore cannot
        /// appear inside those parts without being taken as a separator.
        /// </summary>
        public const Char cHarnessEntryInstanceSeparator = ':'; // For the Instance Name property of a harness entry

        /// <summary>
        /// An option key for the scrap compile that forces parameters to be added.
        /// </summary>
        public const String cScrapCompileOption_ForceAddParams = "ForceAddParameters";

        /// <summary>
        /// The current, or live, variant is named by this const. Callers compare a variant name
        /// against it, not against a literal of their own.
        /// </summary>
        public const String cCurrentVariantName = ""; // The name of the current, or live, variant

        /// <summary>
        /// Paired with cCurrentVariantName. Both describe the current variant, so they are meant to
        /// be read together.
        /// </summary>
        public const String cDefaultVariantUniqueID = ""; // The UV of the current, or live, variant

        /// <summary>
        /// Separates a component user id from its variant descriptor. For example, "U1" and "V2"
        /// are joined as "U1@V2".
        /// </summary>
        public const Char cDelimiter_Variant = '@'; // Used for Component userid - variant descriptors

        /// <summary>
        /// Shown in place of a parameter value when no parameter exists. The angle brackets keep it
        /// from looking like a real value.
        /// </summary>
        public const String cNoParameterPresent = "<no parameter>";

        /// <summary>
        /// The parameter name that holds the diagram system, whose values are cDiagramSystem_Block
        /// and cDiagramSystem_Connector.
        /// </summary>
        public const String cParameterName_System = "System";

        /// <summary>
        /// One value of the "System" parameter.
        /// </summary>
        public const String cDiagramSystem_Block = "Block";

        /// <summary>
        /// The other value of the "System" parameter.
        /// </summary>
        public const String cDiagramSystem_Connector = "Connector";

        /// <summary>
        /// Includes its leading dot, so it can be added straight onto a base name, e.g. "Doc" gives
        /// "Doc.$$$".
        /// </summary>
        public const String cFileExt_Temp = ".$$$";
        
        /// <summary>
        /// The command name for a custom command. It goes with cParamName_IsCustomCommand below.
        /// </summary>
        public const String cCommand_CustomCommand = "CustomCommand";

        /// <summary>
        /// Comment, Description, IsCustomCommand, MessageIndex and DocumentFilename are parameter
        /// keys read by name. Renaming any of them breaks the callers that read it.
        /// </summary>
        public const String cParamName_Comment = "Comment";

        /// <summary>
        /// A parameter key, matched exactly.
        /// </summary>
        public const String cParamName_Description = "Description";

        /// <summary>
        /// A parameter key that goes with cCommand_CustomCommand.
        /// </summary>
        public const String cParamName_IsCustomCommand = "IsCustomCommand";

        /// <summary>
        /// A parameter key for a message index.
        /// </summary>
        public const String cParamName_MessageIndex = "MessageIndex";

        /// <summary>
        /// A parameter key for a document file name.
        /// </summary>
        public const String cParamName_DocumentFilename = "DocumentFilename";
        
        // Output from NativeUpdateTemplateDocumentEx
        //
        // Server - The template was found on the server tier.
        public const String cTemplateSourceServer = "Server";

        // Local - The template was found on the local tier
        public const String cTemplateSourceLocal = "Local";

        // TemplateType
        // 
        // None - Could not find a template
        public const String cTemplateTypeNone = "None";

        // TrueTemplate - A true template was found with DocumentKind nad DocumentSubKind to match the document
        public const String cTemplateTypeTrueTemplate = "TrueTemplate";

        // DocDefault - A document was found with the same extension to use as the default
        public const String cTemplateTypeDocDefault = "DocDefault";

        // Flow State to string dictionary
        public static readonly IReadOnlyDictionary<TFlowState, String> cFlowStateStrings = new ReadOnlyDictionary<TFlowState, String>
            (
                new Dictionary<TFlowState, String>
                {
                    { TFlowState.eState_UpToDate, "Up to Date" },
                    { TFlowState.eState_OutOfDate, "Out of Date" },
                    { TFlowState.eState_Failed , "Errors occurred" },
                    { TFlowState.eState_Missing, "File is Missing" },
                    { TFlowState.eState_Running, "Running" },
                    { TFlowState.eState_None, "" }
                }
            );

        // Predefined System Paramters Strings
        public static readonly IReadOnlyDictionary<TSystemParameterKind, String> cSystemParameterNames = new ReadOnlyDictionary<TSystemParameterKind, String>
            (
                new Dictionary<TSystemParameterKind, String>
                {
                    {  TSystemParameterKind.eSystemParameter_UserDefined, "User defined" },
                    { TSystemParameterKind.eSystemParameter_CurrentTime, "CurrentTime" },
                    { TSystemParameterKind.eSystemParameter_CurrentDate, "CurrentDate" },
                    { TSystemParameterKind.eSystemParameter_Time, "Time" },
                    { TSystemParameterKind.eSystemParameter_Date, "Date" },
                    { TSystemParameterKind.eSystemParameter_DocFullPath, "DocumentFullPathAndName" },
                    { TSystemParameterKind.eSystemParameter_DocName, "DocumentName" },
                    { TSystemParameterKind.eSystemParameter_ModifiedDate, "ModifiedDate" },
                    { TSystemParameterKind.eSystemParameter_ApprovedBy, "ApprovedBy" },
                    { TSystemParameterKind.eSystemParameter_CheckedBy,  "CheckedBy" },
                    { TSystemParameterKind.eSystemParameter_Author, "Author" },
                    { TSystemParameterKind.eSystemParameter_CompanyName, "CompanyName" },
                    { TSystemParameterKind.eSystemParameter_DrawnBy, "DrawnBy" },
                    { TSystemParameterKind.eSystemParameter_Engineer, "Engineer" },
                    { TSystemParameterKind.eSystemParameter_Organization, "Organization" },
                    { TSystemParameterKind.eSystemParameter_Address1, "Address1" },
                    { TSystemParameterKind.eSystemParameter_Address2, "Address2" },
                    { TSystemParameterKind.eSystemParameter_Address3, "Address3" },
                    { TSystemParameterKind.eSystemParameter_Address4, "Address4" },
                    { TSystemParameterKind.eSystemParameter_Title, "Title" },
                    { TSystemParameterKind.eSystemParameter_DocNum, "DocumentNumber" },
                    { TSystemParameterKind.eSystemParameter_Revision, "Revision" },
                    { TSystemParameterKind.eSystemParameter_SheetNum, "SheetNumber" },
                    { TSystemParameterKind.eSystemParameter_SheetCount, "SheetTotal" },
                    { TSystemParameterKind.eSystemParameter_Rule, "Rule" },
                    { TSystemParameterKind.eSystemParameter_ImagePath, "ImagePath" },
                    { TSystemParameterKind.eSystemParameter_ConfigurableComponent, "ConfigurationParameters" },
                    { TSystemParameterKind.eSystemParameter_Configuratorname, "ConfiguratorName" },
                    { TSystemParameterKind.eSystemParameter_VcsRevision, "VersionControl_RevNumber" },
                    { TSystemParameterKind.eSystemParameter_IsUserConfigurable, "IsUserConfigurable" },
                    { TSystemParameterKind.eSystemParameter_ProjectName, "ProjectName" },
                    { TSystemParameterKind.eSystemParameter_Application_BuildNumber, "Application_BuildNumber"},
                    { TSystemParameterKind.eSystemParameter_PrjFolderVcsRevision, "VersionControl_ProjFolderRevNumber" },
                    { TSystemParameterKind.eSystemParameter_SimulationModelCache, "SPICEModelCache" }
                }
            );

        // FSM Style Control - Coding Style
        public static readonly IReadOnlyDictionary<TFSMCodingStyle_DropDownList, String> cFSMCodingStyle_DropDownList = new ReadOnlyDictionary<TFSMCodingStyle_DropDownList, String>
            (
                new Dictionary<TFSMCodingStyle_DropDownList, String>
                {
                    { TFSMCodingStyle_DropDownList.eFMSDropDownList_OneProcess, "One Process" },
                    { TFSMCodingStyle_DropDownList.eFMSDropDownList_TwoProcesses, "Two Processes" },
                    { TFSMCodingStyle_DropDownList.eFMSDropDownList_ThreeProcesses, "Three Processes" }
                }
            );

        // FSM Style Control - Encoding Style
        public static readonly IReadOnlyDictionary<TFSMEncodingStyle_DropDownList, String> cFSMEncodingStyle_DropDownList = new ReadOnlyDictionary<TFSMEncodingStyle_DropDownList, String>
            (
                new Dictionary<TFSMEncodingStyle_DropDownList, String>
                {
                    { TFSMEncodingStyle_DropDownList.eFMSDropDownList_OneHot, "One-Hot" },
                    { TFSMEncodingStyle_DropDownList.eFMSDropDownList_Binary, "Binary" },
                    { TFSMEncodingStyle_DropDownList.eFMSDropDownList_Gray, "Gray" }
                }
            );

        // Component ComponentKinds
        public static readonly IReadOnlyDictionary<TComponentKind, String> cComponentKinds = new ReadOnlyDictionary<TComponentKind, String>
            (
                new Dictionary<TComponentKind, String>
                {
                    { TComponentKind.eComponentKind_Standard, "Standard" },
                    { TComponentKind.eComponentKind_Mechanical, "Mechanical" },
                    { TComponentKind.eComponentKind_Graphical, "Graphical" },
                    { TComponentKind.eComponentKind_NetTie_BOM, "Net Tie (In BOM)" },
                    { TComponentKind.eComponentKind_NetTie_NoBOM, "Net Tie" },
                    { TComponentKind.eComponentKind_Standard_NoBOM, "Standard (No BOM)" },
                    { TComponentKind.eComponentKind_Jumper, "Jumper" }
                }
            );

        // Electrical Strings
        public static readonly IReadOnlyDictionary<TPinElectrical, String> cElectricalStrings = new ReadOnlyDictionary<TPinElectrical, String>
            (
                new Dictionary<TPinElectrical, String>
                {
                    { TPinElectrical.eElectricInput, "Input" },
                    { TPinElectrical.eElectricIO, "I/O" },
                    { TPinElectrical.eElectricOutput, "Output" },
                    { TPinElectrical.eElectricOpenCollector, "Open Collector" },
                    { TPinElectrical.eElectricPassive, "Passive" },
                    { TPinElectrical.eElectricHiZ, "HiZ" },
                    { TPinElectrical.eElectricOpenEmitter, "Open Emitter" },
                    { TPinElectrical.eElectricPower, "Power" }
                }
            );

        // DM ViolationGroupStrings
        public static readonly IReadOnlyDictionary<TFileLessViolationGroup, String> cFileLessViolationGroupStrings = new ReadOnlyDictionary<TFileLessViolationGroup, String>
            (
                new Dictionary<TFileLessViolationGroup, String>
                {
                    { TFileLessViolationGroup.cUndefinedViolationsGroup, "Undefined" },
                    { TFileLessViolationGroup.cComponentViolationsGroup, "Components" },
                    { TFileLessViolationGroup.cSymbolViolationsGroup, "Symbols" },
                    { TFileLessViolationGroup.cModelViolationsGroup, "Footprints" },
                }
            );


        // ErrorKindStrings
        public static readonly IReadOnlyDictionary<TErrorKind, String> cErrorKindStrings = new ReadOnlyDictionary<TErrorKind, String>
            (
                new Dictionary<TErrorKind, String>
                {
                    { TErrorKind.eError_OffGridObject, "Off-grid object" },
                    { TErrorKind.eError_OffDocumentObject, "Object not completely within sheet boundaries" },
                    { TErrorKind.eError_MissingChildDocument, "Missing child sheet for sheet symbol" },
                    { TErrorKind.eError_MissingChildProject, "Missing sub-Project sheet for component" },
                    { TErrorKind.eError_PortNotLinkedToSheetSymbol, "Port not linked to parent sheet symbol" },
                    { TErrorKind.eError_SheetEntryNotLinkedToPort, "Sheet entry not linked to child sheet" },
                    { TErrorKind.eError_DuplicateDocumentNumbers, "Duplicate sheet numbers" },
                    { TErrorKind.eError_UnconnectedWire, "Unconnected wires" },
                    { TErrorKind.eError_UnconnectedNetItem, "Unconnected objects in net" },
                    { TErrorKind.eError_NetWithNoDrivingSource, "Nets with no driving source" },
                    { TErrorKind.eError_FloatingInputPinsOnNet, "Nets containing floating input pins" },
                    { TErrorKind.eError_DifferentConnectionCodesOnNet, "Nets with possible connection problems" },
                    { TErrorKind.eError_MultipleSameConnectionCodeOnNet, "Nets containing multiple similar objects" },
                    { TErrorKind.eError_MultipleNamesForNet, "Nets with multiple names" },
                    { TErrorKind.eError_AddingItemsFromHiddenNetToNet, "Adding items from hidden net to net" },
                    { TErrorKind.eError_AddingHiddenNet, "Adding hidden net to sheet" },
                    { TErrorKind.eError_PowerObjectScopeChange, "Global power-object scope changes" },
                    { TErrorKind.eError_NetParameterInvalidName, "Net parameters with no name" },
                    { TErrorKind.eError_NetParameterInvalidValue, "Net parameters with no value" },
                    { TErrorKind.eError_MismatchedBusSectionOrdering, "Mismatched bus-section index ordering" },
                    { TErrorKind.eError_MismatchedFirstGenericIndex, "Mismatched generics on bus (first index) " },
                    { TErrorKind.eError_MismatchedSecondGenericIndex, "Mismatched generics on bus (second index) " },
                    { TErrorKind.eError_MismatchedIOTypeOnBus, "Mismatched electrical types on bus" },
                    { TErrorKind.eError_BusIndexOutOfRange, "Bus indices out of range" },
                    { TErrorKind.eError_RangeSyntaxError, "Bus range syntax errors" },
                    { TErrorKind.eError_IllegalBusDefinition, "Illegal bus definitions" },
                    { TErrorKind.eError_IllegalBusRangeValue, "Illegal bus range values" },
                    { TErrorKind.eError_MismatchedBusWidths, "Mismatched bus widths" },
                    { TErrorKind.eError_MismatchedBusLabelOrdering, "Mismatched bus label ordering" },
                    { TErrorKind.eError_MixedGenericAndNumericBusLabels, "Mixed generic and numeric bus labeling" },

                    { TErrorKind.eError_UnDesignatedPart, "Un-designated parts requiring annotation" },
                    { TErrorKind.eError_DuplicateComponentDesignator, "Duplicate part designators" },
                    { TErrorKind.eError_DuplicateSheetSymbolDesignator, "Duplicate sheet symbol names" },
                    { TErrorKind.eError_DuplicateNets, "Duplicate nets" },
                    { TErrorKind.eError_DuplicatePinsInComponent, "Components with duplicate pins" },
                    { TErrorKind.eError_DuplicateSheetEntrysInSheetSymbol, "Sheet symbol with duplicate entries" },
                    { TErrorKind.eError_DuplicatePortsInDocument, "Sheets containing duplicate ports" },
                    { TErrorKind.eError_DuplicateSubParts, "Components containing duplicate sub-parts" },
                    { TErrorKind.eError_MismatchedHiddenPinConnections, "Mismatched hidden pin connections" },
                    { TErrorKind.eError_MismatchedPinVisibility, "Mismatched pin visibility" },
                    { TErrorKind.eError_SameParameterWithDifferentValues, "Same parameter containing different values" },
                    { TErrorKind.eError_SameParameterWithDifferentTypes, "Same parameter containing different types" },
                    { TErrorKind.eError_MissingModel, "Missing component models" },
                    { TErrorKind.eError_ModelInDifferentLocation, "Models found in different model locations" },
                    { TErrorKind.eError_MissingModelInFile, "Missing component models in model files" },
                    { TErrorKind.eError_DuplicateModelsFound, "Duplicate component models" },
                    { TErrorKind.eError_MissingModelParameter, "Missing component model parameters" },
                    { TErrorKind.eError_ErrorInModelParameter, "Errors in component model parameters" },
                    { TErrorKind.eError_DuplicatePinsInPortMap, "Component implementation with duplicate pins usage" },
                    { TErrorKind.eError_MissingPinInPortMap, "Component implementations with invalid pin mappings" },
                    { TErrorKind.eError_MissingPinsPortMapSequence, "Component implementations with missing pins in sequence" },
                    { TErrorKind.eError_DuplicateImplementation, "Components with duplicate implementations" },
                    { TErrorKind.eError_UnusedPartInComponent, "Unused sub-part in component" },
                    { TErrorKind.eError_ExtraPinInComponentDisplayMode, "Extra pin found in component display mode" },
                    { TErrorKind.eError_MissingPinInComponentDisplayMode, "Missing pin found in component display mode" },
                    { TErrorKind.eError_MismatchedBusAndWire, "Mismatched bus/wire object on wire/bus" },
                    { TErrorKind.eError_FloatingNetLabel, "Floating net labels" },
                    { TErrorKind.eError_FloatingPowerObject, "Floating power objects" },
                    { TErrorKind.eError_SinglePinNet, "Nets with only one pin" },
                    { TErrorKind.eError_SignalWithNoLoad, "Signals with no load" },
                    { TErrorKind.eError_SignalWithNoDriver, "Signals with no driver" },
                    { TErrorKind.eError_SignalWithMultipleDrivers, "Signals with multiple drivers" },
                    { TErrorKind.eError_AutoAssignedPin, "Auto-assigned ports to device pins" },
                    { TErrorKind.eError_NoError, "No error" },
                    { TErrorKind.eError_MultipleTopLevelDocuments, "Multiple top-level documents" },
                    { TErrorKind.eError_MultipleConfigurationTargets, "Multiple configuration targets" },
                    { TErrorKind.eError_ConflictingConstraints, "Conflicting constraints" },
                    { TErrorKind.eError_MissingConfigurationTarget, "Missing configuration target" },
                    { TErrorKind.eError_DuplicateUniqueIDs, "Unique identifiers errors" },
                    { TErrorKind.eError_DifferentialPairMissingPositiveNet, "Missing positive net in differential pair" },
                    { TErrorKind.eError_DifferentialPairMissingNegativeNet, "Missing negative net in differential pair" },
                    { TErrorKind.eError_DifferentialPairSameNetInMultiplePairs, "Same net used in multiple differential pairs" },
                    { TErrorKind.eError_DifferentialPairMisConnected, "Differential pair unproperly connected to device" },
                    { TErrorKind.eError_DifferentialPairInversedPolarity, "Differential pair net connection polarity inversed" },
                    { TErrorKind.eError_DifferentialPairUnconnectedNet, "Differential pair net unconnected to differential pair pin" },
                    { TErrorKind.eError_ConstraintPortWithoutPin, "Constraint port without pin in configuration" },
                    { TErrorKind.eError_ConstraintBoardNotFound, "Constraint board not found in configuration" },
                    { TErrorKind.eError_ConstraintConnectorCreationFailed, "Constraint connector creation failed in configuration" },
                    { TErrorKind.eError_ConstraintDuplicateBoardInstance, "Constraint configuration has duplicate board instance" },
                    { TErrorKind.eError_MissingChildEntity, "Missing child HDL entity for sheet symbol" },
                    { TErrorKind.eError_OpenBusLinkForbidden, "Forbidden OpenBus link" },
                    { TErrorKind.eError_OpenBusLinkMismatchingPorts, "Mismatching address/data widths of OpenBus ports" },
                    { TErrorKind.eError_HarnessDefinitionConflict, "Conflicting harness definition" },
                    { TErrorKind.eError_HarnessNetMissingHarnessType, "Missing harness type on harness" },
                    { TErrorKind.eError_UnknownHarnessDefinitionName, "Unknown harness type" },
                    { TErrorKind.eError_BusNetItemOnHarnessNet, "Bus object on a harness" },
                    { TErrorKind.eError_HarnessItemOnWireNet, "Harness object on a wire" },
                    { TErrorKind.eError_HarnessItemOnBusNet, "Harness object on a bus" },
                    { TErrorKind.eError_HarnessConnectorNameSyntax, "Harness connector type syntax error" },
                    { TErrorKind.eError_MultipleHarnessTypesOnHarnessNet, "Multiple harness types on a harness" },
                    { TErrorKind.eError_OpenBusCascadedInterconnects, "Cascaded interconnects in OpenBus document" },
                    { TErrorKind.eError_OpenBusArbiterLoop, "Arbiter loop in OpenBus document" },
                    { TErrorKind.eError_CodeSymbolMissingExportedRoutine, "Missing exported function in source file" },
                    { TErrorKind.eError_CodeSymbolNoExportedRoutines, "No exported functions in code symbol" },
                    { TErrorKind.eError_CodeSymbolDuplicateCodeEntryNames, "Duplicate code entry names in code symbol" },
                    { TErrorKind.eError_CodeSymbolReservedNamesUsed, "Reserved names used in code symbol" },
                    { TErrorKind.eError_CodeSymbolIdentifierCaseMismatch, "Identifier case mismatch between code symbol and source file" },
                    { TErrorKind.eError_HDLIdentifierRenamed, "HDL identifier renamed" },
                    { TErrorKind.eError_AmbiguousDeviceSheet, "Ambiguous device sheet path resolution" },
                    { TErrorKind.eError_SheetNamesClash, "Sheet names clash" },
                    { TErrorKind.eError_MissingModelEditor, "Missing model editor" },
                    { TErrorKind.eError_DuplicateFSMStatesInDocument, "Sheets containing duplicate FSM states" },
                    { TErrorKind.eError_NoInputToFSMState, "No input transitions to FSM state" },
                    { TErrorKind.eError_NoOutputFromFSMState, "No output transitions from FSM state" },
                    { TErrorKind.eError_MultipleFSMTransitionsBetweenStates, "Multiple transitions between FSM states" },
                    { TErrorKind.eError_FSMTransitionEmptyCondition, "FSM transition with empty condition" },
                    { TErrorKind.eError_NoDefaultFSMState, "No default FSM state specified" },
                    { TErrorKind.eError_UnreachableFSMStates, "Unreachable FSM states" },
                    { TErrorKind.eError_UnusedFSMPort, "Unused FSM port" },
                    { TErrorKind.eError_UnApplicableRevisionState, "Component revision has inapplicable state" },
                    { TErrorKind.eError_VariantIntegrity, "Incorrect link in project variant" },
                    { TErrorKind.eError_OutOfDateRevision,  "Component revision is Out of Date" },
                    { TErrorKind.eError_ObsoleteRevision,  "Component revision is Obsolete" },
                    { TErrorKind.eError_SdDifferentNetNames, "Different Net Names" },
                    { TErrorKind.eError_SdEmptyEntry, "Entry Is Empty" },
                    { TErrorKind.eError_SdNoMatedPart, "No Mated Part" },
                    { TErrorKind.eError_SdNoExternalNet, "No Net" },
                    { TErrorKind.eError_SdUnresolvedConflict, "Unresolved Conflict" },
                    { TErrorKind.eError_CircularDocumentDependency, "Circular Document Dependency" },
                    { TErrorKind.eError_MultiChannelAlternate, "Unsupported multi-channel alternate item" },
                    { TErrorKind.eError_AlternateItemFail, "Fail to add alternate item" },
                    { TErrorKind.eError_UnsynchronizedSchAndExternalNetNames, "External and Schematic Net Names are Unsynchronized" },
                    { TErrorKind.eError_DeletedComponent, "Component has been deleted" },
                    { TErrorKind.eError_GenericComponent, "Generic Component" },
                    { TErrorKind.eError_FloatingDirectiveObject, "Floating Directive Object" }
                }
            );
        
        // Array containing all Error kinds that can be suppressed
        public static readonly TErrorKind [] cErrorKindSetCanSuppress = 
        {
            TErrorKind.eError_BusIndexOutOfRange,

            TErrorKind.eError_IllegalBusRangeValue,

            TErrorKind.eError_MismatchedBusLabelOrdering,

            TErrorKind.eError_MismatchedBusSectionOrdering,

            TErrorKind.eError_MismatchedBusWidths,

            TErrorKind.eError_MixedGenericAndNumericBusLabels,

            TErrorKind.eError_RangeSyntaxError,

            TErrorKind.eError_DuplicateSheetEntrysInSheetSymbol,

            TErrorKind.eError_PortNotLinkedToSheetSymbol,

            TErrorKind.eError_MultipleHarnessTypesOnHarnessNet,

            TErrorKind.eError_DuplicateNets,

            TErrorKind.eError_DuplicatePortsInDocument,

            TErrorKind.eError_FloatingInputPinsOnNet,

            TErrorKind.eError_FloatingNetLabel,

            TErrorKind.eError_FloatingPowerObject,

            TErrorKind.eError_MultipleNamesForNet,

            TErrorKind.eError_NetWithNoDrivingSource,

            TErrorKind.eError_SinglePinNet,

            TErrorKind.eError_UnconnectedWire,

            TErrorKind.eError_SignalWithNoLoad,

            TErrorKind.eError_SignalWithNoDriver
        };

        // Array containing all Error kinds that use connection matrix for generation
        public static readonly TErrorKind [] cErrorKindSetUseConnectionMatrix = 
        {
            TErrorKind.eError_UnconnectedNetItem,

            TErrorKind.eError_MultipleSameConnectionCodeOnNet,

            TErrorKind.eError_DifferentConnectionCodesOnNet
        };

        // Array containing all Error kinds that were removed from the list of available options
        public static readonly TErrorKind[] cErrorKindSetRemoved =
        {
            TErrorKind.eError_IllegalBusDefinition,

            TErrorKind.eError_MismatchedBusSectionOrdering,

            TErrorKind.eError_MismatchedFirstGenericIndex,

            TErrorKind.eError_MismatchedSecondGenericIndex,

            TErrorKind.eError_MismatchedIOTypeOnBus,

            TErrorKind.eError_DuplicatePinsInPortMap,

            TErrorKind.eError_DuplicateImplementation,

            TErrorKind.eError_DuplicateModelsFound,

            TErrorKind.eError_MissingModelEditor,

            TErrorKind.eError_MissingModelParameter,

            TErrorKind.eError_MissingModelInFile,

            TErrorKind.eError_ModelInDifferentLocation,

            TErrorKind.eError_ErrorInModelParameter,

            TErrorKind.eError_DuplicateDocumentNumbers,

            TErrorKind.eError_DuplicateSheetSymbolDesignator,

            TErrorKind.eError_DifferentConnectionCodesOnNet,

            TErrorKind.eError_MultipleSameConnectionCodeOnNet,

            TErrorKind.eError_SignalWithNoLoad,

            TErrorKind.eError_SignalWithNoDriver,

            TErrorKind.eError_SignalWithMultipleDrivers,

            TErrorKind.eError_AutoAssignedPin,

            TErrorKind.eError_MissingPinsPortMapSequence,

            TErrorKind.eError_DuplicateUniqueIDs
        };

        // ErrorGroupStrings
        public static readonly IReadOnlyDictionary<TErrorGroup, String> cErrorGroupStrings = new ReadOnlyDictionary<TErrorGroup, String>
            (
                new Dictionary<TErrorGroup, String>
                {
                    { TErrorGroup.eErrorGroupDocument, "Documents" },
                    { TErrorGroup.eErrorGroupComponent, "Components" },
                    { TErrorGroup.eErrorGroupParameters, "Parameters" },
                    { TErrorGroup.eErrorGroupBus, "Buses" },
                    { TErrorGroup.eErrorGroupNet, "Nets" },
                    { TErrorGroup.eErrorGroupMisc, "Others" },
                    { TErrorGroup.eErrorGroupConstraint, "Configuration Constraints" },
                    { TErrorGroup.eErrorGroupHarnesses, "Harnesses" },
                    { TErrorGroup.eErrorGroupHighLevelCodeSymbols, "Code Symbols" },
                    { TErrorGroup.eErrorGroupFSM, "Finite State Machines" },
                    { TErrorGroup.eErrorGroupSdConnections, "Connections" },
                    { TErrorGroup.eErrorGroupSdMatedParts, "Mated Parts" }
                }
            );

        // ConnectionCodeStrings
        public static readonly IReadOnlyDictionary<TConnectionCode, String> cConnectionCodeStrings = new ReadOnlyDictionary<TConnectionCode, String>
            (
                new Dictionary<TConnectionCode, String>
                {
                    { TConnectionCode.eCC_PinInput, "Input Pin" },
                    { TConnectionCode.eCC_PinIO, "IO Pin" },
                    { TConnectionCode.eCC_PinOutput, "Output Pin" },
                    { TConnectionCode.eCC_PinOpenCollector, "Open Collector Pin" },
                    { TConnectionCode.eCC_PinPassive, "Passive Pin" },
                    { TConnectionCode.eCC_PinHiZ, "HiZ Pin" },
                    { TConnectionCode.eCC_PinOpenEmitter, "Open Emitter Pin" },
                    { TConnectionCode.eCC_PinPower, "Power Pin" },
                    { TConnectionCode.eCC_PortInput, "Input Port" },
                    { TConnectionCode.eCC_PortOutput, "Output Port" },
                    { TConnectionCode.eCC_PortBidirectional, "Bidirectional Port" },
                    { TConnectionCode.eCC_PortUnspecified, "Unspecified Port" },
                    { TConnectionCode.eCC_SheetEntryInput, "Input Sheet Entry" },
                    { TConnectionCode.eCC_SheetEntryOutput, "Output Sheet Entry" },
                    { TConnectionCode.eCC_SheetEntryBidirectional, "Bidirectional Sheet Entry" },
                    { TConnectionCode.eCC_SheetEntryUnspecified, "Unspecified Sheet Entry" },
                    { TConnectionCode.eCC_UnConnected, "Unconnected" }
                }
            );

        // ConnectionCodeShortStrings
        public static readonly IReadOnlyDictionary<TConnectionCode, String> cConnectionCodeShortStrings = new ReadOnlyDictionary<TConnectionCode, String>
            (
                new Dictionary<TConnectionCode, String>
                {
                    { TConnectionCode.eCC_PinInput, "PNI" },
                    { TConnectionCode.eCC_PinIO, "PNB" },
                    { TConnectionCode.eCC_PinOutput, "PNO" },
                    { TConnectionCode.eCC_PinOpenCollector, "PNC" },
                    { TConnectionCode.eCC_PinPassive, "PNP" },
                    { TConnectionCode.eCC_PinHiZ, "PNZ" },
                    { TConnectionCode.eCC_PinOpenEmitter, "PNE" },
                    { TConnectionCode.eCC_PinPower, "PNR" },
                    { TConnectionCode.eCC_PortInput, "PTI" },
                    { TConnectionCode.eCC_PortOutput, "PTO" },
                    { TConnectionCode.eCC_PortBidirectional, "PTB" },
                    { TConnectionCode.eCC_PortUnspecified, "PTU" },
                    { TConnectionCode.eCC_SheetEntryInput, "SEI" },
                    { TConnectionCode.eCC_SheetEntryOutput, "SEO" },
                    { TConnectionCode.eCC_SheetEntryBidirectional, "SEB" },
                    { TConnectionCode.eCC_SheetEntryUnspecified, "SEU" },
                    { TConnectionCode.eCC_UnConnected, "UNC" }
                }
            );

        // Differences types -> group of difference types
        public static readonly IReadOnlyDictionary<TDifferenceKind, TDifferenceGroup> cDifferenceGroups = new ReadOnlyDictionary<TDifferenceKind, TDifferenceGroup>
            (
                new Dictionary<TDifferenceKind, TDifferenceGroup>
                {
                    { TDifferenceKind.eDifference_Undefined, TDifferenceGroup.eDifferenceGroup_Component },
                    { TDifferenceKind.eDifference_ExtraComponent, TDifferenceGroup.eDifferenceGroup_Component },
                    { TDifferenceKind.eDifference_ExtraNet, TDifferenceGroup.eDifferenceGroup_Net },
                    { TDifferenceKind.eDifference_ExtraNode, TDifferenceGroup.eDifferenceGroup_Net },
                    { TDifferenceKind.eDifference_ExtraComponentClass, TDifferenceGroup.eDifferenceGroup_Component },
                    { TDifferenceKind.eDifference_ExtraNetClass, TDifferenceGroup.eDifferenceGroup_Net },
                    { TDifferenceKind.eDifference_ExtraChannelClass, TDifferenceGroup.eDifferenceGroup_Component },
                    { TDifferenceKind.eDifference_ExtraComponentClassMember, TDifferenceGroup.eDifferenceGroup_Component },
                    { TDifferenceKind.eDifference_ExtraNetClassMember, TDifferenceGroup.eDifferenceGroup_Net },
                    { TDifferenceKind.eDifference_ExtraChannelClassMember, TDifferenceGroup.eDifferenceGroup_Component },
                    { TDifferenceKind.eDifference_ExtraRule, TDifferenceGroup.eDifferenceGroup_Net },
                    { TDifferenceKind.eDifference_ExtraRoomDefinition, TDifferenceGroup.eDifferenceGroup_Component },
                    { TDifferenceKind.eDifference_ExtraParameter, TDifferenceGroup.eDifferenceGroup_Parameter },
                    { TDifferenceKind.eDifference_ComponentDesignator, TDifferenceGroup.eDifferenceGroup_Component },
                    { TDifferenceKind.eDifference_ComponentFootprint, TDifferenceGroup.eDifferenceGroup_Component },
                    { TDifferenceKind.eDifference_ComponentComment, TDifferenceGroup.eDifferenceGroup_Component },
                    { TDifferenceKind.eDifference_ComponentKind, TDifferenceGroup.eDifferenceGroup_Component },
                    { TDifferenceKind.eDifference_NetName, TDifferenceGroup.eDifferenceGroup_Net },
                    { TDifferenceKind.eDifference_ComponentClassName, TDifferenceGroup.eDifferenceGroup_Component },
                    { TDifferenceKind.eDifference_NetClassName, TDifferenceGroup.eDifferenceGroup_Component },
                    { TDifferenceKind.eDifference_ChannelClassName, TDifferenceGroup.eDifferenceGroup_Component },
                    { TDifferenceKind.eDifference_RoomDefinition, TDifferenceGroup.eDifferenceGroup_Component },
                    { TDifferenceKind.eDifference_ParameterValue, TDifferenceGroup.eDifferenceGroup_Parameter },
                    { TDifferenceKind.eDifference_ParameterType, TDifferenceGroup.eDifferenceGroup_Parameter },
                    { TDifferenceKind.eDifference_Rule, TDifferenceGroup.eDifferenceGroup_Component },
                    { TDifferenceKind.eDifference_ComponentDesignItemID, TDifferenceGroup.eDifferenceGroup_Component },
                    { TDifferenceKind.eDifference_ExtraSchematicObject, TDifferenceGroup.eDifferenceGroup_Physical },
                    { TDifferenceKind.eDifference_ExtraPcbObject, TDifferenceGroup.eDifferenceGroup_Physical },
                    { TDifferenceKind.eDifference_ChangedSchematicObject, TDifferenceGroup.eDifferenceGroup_Physical },
                    { TDifferenceKind.eDifference_ChangedPcbObject, TDifferenceGroup.eDifferenceGroup_Physical },
                    { TDifferenceKind.eDifference_ChangedPin, TDifferenceGroup.eDifferenceGroup_Component },
                    { TDifferenceKind.eDifference_ExtraDifferentialPair, TDifferenceGroup.eDifferenceGroup_Net },
                    { TDifferenceKind.eDifference_DifferentialPairPositiveNet, TDifferenceGroup.eDifferenceGroup_Net },
                    { TDifferenceKind.eDifference_DifferentialPairNegativeNet, TDifferenceGroup.eDifferenceGroup_Net },
                    { TDifferenceKind.eDifference_ComponentDescription, TDifferenceGroup.eDifferenceGroup_Component },
                    { TDifferenceKind.eDifference_ComponentLibrary, TDifferenceGroup.eDifferenceGroup_Component },
                    { TDifferenceKind.eDifference_ExtraClassCluster, TDifferenceGroup.eDifferenceGroup_ClassCluster },
                    { TDifferenceKind.eDifference_ExtraClassClusterMember, TDifferenceGroup.eDifferenceGroup_ClassCluster },
                    { TDifferenceKind.eDifference_ClassClusterClassName, TDifferenceGroup.eDifferenceGroup_ClassCluster },
                    { TDifferenceKind.eDifference_ConfigurableParameters, TDifferenceGroup.eDifferenceGroup_Component },
                    { TDifferenceKind.eDifference_ComponentVaultGUID, TDifferenceGroup.eDifferenceGroup_Component },
                    { TDifferenceKind.eDifference_ComponentItemGUID, TDifferenceGroup.eDifferenceGroup_Component },
                    { TDifferenceKind.eDifference_ComponentRevisionGUID, TDifferenceGroup.eDifferenceGroup_Component },
                    { TDifferenceKind.eDifference_NetColor, TDifferenceGroup.eDifferenceGroup_Net },
                    { TDifferenceKind.eDifference_ChangedPinPackageLength, TDifferenceGroup.eDifferenceGroup_Component },
                    { TDifferenceKind.eDifference_ExtraSystemDesignPin, TDifferenceGroup.eDifferenceGroup_SystemLevel },
                    { TDifferenceKind.eDifference_ComponentParameters, TDifferenceGroup.eDifferenceGroup_Component },
                    { TDifferenceKind.eDifference_ExtraSystemDesignModule, TDifferenceGroup.eDifferenceGroup_SystemLevel },
                    { TDifferenceKind.eDifference_ExtraSystemDesignFunctionalBlock, TDifferenceGroup.eDifferenceGroup_SystemLevel },
                    { TDifferenceKind.eDifference_ExtraSystemDesignModuleConnector, TDifferenceGroup.eDifferenceGroup_SystemLevel },
                    { TDifferenceKind.eDifference_ExtraSystemDesignConnection, TDifferenceGroup.eDifferenceGroup_SystemLevel },
                    { TDifferenceKind.eDifference_ChangedSystemDesignModuleProperties, TDifferenceGroup.eDifferenceGroup_SystemLevel },
                    { TDifferenceKind.eDifference_ChangedSystemDesignModuleFileName, TDifferenceGroup.eDifferenceGroup_SystemLevel },
                    { TDifferenceKind.eDifference_ChangedSystemDesignFunctionalBlock, TDifferenceGroup.eDifferenceGroup_SystemLevel },
                    { TDifferenceKind.eDifference_ChangedSystemDesignModuleConnector, TDifferenceGroup.eDifferenceGroup_SystemLevel },
                    { TDifferenceKind.eDifference_ChangedSystemDesignConnection, TDifferenceGroup.eDifferenceGroup_SystemLevel },
                    { TDifferenceKind.eDifference_ExtraSystemDesignPinInNet, TDifferenceGroup.eDifferenceGroup_SystemLevel },
                    { TDifferenceKind.eDifference_ChangedSystemDesignPinNetName, TDifferenceGroup.eDifferenceGroup_SystemLevel },
                    { TDifferenceKind.eDifference_SystemDesignPinSwap, TDifferenceGroup.eDifferenceGroup_SystemLevel },
                    { TDifferenceKind.eDifference_ChangedSystemDesignPhysicalConnection, TDifferenceGroup.eDifferenceGroup_SystemLevel },
                    { TDifferenceKind.eDifference_ExtraSystemDesignPhysicalConnection, TDifferenceGroup.eDifferenceGroup_SystemLevel },
                    { TDifferenceKind.eDifference_ChangedSystemDesignPin, TDifferenceGroup.eDifferenceGroup_SystemLevel },
                    { TDifferenceKind.eDifference_ExtraDifferentialPairClass, TDifferenceGroup.eDifferenceGroup_Net },
                    { TDifferenceKind.eDifference_DifferentialPairClassName, TDifferenceGroup.eDifferenceGroup_Net },
                    { TDifferenceKind.eDifference_ExtraDifferentialPairClassMember, TDifferenceGroup.eDifferenceGroup_Net },
                    { TDifferenceKind.eDifference_ComponentLocation, TDifferenceGroup.eDifferenceGroup_Component },
                    { TDifferenceKind.eDifference_ManagedComponentLibraryLink, TDifferenceGroup.eDifferenceGroup_Component },
                    { TDifferenceKind.eDifference_ChangedPinPropagationDelay, TDifferenceGroup.eDifferenceGroup_Component }
                }
            );

        // Difference->Modification Map
        public static readonly IReadOnlyDictionary<TDifferenceKind, TModificationKind> DifferenceToModificationMap = new ReadOnlyDictionary<TDifferenceKind, TModificationKind>
            (
                new Dictionary<TDifferenceKind, TModificationKind>
                {
                    { TDifferenceKind.eDifference_Undefined, TModificationKind.eModification_Unknown },
                    { TDifferenceKind.eDifference_ExtraComponent, TModificationKind.eModification_Unknown },
                    { TDifferenceKind.eDifference_ExtraNet, TModificationKind.eModification_Unknown },
                    { TDifferenceKind.eDifference_ExtraNode, TModificationKind.eModification_Unknown },
                    { TDifferenceKind.eDifference_ExtraComponentClass, TModificationKind.eModification_Unknown },
                    { TDifferenceKind.eDifference_ExtraNetClass, TModificationKind.eModification_Unknown },
                    { TDifferenceKind.eDifference_ExtraChannelClass, TModificationKind.eModification_Unknown },
                    { TDifferenceKind.eDifference_ExtraComponentClassMember, TModificationKind.eModification_Unknown },
                    { TDifferenceKind.eDifference_ExtraNetClassMember, TModificationKind.eModification_Unknown },
                    { TDifferenceKind.eDifference_ExtraChannelClassMember, TModificationKind.eModification_Unknown },
                    { TDifferenceKind.eDifference_ExtraRule, TModificationKind.eModification_Unknown },
                    { TDifferenceKind.eDifference_ExtraRoomDefinition, TModificationKind.eModification_Unknown },
                    { TDifferenceKind.eDifference_ExtraParameter, TModificationKind.eModification_Unknown },
                    { TDifferenceKind.eDifference_ComponentDesignator, TModificationKind.eModification_ChangeComponentDesignator },
                    { TDifferenceKind.eDifference_ComponentFootprint, TModificationKind.eModification_ChangeComponentFootPrint },
                    { TDifferenceKind.eDifference_ComponentComment, TModificationKind.eModification_ChangeComponentComment },
                    { TDifferenceKind.eDifference_ComponentKind, TModificationKind.eModification_ChangeComponentKind },
                    { TDifferenceKind.eDifference_NetName, TModificationKind.eModification_ChangeNetName },
                    { TDifferenceKind.eDifference_ComponentClassName, TModificationKind.eModification_ChangeComponentClassName },
                    { TDifferenceKind.eDifference_NetClassName, TModificationKind.eModification_ChangeNetClassName },
                    { TDifferenceKind.eDifference_ChannelClassName, TModificationKind.eModification_ChangeChannelClassName },
                    { TDifferenceKind.eDifference_RoomDefinition, TModificationKind.eModification_ChangeRoom },
                    { TDifferenceKind.eDifference_ParameterValue, TModificationKind.eModification_ChangeParameterValue },
                    { TDifferenceKind.eDifference_ParameterType, TModificationKind.eModification_ChangeParameterType },
                    { TDifferenceKind.eDifference_Rule, TModificationKind.eModification_ChangeRule },
                    { TDifferenceKind.eDifference_ComponentDesignItemID, TModificationKind.eModification_ChangeComponentLibRef },
                    { TDifferenceKind.eDifference_ExtraSchematicObject, TModificationKind.eModification_Unknown },
                    { TDifferenceKind.eDifference_ExtraPcbObject, TModificationKind.eModification_Unknown },
                    { TDifferenceKind.eDifference_ChangedSchematicObject, TModificationKind.eModification_Unknown },
                    { TDifferenceKind.eDifference_ChangedPcbObject, TModificationKind.eModification_Unknown },
                    { TDifferenceKind.eDifference_ChangedPin, TModificationKind.eModification_ChangePin },
                    { TDifferenceKind.eDifference_ExtraDifferentialPair, TModificationKind.eModification_Unknown },
                    { TDifferenceKind.eDifference_DifferentialPairPositiveNet, TModificationKind.eModification_ChangeDifferentialPairPositiveNetName },
                    { TDifferenceKind.eDifference_DifferentialPairNegativeNet, TModificationKind.eModification_ChangeDifferentialPairNegativeNetName },
                    { TDifferenceKind.eDifference_ComponentDescription, TModificationKind.eModification_ChangeComponentDescription },
                    { TDifferenceKind.eDifference_ComponentLibrary, TModificationKind.eModification_ChangeComponentLibrary },
                    { TDifferenceKind.eDifference_ExtraClassCluster, TModificationKind.eModification_Unknown },
                    { TDifferenceKind.eDifference_ExtraClassClusterMember, TModificationKind.eModification_Unknown },
                    { TDifferenceKind.eDifference_ClassClusterClassName, TModificationKind.eModification_ChangeClassClusterClassName },
                    { TDifferenceKind.eDifference_ConfigurableParameters, TModificationKind.eModification_ChangeComponentConfigurableParameters },
                    { TDifferenceKind.eDifference_ComponentVaultGUID, TModificationKind.eModification_ChangeComponentVaultGUID },
                    { TDifferenceKind.eDifference_ComponentItemGUID, TModificationKind.eModification_ChangeComponentItemGUID },
                    { TDifferenceKind.eDifference_ComponentRevisionGUID, TModificationKind.eModification_ChangeComponentRevisionGUID },
                    { TDifferenceKind.eDifference_NetColor, TModificationKind.eModification_ChangeNetColor },
                    { TDifferenceKind.eDifference_ChangedPinPackageLength, TModificationKind.eModification_ChangePinPackageLength },
                    { TDifferenceKind.eDifference_ExtraSystemDesignPin, TModificationKind.eModification_Unknown },
                    { TDifferenceKind.eDifference_ComponentParameters, TModificationKind.eModification_ChangeComponentParameters },
                    { TDifferenceKind.eDifference_ExtraSystemDesignModule, TModificationKind.eModification_Unknown },
                    { TDifferenceKind.eDifference_ExtraSystemDesignFunctionalBlock, TModificationKind.eModification_Unknown },
                    { TDifferenceKind.eDifference_ExtraSystemDesignModuleConnector, TModificationKind.eModification_Unknown },
                    { TDifferenceKind.eDifference_ExtraSystemDesignConnection, TModificationKind.eModification_Unknown },
                    { TDifferenceKind.eDifference_ChangedSystemDesignModuleProperties, TModificationKind.eModification_ChangeSystemDesignModuleProperties },
                    { TDifferenceKind.eDifference_ChangedSystemDesignModuleFileName, TModificationKind.eModification_ChangeSystemDesignModuleFileName },
                    { TDifferenceKind.eDifference_ChangedSystemDesignFunctionalBlock, TModificationKind.eModification_ChangeSystemDesignFunctionalBlock },
                    { TDifferenceKind.eDifference_ChangedSystemDesignModuleConnector, TModificationKind.eModification_ChangeSystemDesignModuleConnector },
                    { TDifferenceKind.eDifference_ChangedSystemDesignConnection, TModificationKind.eModification_ChangeSystemDesignConnection },
                    { TDifferenceKind.eDifference_ExtraSystemDesignPinInNet, TModificationKind.eModification_Unknown },
                    { TDifferenceKind.eDifference_ChangedSystemDesignPinNetName, TModificationKind.eModification_ChangeSystemDesignPinNetName },
                    { TDifferenceKind.eDifference_SystemDesignPinSwap, TModificationKind.eModification_SystemDesignPinSwap },
                    { TDifferenceKind.eDifference_ChangedSystemDesignPhysicalConnection, TModificationKind.eModification_ChangeSystemDesignPhysicalConnection },
                    { TDifferenceKind.eDifference_ExtraSystemDesignPhysicalConnection, TModificationKind.eModification_Unknown },
                    { TDifferenceKind.eDifference_ChangedSystemDesignPin, TModificationKind.eModification_ChangeSystemDesignPin },
                    { TDifferenceKind.eDifference_ExtraDifferentialPairClass, TModificationKind.eModification_Unknown },
                    { TDifferenceKind.eDifference_DifferentialPairClassName, TModificationKind.eModification_DifferentialPairClassChangeName },
                    { TDifferenceKind.eDifference_ExtraDifferentialPairClassMember, TModificationKind.eModification_Unknown },
                    { TDifferenceKind.eDifference_ComponentLocation, TModificationKind.eModification_ChangeComponentLocation },
                    { TDifferenceKind.eDifference_ManagedComponentLibraryLink, TModificationKind.eModification_ChangeManagedComponentLibraryLink },
                    { TDifferenceKind.eDifference_ChangedPinPropagationDelay, TModificationKind.eModification_ChangePinPropagationDelay }
                }
            );

        // Difference Group strings
        public static readonly IReadOnlyDictionary<TDifferenceGroup, String> cDifferenceGroupStrings = new ReadOnlyDictionary<TDifferenceGroup, String>
           (
               new Dictionary<TDifferenceGroup, String>
               {
                   { TDifferenceGroup.eDifferenceGroup_Component, "Components" },
                   { TDifferenceGroup.eDifferenceGroup_Net, "Nets"},
                   { TDifferenceGroup.eDifferenceGroup_Parameter, "Parameters"},
                   { TDifferenceGroup.eDifferenceGroup_Physical, "Physical"},
                   { TDifferenceGroup.eDifferenceGroup_ClassCluster, "Structure Classes"},
                   { TDifferenceGroup.eDifferenceGroup_SystemLevel, "System Level"}
               }
           );

        /// <summary>
        /// Maps each schematic netlister to its display name. Only VHDL and Verilog are listed, so
        /// looking up any other member throws KeyNotFoundException; use TryGetValue when the key
        /// may be missing.
        /// </summary>
        public static readonly IReadOnlyDictionary<TSchematicNetlister, String> cSchematicNetlister 
            = new ReadOnlyDictionary<TSchematicNetlister, String>
                (
                    new Dictionary<TSchematicNetlister, String>
                    {
                            {TSchematicNetlister.eSchematicNetlister_VHDL,"VHDL"},
                            {TSchematicNetlister.eSchematicNetlister_Verilog,"Verilog"}
                    }
                );

        // Array with all the IDs of the documents that are considered classic schematics.
        public static readonly TWorkspaceObjectId[] cClassicSchDocumentIds = new TWorkspaceObjectId[]
        {
            TWorkspaceObjectId.eIdDocumentSCH,
            TWorkspaceObjectId.eIdDocumentOpenBus,
            TWorkspaceObjectId.eIdDocumentFSM
        };

        // Stages at which validation can occur
        public static readonly IReadOnlyDictionary<TCompilationStage, String> cCompilationStageStrings = new ReadOnlyDictionary<TCompilationStage, String>
        (
            new Dictionary<TCompilationStage, String>
            {
                { TCompilationStage.eCompilationStage_Compiling, "Compilation" },
                { TCompilationStage.eCompilationStage_Flattening, "Flattening" }
            }
        );

        // Logging Error Levels
        public static readonly IReadOnlyDictionary<TErrorLevel, String> cErrorLevelStrings = new ReadOnlyDictionary<TErrorLevel, String>
            (
                new Dictionary<TErrorLevel, String>
                {
                    { RT_ClientServerInterface.TErrorLevel.eLevelNoReport, "No Report" },
                    { TErrorLevel.eLevelWarning, "Warning" },
                    { TErrorLevel.eLevelError, "Error" },
                    { TErrorLevel.eLevelFatalError, "Fatal Error" }
                }
            );

        // Logging Error Level Images
        public static readonly IReadOnlyDictionary<TErrorLevel, Int32> cImageIndex_ErrorLevels = new ReadOnlyDictionary<TErrorLevel, Int32>
        (
            new Dictionary<TErrorLevel, Int32>
            {
                { TErrorLevel.eLevelNoReport, 71 },
                { TErrorLevel.eLevelWarning, 72 },
                { TErrorLevel.eLevelError, 73 },
                { TErrorLevel.eLevelFatalError, 74 }
            }
        );

        // Net scope strings used for display purposes
        public static readonly IReadOnlyDictionary<TNetScope, String> cNetScopeString = new ReadOnlyDictionary<TNetScope, String>
            (
                new Dictionary<TNetScope, String>
                {
                    { TNetScope.eScopeLocal, "Local To Document" },
                    { TNetScope.eScopeInterface, "Sheet Interface" },
                    { TNetScope.eScopeGlobal, "Global" }
                }
            );

        // Used to specify graphics art variation options.
        public static readonly IReadOnlyDictionary<TVariantGraphics, String> cVariantGraphicsStrings = new ReadOnlyDictionary<TVariantGraphics, String>
            (
                new Dictionary<TVariantGraphics, String>
                {
                    { TVariantGraphics.eVariantGraphics_Cross, "Red Cross" },
                    { TVariantGraphics.eVariantGraphics_MeshBox, "Gray Box" }
                }
            );
    }
}
