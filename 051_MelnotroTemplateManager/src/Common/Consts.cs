/*
 * Gathers fixed lookup data for template handling: file extensions per document kind, those
 * extensions grouped into arrays, the project type names each default template kind may belong to,
 * and TTemplateKind lists for the templates grid, the defaults grid, kinds excluded from
 * set-as-default, and a ranking order. Everything is static and set once when the type loads. The
 * string consts are copied into calling code at compile time, so a change takes effect only after
 * callers are rebuilt. The arrays and lists are each a single shared instance, so any change to
 * their contents is seen by every user.
 */
using RT_Workspace;
using System.Collections.Generic;

namespace Melnotro.TemplateManager.Common
{
    /// <summary>
    /// A class that contains some constant expressions that will be used in the app.
    /// </summary>
    public static class Consts
    {
        #region Internal Constant expressions

        /// <summary>
        /// Kept as a const, so its text is baked into each caller at build time; callers that build
        /// or match links with it rely on this exact casing and punctuation.
        /// </summary>
        public const string VaultLinkPrefix = "dxp://VaultExplorer:Navigate_URL";

        #region File Formats

        /// <summary>
        /// Pattern form meaning any extension; it is wrapped as the only element of
        /// FileTemplateExtensionsAny instead of naming a real document type.
        /// </summary>
        public const string FileTemplateExtensionAny = ".*";
        /// <summary>
        /// Each extension keeps its leading dot and mixed case; an ordinal, case-sensitive
        /// comparison would treat "a.schdoc" and ".SchDoc" as different, so matching code must
        /// choose its string comparison with care.
        /// </summary>
        public const string FileTemplateExtensionSchematicDoc = ".SchDoc";
        public const string FileTemplateExtensionSchematicDot = ".SchDot";
        public const string FileTemplateExtensionSchematicLib = ".SchLib";
        public const string FileTemplateExtensionPCB = ".PcbDoc";
        public const string FileTemplateExtensionPCBProject = ".PrjPCB";
        public const string FileTemplateExtensionMBProject = ".PrjMbd";
        public const string FileTemplateExtensionPCBLibrary = ".PcbLib";
        /// <summary>
        /// The document template uses .DwfDot, while the related PCB-side constant below uses
        /// .PCBDwf; each gets its own one-element array.
        /// </summary>
        public const string FileTemplateExtensionDraftsmanDocument = ".DwfDot";
        public const string FileTemplateExtensionDraftsmanDocumentPCB = ".PCBDwf";
        public const string FileTemplateExtensionDraftsmanSheet = ".DwsDot";
        /// <summary>
        /// The four spreadsheet extensions BOM1 to BOM4 are collected, in this order, into the
        /// single FileTemplateExtensionsBOM array.
        /// </summary>
        public const string FileTemplateExtensionBOM1 = ".xlt";
        public const string FileTemplateExtensionBOM2 = ".xltx";
        public const string FileTemplateExtensionBOM3 = ".xls";
        public const string FileTemplateExtensionBOM4 = ".xlsx";
        public const string FileTemplateExtensionActiveBOM = ".BomDoc";
        public const string FileTemplateExtensionOutputJob = ".OutJob";
        public const string FileTemplateExtensionMultiBoardSchematic = ".MbsDoc";
        public const string FileTemplateExtensionMultiBoardAssembly = ".MbaDoc";
        public const string FileTemplateExtensionLayerStack = ".stackup";
        public const string FileTemplateExtensionCAMTastic = ".Cam";
        public const string FileTemplateExtensionDatabaseLib = ".DBLib";
        public const string FileTemplateExtensionDatabaseLink = ".DBLink";
        public const string FileTemplateExtensionPcb3DLib = ".Pcb3DLib";
        public const string FileTemplateExtensionScriptDSUnit = ".Pas";
        public const string FileTemplateExtensionScriptDSForm = ".Dfm";
        public const string FileTemplateExtensionScriptVBSUnit = ".Vbs";
        /// <summary>
        /// Same ".Dfm" value as FileTemplateExtensionScriptDSForm and
        /// FileTemplateExtensionScriptJSForm, so a file ending in .Dfm matches all three form kinds
        /// and its extension alone cannot tell them apart.
        /// </summary>
        public const string FileTemplateExtensionScriptVBSForm = ".Dfm";
        public const string FileTemplateExtensionScriptJSUnit = ".Js";
        public const string FileTemplateExtensionScriptJSForm = ".Dfm";
        public const string FileTemplateExtensionScriptTclUnit = ".TCL";
        public const string FileTemplateExtensionScriptBasUnit = ".Bas";

        /// <summary>
        /// Arrays are readonly only as references: every user shares the same instance, so an
        /// element written through any of them changes it for all callers.
        /// </summary>
        public static readonly string[] FileTemplateExtensionsAny = { FileTemplateExtensionAny };
        /// <summary>
        /// Unlike FileTemplateExtensionsSchematicDefault, this holds only .SchDot, so a .SchDoc
        /// file does not match it.
        /// </summary>
        public static readonly string[] FileTemplateExtensionsSchematic = { FileTemplateExtensionSchematicDot };
        /// <summary>
        /// Accepts both the .SchDoc document form and the .SchDot template form, in that order.
        /// </summary>
        public static readonly string[] FileTemplateExtensionsSchematicDefault = { FileTemplateExtensionSchematicDoc, FileTemplateExtensionSchematicDot };
        public static readonly string[] FileTemplateExtensionsSchematicLibrary = { FileTemplateExtensionSchematicLib };
        public static readonly string[] FileTemplateExtensionsPCB = { FileTemplateExtensionPCB };
        public static readonly string[] FileTemplateExtensionsPCBProject = { FileTemplateExtensionPCBProject };
        public static readonly string[] FileTemplateExtensionsMBProject = { FileTemplateExtensionMBProject };
        /// <summary>
        /// Combines the two project extensions; code that takes the first element gets .PrjPCB, not
        /// .PrjMbd.
        /// </summary>
        public static readonly string[] FileTemplateExtensionsProject = { FileTemplateExtensionPCBProject, FileTemplateExtensionMBProject };
        public static readonly string[] FileTemplateExtensionsPCBLibrary = { FileTemplateExtensionPCBLibrary };
        public static readonly string[] FileTemplateExtensionsDraftsmanDocument = { FileTemplateExtensionDraftsmanDocument };
        public static readonly string[] FileTemplateExtensionsDraftsmanDocumentPCB = { FileTemplateExtensionDraftsmanDocumentPCB };
        public static readonly string[] FileTemplateExtensionsDraftsmanSheet = { FileTemplateExtensionDraftsmanSheet };
        /// <summary>
        /// The only group here with more than one spreadsheet entry: a file passes if its extension
        /// equals any of the four.
        /// </summary>
        public static readonly string[] FileTemplateExtensionsBOM = { FileTemplateExtensionBOM1, FileTemplateExtensionBOM2, FileTemplateExtensionBOM3, FileTemplateExtensionBOM4 };
        public static readonly string[] FileTemplateExtensionsActiveBOM = { FileTemplateExtensionActiveBOM };
        public static readonly string[] FileTemplateExtensionsOutputJob = { FileTemplateExtensionOutputJob };
        public static readonly string[] FileTemplateExtensionsMultiBoardSchematic = { FileTemplateExtensionMultiBoardSchematic };
        public static readonly string[] FileTemplateExtensionsMultiBoardAssembly = { FileTemplateExtensionMultiBoardAssembly };
        public static readonly string[] FileTemplateExtensionsLayerStack = { FileTemplateExtensionLayerStack };
        public static readonly string[] FileTemplateExtensionsCAMTastic = { FileTemplateExtensionCAMTastic };
        public static readonly string[] FileTemplateExtensionsDatabaseLib = { FileTemplateExtensionDatabaseLib };
        public static readonly string[] FileTemplateExtensionsDatabaseLink = { FileTemplateExtensionDatabaseLink };
        public static readonly string[] FileTemplateExtensionsPcb3DLib = { FileTemplateExtensionPcb3DLib };
        public static readonly string[] FileTemplateExtensionsScriptDSUnit = { FileTemplateExtensionScriptDSUnit };
        /// <summary>
        /// These form arrays each hold ".Dfm", so FileTemplateExtensionsScriptDSForm,
        /// FileTemplateExtensionsScriptVBSForm and FileTemplateExtensionsScriptJSForm have equal
        /// contents while remaining separate arrays.
        /// </summary>
        public static readonly string[] FileTemplateExtensionsScriptDSForm = { FileTemplateExtensionScriptDSForm };
        public static readonly string[] FileTemplateExtensionsScriptVBSUnit = { FileTemplateExtensionScriptVBSUnit };
        public static readonly string[] FileTemplateExtensionsScriptVBSForm = { FileTemplateExtensionScriptVBSForm };
        public static readonly string[] FileTemplateExtensionsScriptJSUnit = { FileTemplateExtensionScriptJSUnit };
        public static readonly string[] FileTemplateExtensionsScriptJSForm = { FileTemplateExtensionScriptJSForm };
        public static readonly string[] FileTemplateExtensionsScriptTclUnit = { FileTemplateExtensionScriptTclUnit };
        public static readonly string[] FileTemplateExtensionsScriptBasUnit = { FileTemplateExtensionScriptBasUnit };

        #endregion

        #region Project types Constant expressions

        /// <summary>
        /// Each array lists the project type names a default template of that kind may be attached
        /// to. The names are stored in the exact case shown, and a case-sensitive comparison needs
        /// that casing to be kept.
        /// </summary>
        public static readonly string[] DefaultTemplateProjectDocumentsSchematic = { "PCBPROJECT", "FREEDOCSPROJECT" };
        public static readonly string[] DefaultTemplateProjectDocumentsDraftsmanDocument = { "PCBPROJECT" };
        public static readonly string[] DefaultTemplateProjectDocumentsFootprint = { "PCBPROJECT", "INTEGRATEDLIBRARY", "FREEDOCSPROJECT" };
        public static readonly string[] DefaultTemplateProjectDocumentsSymbol = { "PCBPROJECT", "INTEGRATEDLIBRARY", "FREEDOCSPROJECT" };
        public static readonly string[] DefaultTemplateProjectDocumentsPCB = { "PCBPROJECT", "FREEDOCSPROJECT" };
        public static readonly string[] DefaultTemplateProjectDocumentsActiveBOM = { "PCBPROJECT" };
        public static readonly string[] DefaultTemplateProjectDocumentsOutputJob = { "PCBPROJECT", "FREEDOCSPROJECT" };
        /// <summary>
        /// "SystemDesign" is the only name here not written in upper case, so code that upper-cases
        /// a project type before comparing would not match it.
        /// </summary>
        public static readonly string[] DefaultTemplateProjectDocumentsMultiBoardSchematic = { "SystemDesign" };
        public static readonly string[] DefaultTemplateProjectDocumentsMultiBoardAssembly = { "SystemDesign" };
        public static readonly string[] DefaultTemplateProjectDocumentsCAMTastic = { "PCBPROJECT", "FREEDOCSPROJECT" };
        public static readonly string[] DefaultTemplateProjectDocumentsDatabaseLib = { "PCBPROJECT", "INTEGRATEDLIBRARY", "FREEDOCSPROJECT" };
        public static readonly string[] DefaultTemplateProjectDocumentsDatabaseLink = { "PCBPROJECT", "INTEGRATEDLIBRARY", "FREEDOCSPROJECT" };
        /// <summary>
        /// The only list that holds FREEDOCSPROJECT alone, without PCBPROJECT.
        /// </summary>
        public static readonly string[] DefaultTemplateProjectDocumentsPcb3DLib = { "FREEDOCSPROJECT" };
        /// <summary>
        /// All eight script kinds share the single name SCRIPTPROJECT, and that name appears in no
        /// other list.
        /// </summary>
        public static readonly string[] DefaultTemplateProjectDocumentsScriptDSUnit = { "SCRIPTPROJECT" };
        public static readonly string[] DefaultTemplateProjectDocumentsScriptDSForm = { "SCRIPTPROJECT" };
        public static readonly string[] DefaultTemplateProjectDocumentsScriptVBSUnit = { "SCRIPTPROJECT" };
        public static readonly string[] DefaultTemplateProjectDocumentsScriptVBSForm = { "SCRIPTPROJECT" };
        public static readonly string[] DefaultTemplateProjectDocumentsScriptJSUnit = { "SCRIPTPROJECT" };
        public static readonly string[] DefaultTemplateProjectDocumentsScriptJSForm = { "SCRIPTPROJECT" };
        public static readonly string[] DefaultTemplateProjectDocumentsScriptTclUnit = { "SCRIPTPROJECT" };
        public static readonly string[] DefaultTemplateProjectDocumentsScriptBasUnit = { "SCRIPTPROJECT" };

        #endregion

        #region Grid kinds Constant expressions

        /// <summary>
        /// Holds the same 21 kinds as DefaultsGridKinds but in a different order: here cSchSheet,
        /// cSchSym and cPCBDoc come before cDraftsmanSheet, while the list puts cDraftsmanSheet
        /// third. Adding a kind to one without the other makes the two sets differ.
        /// </summary>
        public static readonly TTemplateKind[] SupportedDefaultTemplateKinds = new TTemplateKind[] {TTemplateKind.cDoc, TTemplateKind.cDraftsmanDoc, TTemplateKind.cSchSheet,
                                                                                                    TTemplateKind.cSchSym, TTemplateKind.cPCBDoc, TTemplateKind.cDraftsmanSheet, TTemplateKind.cPCBFootprint,
                                                                                                    TTemplateKind.cActiveBOM, TTemplateKind.cOutJob,
                                                                                                    TTemplateKind.cMultiBoardSchematic, TTemplateKind.cMultiBoardAssembly, TTemplateKind.cCAMTastic,
                                                                                                    TTemplateKind.cDatabaseLib, TTemplateKind.cScriptDSUnit,
                                                                                                    TTemplateKind.cScriptDSForm, TTemplateKind.cScriptVBSUnit, TTemplateKind.cScriptVBSForm, TTemplateKind.cScriptJSUnit,
                                                                                                    TTemplateKind.cScriptJSForm, TTemplateKind.cScriptTclUnit, TTemplateKind.cScriptBasUnit
                                                                                                  };
        /// <summary>
        /// Seven kinds. Of these, cDoc, cSchSheet and cPCBDoc also appear in DefaultsGridKinds; the
        /// other four (cProject, cNone, cSch, cScript) appear only here.
        /// </summary>
        public static readonly List<TTemplateKind> TemplatesGridKinds = new List<TTemplateKind>
                                                                        {
                                                                            TTemplateKind.cProject, TTemplateKind.cDoc, TTemplateKind.cNone,
                                                                            TTemplateKind.cSchSheet, TTemplateKind.cSch, TTemplateKind.cPCBDoc,
                                                                            TTemplateKind.cScript
                                                                        };
        /// <summary>
        /// The 21 kinds shown in the defaults grid. It shares only cDoc, cSchSheet and cPCBDoc with
        /// TemplatesGridKinds.
        /// </summary>
        public static readonly List<TTemplateKind> DefaultsGridKinds = new List<TTemplateKind>
                                                                                {
                                                                                    TTemplateKind.cDoc, TTemplateKind.cDraftsmanDoc, TTemplateKind.cDraftsmanSheet,
                                                                                    TTemplateKind.cSchSheet, TTemplateKind.cSchSym, TTemplateKind.cPCBDoc, TTemplateKind.cPCBFootprint,
                                                                                    TTemplateKind.cActiveBOM, TTemplateKind.cOutJob,
                                                                                    TTemplateKind.cMultiBoardSchematic, TTemplateKind.cMultiBoardAssembly, TTemplateKind.cCAMTastic,
                                                                                    TTemplateKind.cDatabaseLib, TTemplateKind.cScriptDSUnit,
                                                                                    TTemplateKind.cScriptDSForm, TTemplateKind.cScriptVBSUnit, TTemplateKind.cScriptVBSForm, TTemplateKind.cScriptJSUnit,
                                                                                    TTemplateKind.cScriptJSForm, TTemplateKind.cScriptTclUnit, TTemplateKind.cScriptBasUnit
                                                                                };
        /// <summary>
        /// Exactly the four kinds in TemplatesGridKinds that are missing from DefaultsGridKinds, so
        /// each kind in this list also has no place in the defaults grid.
        /// </summary>
        public static readonly List<TTemplateKind> DisabledForSetAsDefaultKinds = new List<TTemplateKind>
                                                                                    {
                                                                                        TTemplateKind.cNone, TTemplateKind.cProject, TTemplateKind.cSch,
                                                                                        TTemplateKind.cScript
                                                                                    };

        /// <summary>
        /// Holds 25 kinds, the union of TemplatesGridKinds (7) and DefaultsGridKinds (21) with the
        /// three shared kinds counted once. A kind's index acts as its rank. For example, cProject
        /// at 0 comes before cDoc at 1, and cDraftsmanSheet at 4 comes before cSchSheet at 5. A
        /// kind added to either grid list but left out of this one has no index.
        /// </summary>
        public static readonly List<TTemplateKind> SortingOrderKinds = new List<TTemplateKind>
                                                                        {
                                                                            TTemplateKind.cProject, TTemplateKind.cDoc, TTemplateKind.cNone, //template row sorting order
                                                                            TTemplateKind.cDraftsmanDoc, TTemplateKind.cDraftsmanSheet, TTemplateKind.cSchSheet,
                                                                            TTemplateKind.cSch, TTemplateKind.cScript, TTemplateKind.cSchSym,
                                                                            TTemplateKind.cPCBDoc, TTemplateKind.cPCBFootprint, TTemplateKind.cActiveBOM, TTemplateKind.cOutJob,
                                                                            TTemplateKind.cMultiBoardSchematic, TTemplateKind.cMultiBoardAssembly, TTemplateKind.cCAMTastic,
                                                                            TTemplateKind.cDatabaseLib, TTemplateKind.cScriptDSUnit,
                                                                            TTemplateKind.cScriptDSForm, TTemplateKind.cScriptVBSUnit, TTemplateKind.cScriptVBSForm, TTemplateKind.cScriptJSUnit,
                                                                            TTemplateKind.cScriptJSForm, TTemplateKind.cScriptTclUnit, TTemplateKind.cScriptBasUnit
                                                                        };
        #endregion

        #endregion
    }
}
