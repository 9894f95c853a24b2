using System;
using System.Collections.Generic;

namespace EDP_Constants
{
    /// <summary>
    /// Document kind strings used as identifiers for each kind of document. Code that stores or
    /// compares these values depends on the exact text, including its case, so changing a value
    /// breaks matching with existing uses.
    /// </summary>
    public class Consts
    {
        /// <summary>
        /// Kind of the Morfik Project.
        /// </summary>
        public const string cDocKind_MorfikProject = "MorfikProject";

        /// <summary>
        /// Kind of the Morfik Project Source File.
        /// </summary>
        public const string cDocKind_MorfikProjectSource = "MorfikProjectSource";

        /// <summary>
        /// Kind of the Morfik Specific Page File (*.pas).
        /// </summary>
        public const string cDocKind_MorfikPage = "MorfikPage";

        /// <summary>
        /// Kind of the Morfik Specific Form File (*.pas).
        /// </summary>
        public const string cDocKind_MorfikForm = "MorfikForm";

        /// <summary>
        /// Kind of the Morfik Specific Report File (*.pas).
        /// </summary>
        public const string cDocKind_MorfikReport = "MorfikReport";

        /// <summary>
        /// Kind of the Morfik Specific Query File (*.pas).
        /// </summary>
        public const string cDocKind_MorfikQuery = "MorfikQuery";

        /// <summary>
        /// Kind of the Morfik Specific Table File (*.pas).
        /// </summary>
        public const string cDocKind_MorfikTable = "MorfikTable";

        /// <summary>
        /// Kind of the Morfik Specific Module File (*.pas).
        /// </summary>
        public const string cDocKind_MorfikModule = "MorfikModule";

        /// <summary>
        /// Kind of the Morfik Specific Web Method File (*.pas).
        /// </summary>
        public const string cDocKind_MorfikWebMethod = "MorfikWebMethod";

        /// <summary>
        /// Kind of the Morfik Specific Widget File (*.pas).
        /// </summary>
        public const string cDocKind_MorfikWidget = "MorfikWidget";

        /// <summary>
        /// Kind of the Morfik debug source file.
        /// </summary>
        public const string cDocKind_MorfikDebugSource = "MorfikDebugSource";

        /// <summary>
        /// Kind of the Morfik debug scripts file.
        /// </summary>
        public const string cDocKind_MorfikDebugScripts = "MorfikDebugScripts";

        /// <summary>
        /// Kind of the Morfik main application file (*.app).
        /// </summary>
        public const string cDocKind_MorfikApplication = "MorfikApplication";

        /// <summary>
        /// Kind of the Morfik package file (*.mpkg).
        /// </summary>
        public const string cDocKind_MorfikPackage = "MorfikPackage";

        /// <summary>
        /// Kind of the Morfik application set file (*.appset).
        /// </summary>
        public const string cDocKind_MorfikAppSet = "MorfikAppSet";

        /// <summary>
        /// Kind of the Morfik releationships file (*.reltn).
        /// </summary>
        public const string cDocKind_MorfikRelationships = "MorfikRelationships";

        /// <summary>
        /// Libraries of Components.
        /// </summary>
        public const string cDocKind_MelnotroLib = "MelnotroLib";

        /// <summary>
        /// Assembler File.
        /// </summary>
        public const string cDocKind_Asm = "ASM";

        /// <summary>
        /// ANSI C File.
        /// </summary>
        public const string cDocKind_C = "C";

        /// <summary>
        /// C++ File.
        /// </summary>
        public const string cDocKind_Cpp = "CPP";

        /// <summary>
        /// ANSI C++ Header File.
        /// </summary>
        public const string cDocKind_H = "H";

        /// <summary>
        /// Camtastic Package.
        /// </summary>
        public const string cDocKind_Camtastic = "CAMTASTIC";

        /// <summary>
        /// This is a document kind identifier. Its value must stay exactly as written for it to
        /// match existing uses.
        /// </summary>
        public const string cDocKind_Ckt = "CKT";

        /// <summary>
        /// PDS Database Component Library.
        /// </summary>
        public const string cDocKind_CmpLib = "CmpLib";

        /// <summary>
        /// Constraints File.
        /// </summary>
        public const string cDocKind_Constraint = "CONSTRAINT";

        /// <summary>
        /// Core Board Project.
        /// </summary>
        public const string cDocKind_CoreProject = "COREPROJECT";

        /// <summary>
        /// Comma Separated File.
        /// </summary>
        public const string cDocKind_CSV = "CSV";

        /// <summary>
        /// CUPL Source File.
        /// </summary>
        public const string cDocKind_Cupl = "CUPL";

        /// <summary>
        /// External Database Link File.
        /// </summary>
        public const string cDocKind_DatabaseLink = "DATABASELINK";

        /// <summary>
        /// Database Component Library.
        /// </summary>
        public const string cDocKind_DatabaseLib = "DATABASELIB";

        /// <summary>
        /// SVN Database Component Library.
        /// </summary>
        public const string cDocKind_SVNDatabaseLib = "SVNDATABASELIB";

        /// <summary>
        /// NSX Disassembled Object File.
        /// </summary>
        public const string cDocKind_Disassembly = "DISASSEMBLY";

        /// <summary>
        /// Standard EIA Interchange File.
        /// </summary>
        public const string cDocKind_Edif = "EDIF";

        /// <summary>
        /// Edit Script Code File (basic file).
        /// </summary>
        public const string cDocKind_EditScript = "EDITSCRIPT";

        /// <summary>
        /// DelphiScript Code File.
        /// </summary>
        public const string cDocKind_EditScriptDS = "EDITSCRIPTDS";

        /// <summary>
        /// Visual Basic Script Code File.
        /// </summary>
        public const string cDocKind_EditScriptVBS = "EDITSCRIPTVBS";

        /// <summary>
        /// Jscript Code File.
        /// </summary>
        public const string cDocKind_EditScriptJS = "EDITSCRIPTJS";

        /// <summary>
        /// DelphiScript Code File (generic unit).
        /// </summary>
        public const string cDocKind_EditScriptDSUnit = "EDITSCRIPTDSUNIT";

        /// <summary>
        /// DelphiScript Code File (generic unit that has form).
        /// </summary>
        public const string cDocKind_EditScriptDSForm = "EDITSCRIPTDSFORM";

        /// <summary>
        /// DelphiScript Code File (generic unit that has data module).
        /// </summary>
        public const string cDocKind_EditScriptDSDataModule = "EDITSCRIPTDSDATAMODULE";

        /// <summary>
        /// Basic Script Code File (generic unit).
        /// </summary>
        public const string cDocKind_EditScriptBasUnit = "EDITSCRIPTBAS";

        /// <summary>
        /// Tcl Code File (generic unit).
        /// </summary>
        public const string cDocKind_EditScriptTclUnit = "EDITSCRIPTTCL";

        /// <summary>
        /// Visual Basic Script Code File (generic unit).
        /// </summary>
        public const string cDocKind_EditScriptVBSUnit = "EDITSCRIPTVBSUNIT";

        /// <summary>
        /// Visual Basic Script Code File (generic unit that has form).
        /// </summary>
        public const string cDocKind_EditScriptVBSForm = "EDITSCRIPTVBSFORM";

        /// <summary>
        /// Visual Basic Script Code File (generic unit that has data module).
        /// </summary>
        public const string cDocKind_EditScriptVBSDataModule = "EDITSCRIPTVBSDATAMODULE";

        /// <summary>
        /// Jscript Code File (generic unit).
        /// </summary>
        public const string cDocKind_EditScriptJSUnit = "EDITSCRIPTJSUNIT";

        /// <summary>
        /// Jscript Code File (generic unit that has form).
        /// </summary>
        public const string cDocKind_EditScriptJSForm = "EDITSCRIPTJSFORM";

        /// <summary>
        /// Jscript Code File (generic unit that has data module).
        /// </summary>
        public const string cDocKind_EditScriptJSDataModule = "EDITSCRIPTJSDATAMODULE";

        /// <summary>
        /// Edit Script Code File (instrument).
        /// </summary>
        public const string cDocKind_EditScriptInstrument = "EDITSCRIPTINSTRUMENT";

        /// <summary>
        /// Edit Script Code File (inlcude).
        /// </summary>
        public const string cDocKind_EditScriptInclude = "EDITSCRIPTINCLUDE";

        /// <summary>
        /// Embedded System's Project.
        /// </summary>
        public const string cDocKind_EmbeddedProject = "EMBEDDEDPROJECT";

        /// <summary>
        /// Favorite Place Shortcut.
        /// </summary>
        public const string cDocKind_FavLink = "FAVLINK";

        /// <summary>
        /// Fpga Flow Tool Settings and Preferences.
        /// </summary>
        public const string cDocKind_Fpgaflow = "FPGAFLOW";

        /// <summary>
        /// FPGA Design Project.
        /// </summary>
        public const string cDocKind_FpgaProject = "FPGAPROJECT";

        /// <summary>
        /// Fpga Flow Tool Workspace.
        /// </summary>
        public const string cDocKind_FpgaWorkspace = "FPGAWORKSPACE";

        /// <summary>
        /// Free Documents Project.
        /// </summary>
        public const string cDocKind_FreeDocsProject = "FREEDOCSPROJECT";

        /// <summary>
        /// HTML File.
        /// </summary>
        public const string cDocKind_Html = "HTML";

        /// <summary>
        /// XML File.
        /// </summary>
        public const string cDocKind_Xml = "XML";

        /// <summary>
        /// HTML Help File.
        /// </summary>
        public const string cDocKind_HtmlHelp = "HTMLHELP";

        /// <summary>
        /// Integrated Library File.
        /// </summary>
        public const string cDocKind_IntegratedLibrary = "INTEGRATEDLIBRARY";

        /// <summary>
        /// Integrated Library File.
        /// </summary>
        public const string cDocKind_IntLibrary = "INTLIBRARY";

        /// <summary>
        /// Logic Analyzer File.
        /// </summary>
        public const string cDocKind_LogicAnalyser = "LogicAnalyser";

        /// <summary>
        /// Analog Logic Analyzer File.
        /// </summary>
        public const string cDocKind_LogicAnalyserAnalog = "LogicAnalyserAnalog";

        /// <summary>
        /// Access Data Base Data File.
        /// </summary>
        public const string cDocKind_MDB = "MDB";

        /// <summary>
        /// Compiled Module Source File.
        /// </summary>
        public const string cDocKind_Mdl = "MDL";

        /// <summary>
        /// This is a document kind identifier. Its value must stay exactly as written for it to
        /// match existing uses.
        /// </summary>
        public const string cDocKind_Nsx = "NSX";

        /// <summary>
        /// Output Job File.
        /// </summary>
        public const string cDocKind_OutputJob = "OUTPUTJOB";

        /// <summary>
        /// PcAd PCB File.
        /// </summary>
        public const string cDocKind_PCADPCB = "PCADPCB";

        /// <summary>
        /// PCB File.
        /// </summary>
        public const string cDocKind_Pcb = "PCB";

        /// <summary>
        /// CoDesign Studio's PCB File.
        /// </summary>
        public const string cDocKind_CSPCB = "CSPCB";

        /// <summary>
        /// Situs file.
        /// </summary>
        public const string cDocKind_Situs = "SITUS";

        /// <summary>
        /// Specctra DSN File.
        /// </summary>
        public const string cDocKind_SpecctraDSN = "Specctra_DSN";

        /// <summary>
        /// PCB 3D Model's Library File.
        /// </summary>
        public const string cDocKind_Pcb3DLib = "PCB3DLIB";

        /// <summary>
        /// Library of PCB Components.
        /// </summary>
        public const string cDocKind_PcbLib = "PCBLIB";

        /// <summary>
        /// This is a document kind identifier. Its value must stay exactly as written for it to
        /// match existing uses.
        /// </summary>
        public const string cDocKind_PvLib = "PVLIB";

        /// <summary>
        /// PcAd Library of PCB Components.
        /// </summary>
        public const string cDocKind_PCADLIB = "PCADLIB";

        /// <summary>
        /// Board's Design Project File.
        /// </summary>
        public const string cDocKind_PcbProject = "PCBPROJECT";

        
        /// <summary>
        /// CoDesign Studio's PCB Project file.
        /// </summary>
        public const string cDocKind_CSPcbProject = "CSPCBPROJECT";
        /// <summary>
        /// This is a document kind identifier. Its casing differs from cDocKind_Sch ("SCH"), so a
        /// case-sensitive comparison treats the two as different kinds.
        /// </summary>
        public const string cDocKind_CSSch = "CSSch";

        /// <summary>
        /// PDF File.
        /// </summary>
        public const string cDocKind_PDF = "PDF";

        /// <summary>
        /// Pick-A-Task Session File.
        /// </summary>
        public const string cDocKind_PickATask = "PICKATASK";

        /// <summary>
        /// CPU Time Profiler File.
        /// </summary>
        public const string cDocKind_Profiler = "PROFILER";

        /// <summary>
        /// Workspace File.
        /// </summary>
        public const string cDocKind_ProjectGroup = "PROJECTGROUP";

        /// <summary>
        /// Cylelor Netlist File.
        /// </summary>
        public const string cDocKind_CylelorNetlist = "PROTELNETLIST";

        /// <summary>
        /// Schematic File.
        /// </summary>
        public const string cDocKind_Sch = "SCH";

        /// <summary>
        /// Library of Symbols.
        /// </summary>
        public const string cDocKind_Schlib = "SCHLIB";

        /// <summary>
        /// OpenBus File.
        /// </summary>
        public const string cDocKind_OpenBus = "OPENBUS";

        /// <summary>
        /// OpenBus Component File.
        /// </summary>
        public const string cDocKind_OpenBusComp = "OPENBUSCOMP";

        /// <summary>
        /// Script Project File.
        /// </summary>
        public const string cDocKind_ScriptProject = "SCRIPTPROJECT";

        /// <summary>
        /// Simulator Data File.
        /// </summary>
        public const string cDocKind_Simdata = "SIMDATA";

        /// <summary>
        /// IBIS Library File.
        /// </summary>
        public const string cDocKind_SIPinModelLibrary = "SIPINMODELLIBRARY";

        /// <summary>
        /// This is a document kind identifier. Its value must stay exactly as written for it to
        /// match existing uses.
        /// </summary>
        public const string cDocKind_Targets = "TARGETS";

        /// <summary>
        /// Text File.
        /// </summary>
        public const string cDocKind_Text = "TEXT";

        /// <summary>
        /// VHDL File.
        /// </summary>
        public const string cDocKind_Vhdl = "VHDL";

        /// <summary>
        /// Verilog File.
        /// </summary>
        public const string cDocKind_Verilog = "VERILOG";

        /// <summary>
        /// VHDL Library File.
        /// </summary>
        public const string cDocKind_VhdLib = "VHDLIB";

        /// <summary>
        /// Precompiled VHDL Simulation Model File.
        /// </summary>
        public const string cDocKind_VhdlSim = "VHDLSIM";

        /// <summary>
        /// VHDL Testbench File.
        /// </summary>
        public const string cDocKind_VhdTst = "VHDTST";

        /// <summary>
        /// Vendor Constraint File.
        /// </summary>
        public const string cDocKind_VendorConstraint = "VENDORCONSTRAINT";

        /// <summary>
        /// Verilog Testbench File.
        /// </summary>
        public const string cDocKind_VerTst = "VERTST";

        /// <summary>
        /// VQM File.
        /// </summary>
        public const string cDocKind_VQM = "VQM";

        /// <summary>
        /// Waveform File.
        /// </summary>
        public const string cDocKind_Wave = "WAVE";

        /// <summary>
        /// Waveform Simulation File.
        /// </summary>
        public const string cDocKind_WaveSim = "WAVESIM";

        /// <summary>
        /// Default Board File.
        /// </summary>
        public const string cDocKind_DefaultPcb = "DefaultPcb";

        /// <summary>
        /// Default Library of PCB Components.
        /// </summary>
        public const string cDocKind_DefaultPcbLib = "DefaultPcbLib";

        /// <summary>
        /// Template File.
        /// </summary>
        public const string cDocKind_SchTemplate = "SCHDOT";

        /// <summary>
        /// Annotation Document.
        /// </summary>
        public const string cDocKind_Annotation = "Annotation";

        /// <summary>
        /// Harness Definition (previously Signal Map).
        /// </summary>
        public const string cDocKind_HarnessDefinition = "HARNESS";

        /// <summary>
        /// This is a document kind identifier. Its value must stay exactly as written for it to
        /// match existing uses.
        /// </summary>
        public const string cDocKind_EPM_Test = "EPM_Test";

        /// <summary>
        /// Embedded Software Stack File.
        /// </summary>
        public const string cDocKind_EmbeddedStack = "EmbeddedStack";

        /// <summary>
        /// This is a document kind identifier. Its value must stay exactly as written for it to
        /// match existing uses.
        /// </summary>
        public const string cDocKind_AGUIDesign = "AGUIDesign";

        /// <summary>
        /// Releases Document.
        /// </summary>
        public const string cDocKind_Releases = "Releases";

        /// <summary>
        /// PCB Release View Document.
        /// </summary>
        public const string cDocKind_PCBReleaseView = "PCBReleaseView";

        /// <summary>
        /// Project Release View Document.
        /// </summary>
        public const string cDocKind_ProjectReleaseView = "ProjectReleaseView";

        /// <summary>
        /// Revision Scheme Document.
        /// </summary>
        public const string cDocKind_RevisionScheme = "RevisionScheme";

        /// <summary>
        /// Released Item Document.
        /// </summary>
        public const string cDocKind_ReleasedItem = "RELEASEDITEM";

        /// <summary>
        /// This is a document kind identifier. Its value must stay exactly as written for it to
        /// match existing uses.
        /// </summary>
        public const string cDocKind_VerLib = "VERLIB";

        /// <summary>
        /// Document representing a single HWPart
        /// </summary>
        public const string cDocKind_HWPart = "HWPart";

        /// <summary>
        /// Document representing a HWPart Sim Model
        /// </summary>
        public const string cDocKind_SimModel = "SimModel";

        /// <summary>
        /// Document representing a HWPart Si Model
        /// </summary>
        public const string cDocKind_SiModel = "SiModel";

        /// <summary>
        /// Document representing a HWPartChoiceList
        /// </summary>
        public const string cDocKind_PartChoiceList = "PartChoiceList";

        /// <summary>
        /// Document representing a BOM
        /// </summary>
        public const string cDocKind_BOM = "BOM";

        /// <summary>
        /// Document representing a HWPart Device Class
        /// </summary>
        public const string cDocKind_DeviceClass = "DeviceClass";

        /// <summary>
        /// Document representing a HWPart Data Class
        /// </summary>
        public const string cDocKind_DataClass = "DataClass";

        /// <summary>
        /// Document representing the Sea of Documents
        /// </summary>
        public const string cDocKind_SeaOfDocuments = "SeaOfDocuments";

        /// <summary>
        /// Document representing a 3D Model
        /// </summary>
        public const string cDocKind_3DModelDoc = "Melnotro3DModelDocument";

        /// <summary>
        /// This is a document kind identifier that shares the "Melnotro...Document" naming pattern
        /// with the 3D model and PCB block kinds.
        /// </summary>
        public const string cDocKind_FreeBinaryDoc = "MelnotroBinaryFileDocument";

        /// <summary>
        /// Document representing a PCB Block
        /// </summary>
        public const string cDocKind_PCBBlockDoc = "MelnotroPCBBlockDocument";

        /// <summary>
        /// Document representing a Layer Stackup
        /// </summary>
        public const string cDocKind_LayerStackup = "LsmDoc";

        /// <summary>
        /// Document representing a Mechanical PCB Drawings
        /// </summary>
        public const string cDocKind_PcbDrawing = "PcbDrawing";

        /// <summary>
        /// Document representing a Mechanical PCB Drawings Template
        /// </summary>
        public const string cDocKind_DraftsmanDocumentTemplate = "DraftsmanDocumentTemplate";

        /// <summary>
        /// Document representing a Mechanical Sheet Template
        /// </summary>
        public const string cDocKind_DraftsmanSheetTemplate = "DraftsmanSheetTemplate";

        /// <summary>
        /// Document representing a Library Migrator
        /// </summary>
        public const string cDocKind_LibraryMigrator = "LibraryMigrator";

        /// <summary>
        /// Document representing a Project form template
        /// </summary>
        public const string cDocKind_Project = "Project";

        /// <summary>
        /// Document representing a Component's template
        /// </summary>
        public const string cDocKind_CmpTemplate = "CMPT";

        /// <summary>
        /// Document representing a Preferences Exchange document.
        /// </summary>
        public const string cDocKind_Preferences = "Preferences";

        /// <summary>
        /// Document representing a Design Engagement document.
        /// </summary>
        public const string cDocKind_Engagement = "Engagement";

        /// <summary>
        /// This is a document kind identifier. Its value must stay exactly as written for it to
        /// match existing uses.
        /// </summary>
        public const string cDocKind_DDB = "DDB";

        /// <summary>
        /// OrCAD file (*.cis).
        /// </summary>
        public const string cDocKind_ORCAD7_CIS = "ORCAD7_CIS";

        /// <summary>
        /// OrCAD file (*.dsn).
        /// </summary>
        public const string cDocKind_ORCAD7_DSN = "ORCAD7_DSN";

        /// <summary>
        /// OrCAD file (*.max).
        /// </summary>
        public const string cDocKind_ORCAD7_MAX = "ORCAD7_MAX";

        /// <summary>
        /// OrCAD file (*.olb).
        /// </summary>
        public const string cDocKind_ORCAD7_OLB = "ORCAD7_OLB";

        /// <summary>
        /// P-CAD file (*.sch).
        /// </summary>
        public const string cDocKind_PCAD16_SCH = "PCAD16_SCH";

        /// <summary>
        /// P-CAD binary schematic file.
        /// </summary>
        public const string cDocKind_PCAD16_BIN_SCH = "PCAD16_BIN_SCH";

        /// <summary>
        /// P-CAD file (*.pcb).
        /// </summary>
        public const string cDocKind_PCAD16_PCB = "PCAD16_PCB";

        /// <summary>
        /// P-CAD file (*.net).
        /// </summary>
        public const string cDocKind_PCAD16_NETLIST = "PCAD16_NETLIST";

        /// <summary>
        /// P-CAD binary PCB file.
        /// </summary>
        public const string cDocKind_PCAD16_BIN_PCB = "PCAD16_BIN_PCB";
        /// <summary>
        /// These are document kind identifiers for further import formats, in the same family as
        /// the P-CAD and OrCAD kinds above.
        /// </summary>
        public const string cDocKind_PCAD16_LIA = "PCAD16_LIA";
        public const string cDocKind_OLD_PCAD_LIB = "OLD_PCAD_LIB";
        public const string cDocKind_ORCAD7_LLB = "ORCAD7_LLB";

        /// <summary>
        /// CircuitMaker 2000 file (*.ckt).
        /// </summary>
        public const string cDocKind_CIRCUITMAKER2000_CKT = "CM2000_CKT";

        /// <summary>
        /// CircuitMaker 2000 file (*.lib).
        /// </summary>
        public const string cDocKind_CIRCUITMAKER2000_LIB = "CM2000_LIB";

        /// <summary>
        /// CircuitMaker 2000 file (*.dev).
        /// </summary>
        public const string cDocKind_CIRCUITMAKER2000_DEVLIB = "CM2000_DEVLIB";

        /// <summary>
        /// PADS file (*.pcb).
        /// </summary>
        public const string cDocKind_PADS_PCB = "PADS_PCB";

        /// <summary>
        /// PADS file (*.lib).
        /// </summary>
        public const string cDocKind_PADS_PCBLib = "PADS_PCBLib";

        /// <summary>
        /// PADS file (*.sdd).
        /// </summary>
        public const string cDocKind_PADS_Logic = "PADS_Logic";

        /// <summary>
        /// PADS file (*.txt).
        /// </summary>
        public const string cDocKind_PADS_PartLib = "PADS_PartLib";

        /// <summary>
        /// PADS file (*.lmc).
        /// </summary>
        public const string cDocKind_PADS_CAELib = "PADS_CAELib";

        /// <summary>
        /// DxDesigner file (*.sch).
        /// </summary>
        public const string cDocKind_DxDesigner_SCH = "DxDesigner_SCH";

        /// <summary>
        /// DxDesigner file (*.sym).
        /// </summary>
        public const string cDocKind_DxDesigner_SCHLib = "DxDesigner_SCHLIB";

        /// <summary>
        /// Cadence Allegro or PCB Editors file (*.brd|*.pkg).
        /// </summary>
        public const string cDocKind_Allegro_PCB = "Allegro_PCB";

        /// <summary>
        /// CADSTAR file (*.csa,*.csw,*.csl).
        /// </summary>
        public const string cDocKind_CADSTAR_File = "CADSTAR_File";

        /// <summary>
        /// Mentor Graphics file (*.pcb,*sch).
        /// </summary>
        public const string cDocKind_Expedition_File = "Expedition_File";

        /// <summary>
        /// EAGLE file (*.brd|*.sch|*.lbr).
        /// </summary>
        public const string cDocKind_EAGLE_File = "EAGLE_File";

        /// <summary>
        /// Mentor Graphics file (*.dx|.blk|*.lib).
        /// </summary>
        public const string cDocKind_Mentor_DX_File = "Mentor_DX_File";

        /// <summary>
        /// These are build configuration names. They are plain text compared by value, so their
        /// spelling and case matter.
        /// </summary>
        public const string cConfigurationName_Debug = "Debug";
        public const string cConfigurationName_Release = "Release";
        /// <summary>
        /// This holds the same text as cDocKind_ProjectGroup ("PROJECTGROUP"), so a workspace and a
        /// project group are one kind. If only one of the two is changed, checks written against
        /// the other stop matching.
        /// </summary>
        public const string cDocKind_Workspace = "PROJECTGROUP";
        /// <summary>
        /// Unknown is a fallback kind for documents that match none of the kinds above.
        /// </summary>
        public const string cDocKind_Unknown = "UNKNOWN";
        /// <summary>
        /// These are sub-kind values. They refine a document kind and do not replace it. Undefined
        /// is the value used when no sub-kind applies.
        /// </summary>
        public const string cDocSubKind_Undefined = "UNDEF_DOCSUBKIND";
        public const string cDocSubKind_CAMTEXT = "CAM_TEXT";
        public const string cDocSubKind_ODBTEXT = "ODB_TEXT";
        public const string cDocSubKind_CAM = "CAM_CAMTASTIC";
        /// <summary>
        /// This is a product line identifier held as uppercase hyphenated GUID text without braces.
        /// Guid.Parse accepts this form, but a plain string comparison would not match a lowercase
        /// or braced form.
        /// </summary>
        public const string cProductLineGUID_CircuitMaker = "7673202F-D04D-4367-8D6A-CB17B3438302";
        public const string cDocKind_NGC = "NGC";
        /// <summary>
        /// These are display strings for object kinds. They differ from the uppercase document kind
        /// values, such as "PCBPROJECT", so the two must not be used interchangeably.
        /// </summary>
        public const string cObjectKindString_BoardProject = "PCB Project";
        public const string cObjectKindString_FreeDocumentsProject = "Free Documents";
        /// <summary>
        /// These are the default configuration names. The embedded default is just "Default", while
        /// the other default also names the constraint set it covers.
        /// </summary>
        public const string cDefaultConfigurationName = "Default - All Constraints";
        public const string cDefaultConfigurationNameEmbedded = "Default";
    }
}
