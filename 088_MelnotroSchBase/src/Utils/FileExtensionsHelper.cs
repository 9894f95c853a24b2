/*
 * Maps file extensions to document-kind names and tests file names against known extensions. The
 * table is a case-insensitive dictionary built once, when the class is first used.
 * IsSupportedFileExtension reads the table through GetDocumentKind. The Is… checks instead compare
 * name suffixes directly with the constants and never consult the table. Every match in the class
 * ignores case, so ".SCHDOC", ".SchDoc" and ".schdoc" are treated alike.
 */
using System;
using System.Collections.Generic;

namespace Melnotro.Sch.Base.Utils
{
    public static class FileExtensionsHelper
    {
        /// <summary>
        /// Used only by IsPcbProjectFile. The table has its own literal ".PrjPcb" key, so editing
        /// this constant leaves the table unchanged.
        /// </summary>
        public const string PcbProjectFileExtension = ".PrjPcb";
        /// <summary>
        /// Shared by IsHarnessFile and the table's Harness entry, so a change here updates both.
        /// </summary>
        public const string HarnessFileExtension = ".Harness";
        /// <summary>
        /// Used here only as a table key, which maps to Annotation.
        /// </summary>
        public const string AnnotationFileExtension = ".Annotation";
        /// <summary>
        /// Used by IsSchLibraryFile. The table keeps a separate literal ".SchLib" key, so the two
        /// can drift apart if only this constant changes.
        /// </summary>
        public const string LibraryFileExtension = ".SchLib";
        /// <summary>
        /// Shared by IsIntegratedLibrary and the table, so changing it moves both.
        /// </summary>
        public const string IntegratedLibraryFileExtension = ".IntLib";
        /// <summary>
        /// Shared by IsDbLibraryFile and the table's DATABASELIB key.
        /// </summary>
        public const string DbLibFileExtension = ".DbLib";
        /// <summary>
        /// Shared by IsDbLibraryFile and the table's SVNDATABASELIB key.
        /// </summary>
        public const string SvnDbLibFileExtension = ".SvnDbLib";
        /// <summary>
        /// Lower case, but every comparison that uses it ignores case, so it also matches
        /// ".SchDoc". It is not itself a table key; the table holds the literal ".SchDoc".
        /// </summary>
        public const string SchDocFileExtension = ".schdoc";
        /// <summary>
        /// Used only by IsSchematicDocument. The table's ".SchDot" key is a separate literal.
        /// </summary>
        public const string SchDotFileExtension = ".schdot";
        /// <summary>
        /// Shared by IsSchematicDocument and the table's SCH entry.
        /// </summary>
        public const string SchFileExtension = ".sch";

        /// <summary>
        /// Filled by Init when the type is first used. The comparer ignores case, so two keys that
        /// differ only in case make the collection initializer's Add throw. The type then fails to
        /// initialize, and every later use of the class throws.
        /// </summary>
        private static readonly Dictionary<string, string> FileExtensionToDocKind = Init();
        
        /// <summary>
        /// Every key carries its leading dot, so lookups must pass the extension with the dot, as
        /// Path.GetExtension returns it. Several keys share one kind; for example ".edf", ".edi",
        /// ".edif" and ".edn" all give EDIF. Keys written through the constants stay in step with
        /// the suffix checks below.
        /// </summary>
        private static Dictionary<string, string> Init()
        {
            return new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
            {
                { ".htm" , "HTML" }, 
                { ".html" , "HTML" }, 
                { ".xml" , "XML" }, 
                { ".txt" , "TEXT" }, 
                { ".rtf" , "RTF" }, 
                { ".net" , "CylelorNetlist" }, 
                { ".pld" , "TEXT" }, 
                { ".nsx" , "NSX" }, 
                { ".ckt" , "CKT" }, 
                { ".mdl" , "MDL" }, 
                { ".lb" , "LB" }, 
                { ".ibs" , "IBS" }, 
                { ".SimData" , "SimModelData" }, 
                { ".SiData" , "SiModelData" }, 
                { ".PcbData" , "PcbModelData" }, 
                { ".Pcb3dData" , "Pcb3dModelData" }, 
                { ".bas" , "EditScriptBas" }, 
                { ".pas" , "EditScriptDS" }, 
                { ".inc" , "EditScriptInclude" }, 
                { ".tcl" , "EditScriptTcl" }, 
                { ".vbs" , "EditScriptVBS" }, 
                { ".js" , "EditScriptJS" }, 
                { ".edf" , "EDIF" }, 
                { ".edi" , "EDIF" }, 
                { ".edif" , "EDIF" }, 
                { ".edn" , "EDIF" }, 
                { ".PcbDoc" , "PCB" }, 
                { ".pcb" , "PCB" }, 
                { ".PcadPcb" , "PCB" }, 
                { ".PcbLib" , "PCBLIB" }, 
                { ".PvLib", "PVLIB" },
                { ".SchDoc" , "SCH" }, 
                { SchFileExtension,  "SCH" }, 
                { ".dot", "SCH" }, 
                { ".SchDot" , "SCH" }, 
                { ".prj" , "SCH" }, 
                { ".SchLib" , "SCHLIB" }, 
                { ".SymLib" , "SYMLIB" }, 
                { ".lib" , "SCHLIB" }, 
                { ".BomDoc" , "BOM" }, 
                { ".c" , "C" }, 
                { ".h" , "H" }, 
                { ".cpp" , "CPP" }, 
                { ".oil" , "OIL" }, 
                { ".PrjPcb" , "PcbProject" }, 
                { ".PrjScr" , "ScriptProject" }, 
                { ".LibPkg" , "IntegratedLibrary" }, 
                { ".vhd" , "VHDL" }, 
                { ".vhdl" , "VHDL" }, 
                { ".VhdLib" , "VHDLIB" }, 
                { ".VhdTst" , "VHDTST" }, 
                { ".si" , "TEXT" }, 
                { ".DsnWrk" , "PROJECTGROUP" }, 
                { ".PrjGrp" , "PROJECTGROUP" }, 
                { ".ddb" , "PROJECTGROUP" }, 
                { ".sdf" , "SIMDATA" }, 
                { ".wo" , "TEXT" }, 
                { ".so" , "WAVE" }, 
                { ".wvf" , "WAVE" }, 
                { ".cam" , "CAMTASTIC" }, 
                { ".gbr" , "CAMTASTIC" }, 
                { ".gtl" , "CAMTASTIC" }, 
                { ".g1" , "CAMTASTIC" }, 
                { ".g2" , "CAMTASTIC" }, 
                { ".g3" , "CAMTASTIC" }, 
                { ".g4" , "CAMTASTIC" }, 
                { ".g5" , "CAMTASTIC" }, 
                { ".g6" , "CAMTASTIC" }, 
                { ".g7" , "CAMTASTIC" }, 
                { ".g8" , "CAMTASTIC" }, 
                { ".g9" , "CAMTASTIC" }, 
                { ".g10" , "CAMTASTIC" }, 
                { ".g11" , "CAMTASTIC" }, 
                { ".g12" , "CAMTASTIC" }, 
                { ".g13" , "CAMTASTIC" }, 
                { ".g14" , "CAMTASTIC" }, 
                { ".g15" , "CAMTASTIC" }, 
                { ".g16" , "CAMTASTIC" }, 
                { ".g17" , "CAMTASTIC" }, 
                { ".g18" , "CAMTASTIC" }, 
                { ".g19" , "CAMTASTIC" }, 
                { ".g20" , "CAMTASTIC" }, 
                { ".g21" , "CAMTASTIC" }, 
                { ".g22" , "CAMTASTIC" }, 
                { ".g23" , "CAMTASTIC" }, 
                { ".g24" , "CAMTASTIC" }, 
                { ".g25" , "CAMTASTIC" }, 
                { ".g26" , "CAMTASTIC" }, 
                { ".g27" , "CAMTASTIC" }, 
                { ".g28" , "CAMTASTIC" }, 
                { ".g29" , "CAMTASTIC" }, 
                { ".g30" , "CAMTASTIC" }, 
                { ".gbl" , "CAMTASTIC" }, 
                { ".gto" , "CAMTASTIC" }, 
                { ".gbo" , "CAMTASTIC" }, 
                { ".gtp" , "CAMTASTIC" }, 
                { ".gbp" , "CAMTASTIC" }, 
                { ".gts" , "CAMTASTIC" }, 
                { ".gbs" , "CAMTASTIC" }, 
                { ".gp1" , "CAMTASTIC" }, 
                { ".gp2" , "CAMTASTIC" }, 
                { ".gp3" , "CAMTASTIC" }, 
                { ".gp4" , "CAMTASTIC" }, 
                { ".gp5" , "CAMTASTIC" }, 
                { ".gp6" , "CAMTASTIC" }, 
                { ".gp7" , "CAMTASTIC" }, 
                { ".gp8" , "CAMTASTIC" }, 
                { ".gp9" , "CAMTASTIC" }, 
                { ".gp10" , "CAMTASTIC" }, 
                { ".gp11" , "CAMTASTIC" }, 
                { ".gp12" , "CAMTASTIC" }, 
                { ".gp13" , "CAMTASTIC" }, 
                { ".gp14" , "CAMTASTIC" }, 
                { ".gp15" , "CAMTASTIC" }, 
                { ".gp16" , "CAMTASTIC" }, 
                { ".gdg" , "CAMTASTIC" }, 
                { ".gg1" , "CAMTASTIC" }, 
                { ".ggg" , "CAMTASTIC" }, 
                { ".gko" , "CAMTASTIC" }, 
                { ".gm1" , "CAMTASTIC" }, 
                { ".gm2" , "CAMTASTIC" }, 
                { ".gm3" , "CAMTASTIC" }, 
                { ".gm4" , "CAMTASTIC" }, 
                { ".gm5" , "CAMTASTIC" }, 
                { ".gm6" , "CAMTASTIC" }, 
                { ".gm7" , "CAMTASTIC" }, 
                { ".gm8" , "CAMTASTIC" }, 
                { ".gm9" , "CAMTASTIC" }, 
                { ".gm10" , "CAMTASTIC" }, 
                { ".gm11" , "CAMTASTIC" }, 
                { ".gm12" , "CAMTASTIC" }, 
                { ".gm13" , "CAMTASTIC" }, 
                { ".gm14" , "CAMTASTIC" }, 
                { ".gm15" , "CAMTASTIC" }, 
                { ".gm16" , "CAMTASTIC" }, 
                { ".gm17" , "CAMTASTIC" }, 
                { ".gm18" , "CAMTASTIC" }, 
                { ".gm19" , "CAMTASTIC" }, 
                { ".gm20" , "CAMTASTIC" }, 
                { ".gm21" , "CAMTASTIC" }, 
                { ".gm22" , "CAMTASTIC" }, 
                { ".gm23" , "CAMTASTIC" }, 
                { ".gm24" , "CAMTASTIC" }, 
                { ".gm25" , "CAMTASTIC" }, 
                { ".gm26" , "CAMTASTIC" }, 
                { ".gm27" , "CAMTASTIC" }, 
                { ".gm28" , "CAMTASTIC" }, 
                { ".gm29" , "CAMTASTIC" }, 
                { ".gm30" , "CAMTASTIC" }, 
                { ".gm31" , "CAMTASTIC" }, 
                { ".gm32" , "CAMTASTIC" }, 
                { ".gd1" , "CAMTASTIC" }, 
                { ".gdd" , "CAMTASTIC" }, 
                { ".gpt" , "CAMTASTIC" }, 
                { ".gpb" , "CAMTASTIC" }, 
                { ".apr" , "CAMTASTIC" }, 
                { ".apt" , "CAMTASTIC" }, 
                { ".apr_lib" , "CAMTASTIC" }, 
                { ".drl" , "CAMTASTIC" }, 
                { ".Pcb3D" , "PCB3D" }, 
                { ".hpp" , "H" }, 
                { ".xrf" , "TEXT" }, 
                {IntegratedLibraryFileExtension , "IntLibrary" }, 
                { DbLibFileExtension , "DATABASELIB" }, 
                { SvnDbLibFileExtension , "SVNDATABASELIB" }, 
                { ".SiLib" , "SIPinModelLibrary" }, 
                { ".vx" , "VHDLSIM" }, 
                { ".OutJob" , "OUTPUTJOB" }, 
                { ".DbLink" , "DATABASELINK" }, 
                { ".asm" , "ASM" }, 
                { ".src" , "ASM" }, 
                { ".FpgaFlow" , "FPGAFLOW" }, 
                { ".FSMDoc" , "FSM" }, 
                { ".PCB3DLib" , "PCB3DLib" }, 
                { ".PickATask" , "PICKATASK" }, 
                { ".Disassembly" , "DISASSEMBLY" }, 
                { ".FreeFocs" , "FREEDOCSPROJECT" }, 
                { ".page" , "TARGETS" }, 
                { ".FpgaWorkspace" , "FPGAWORKSPACE" }, 
                { ".Constraint" , "Constraint" }, 
                { ".FpgTrg" , "Constraint" }, 
                { ".LaxDig" , "LogicAnalyser" }, 
                { ".LaxAn" , "LogicAnalyserAnalog" }, 
                { ".CoreBuilder" , "CoreBuilder" }, 
                { ".ProcessorTester" , "ProcessorTester" }, 
                { ".ModelBuilder" , "ModelBuilder" }, 
                { ".v" , "Verilog" }, 
                { ".VerTst" , "VERTST" }, 
                { ".VerLib" , "VERLIB" }, 
                
                // Constraints
                { ".ucf" , "VendorConstraint" }, 
                { ".pdc" , "VendorConstraint" }, 
                { ".sdc" , "VendorConstraint" }, 
                { ".xcf" , "VendorConstraint" }, 
                { ".tclq" , "VendorConstraint" }, 
                { ".gcf" , "VendorConstraint" }, 
                { ".lpf" , "VendorConstraint" }, 
                
                { ".OpenBus" , "OPENBUS" }, 
                { ".OpenBusComp" , "OPENBUSCOMP" }, 
                { ".DsnItm" , "DesignItem" }, 
                { ".MfcItm" , "ManufacturedItem" }, 
                { HarnessFileExtension , "Harness" }, 
                { AnnotationFileExtension , "Annotation" }, 
                { ".Instrument" , "EditScriptInstrument" }, 
                { ".SwPlatform" , "EmbeddedStack" }, 
                { ".agui" , "AGUIDesign" }, 
                { ".MelnotroLib" , "MelnotroLib" }, 
                { ".CmpLib" , "CmpLib" }, 
                { ".PCBReleaseView" , "PCBReleaseView" }, 
                { ".RevisionScheme" , "RevisionScheme" }, 
                { ".Item" , "Releases" }, 
                { ".chclog" , "Report" }, 
                { ".synthlog" , "Report" }, 
                { ".rpt" , "Report" }, 
                { ".part" , "HWPart" }, 
                { ".SimModel" , "SimModel" }, 
                { ".SiModel" , "SiModel" }, 
                { ".PCL" , "PartChoiceList" }, 
                { ".SoD" , "SeaOfDocuments" }, 
                { ".cmpt" , "CMPT" }, 
                { ".step" , "Melnotro3DModelDocument" }, 
                { ".stp" , "Melnotro3DModelDocument" }, 
                { ".sldprt" , "Melnotro3DModelDocument" }, 
                { ".x_t" , "Melnotro3DModelDocument" }, 
                { ".x_b" , "Melnotro3DModelDocument" }, 
                { ".PrjMbd" , "SystemDesign" }, 
                { ".MbaDoc" , "MultiBoardAssembly" }, 
                { ".MbsDoc" , "MultiBoardSchematic" }, 
                { ".stackup" , "LsmDoc" }, 
                { ".pcbstackup" , "LsmPcbDoc" }, 
                { ".dwfdot" , "PcbDrawing" }, 
                { ".dwsdot" , "PcbDrawing" }, 
            };
        }

        /// <summary>
        /// True for names ending in .schdoc, .schdot or .sch in any case, and false for null. Only
        /// these three suffixes count, so ".dot" and ".prj", which the table also maps to SCH, are
        /// not recognized here.
        /// </summary>
        public static bool IsSchematicDocument(this string fileName)
        {
            // Three separate checks are needed because ".sch" is not a suffix of ".schdoc" or
            // ".schdot". For example, "a.SchDoc" fails the third test but passes the first.
            return fileName != null &&
                   (fileName.EndsWith(SchDocFileExtension, StringComparison.OrdinalIgnoreCase) || 
                    fileName.EndsWith(SchDotFileExtension, StringComparison.OrdinalIgnoreCase) ||
                    fileName.EndsWith(SchFileExtension, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// For a null name the null-conditional call yields null, and comparing that with true
        /// gives false.
        /// </summary>
        public static bool IsPcbProjectFile(this string fileName) =>
            fileName?.EndsWith(PcbProjectFileExtension, StringComparison.OrdinalIgnoreCase) == true;
        
        /// <summary>
        /// Declared without this, so it is called as FileExtensionsHelper.IsHarnessFile(name)
        /// rather than as an extension method.
        /// </summary>
        public static bool IsHarnessFile(string fileName) =>
            fileName?.EndsWith(HarnessFileExtension, StringComparison.OrdinalIgnoreCase) == true;

        /// <summary>
        /// Only the end of the name is compared, so directories in a full path do not affect the
        /// result.
        /// </summary>
        public static bool IsSchLibraryFile(this string fileName) =>
            fileName?.EndsWith(LibraryFileExtension, StringComparison.OrdinalIgnoreCase) == true;

        public static bool IsIntegratedLibrary(this string fileName) =>
            fileName?.EndsWith(IntegratedLibraryFileExtension, StringComparison.OrdinalIgnoreCase) == true;

        /// <summary>
        /// Both suffixes are checked because ".SvnDbLib" does not end in ".DbLib": the character
        /// before "DbLib" is 'n', not a dot.
        /// </summary>
        public static bool IsDbLibraryFile (this string fileName) =>
            fileName != null && (fileName.EndsWith(DbLibFileExtension, StringComparison.OrdinalIgnoreCase) ||
                                 fileName.EndsWith(SvnDbLibFileExtension, StringComparison.OrdinalIgnoreCase));

        /// <summary>
        /// For an unmapped extension it returns "UNKNOWN." followed by the extension, so ".foo"
        /// gives "UNKNOWN..foo". A null key would make TryGetValue throw, so the public caller
        /// checks for null first.
        /// </summary>
        private static string GetDocumentKind(string fileExtension)
        {
            return FileExtensionToDocKind.TryGetValue(fileExtension, out string kind) ? kind : $"UNKNOWN.{fileExtension}";
        }

        /// <summary>
        /// True when the extension, with its dot, is a table key in any case. ".PCBDOC" is
        /// supported, while "PcbDoc" without the dot and the empty string are not.
        /// </summary>
        public static bool IsSupportedFileExtension(string fileExtension)
        {
            if (fileExtension == null)
            {
                return false;
            }
            string documentKind = GetDocumentKind(fileExtension);
            // The prefix test works because no mapped kind begins with UNKNOWN, so only the
            // fallback string can match.
            return !documentKind.StartsWith("UNKNOWN", StringComparison.OrdinalIgnoreCase);
        }
    }
}
