/*
 * Shared lookup tables and fixed strings for showing workspace data. The connection-code arrays
 * group codes by the kind of object they belong to. The read-only dictionaries turn enum values
 * into labels, image indices or single characters. A modification gets its label in two steps:
 * cModificationGroups maps its kind to a group, then cModificationGroupStrings maps that group to
 * text, so eModification_AddNet becomes eModificationGroup_Nets and then "Nets". Every member is
 * static or const, so the tables are built once when the class is first used and are shared by all
 * callers.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using RT_ClientServerInterface;
using rt_edp_ausiness_logic;
using RT_Workspace;
using Melnotro.Edp.Interfaces.App.Data;
using Rt_Util;
using rt_libraryDatalink_businessLogic;

namespace Melnotro.Edp.Interfaces.WorkspaceManager
{
    /// <summary>
    /// The class has no instance state; every member is reached through the type name. Const
    /// members are copied into calling code at compile time, so changing one of their values means
    /// rebuilding the callers. Static readonly fields are read at run time. If any dictionary
    /// initializer here throws, for example because a key appears twice, the type initializer fails
    /// and every later access to this class throws TypeInitializationException.
    /// </summary>
    public class Consts
    {
        #region Implementation
        // Connection codes
        public static readonly TConnectionCode[] cConnectionCodes_Port =
        {
            TConnectionCode.eCC_PortInput,
            TConnectionCode.eCC_PortOutput,
            TConnectionCode.eCC_PortBidirectional,
            TConnectionCode.eCC_PortUnspecified,
        };

        /// <summary>
        /// Holds the four sheet entry codes in the same direction order as the port array: input,
        /// output, bidirectional, unspecified. Any code that pairs the two arrays by index depends
        /// on both keeping this order.
        /// </summary>
        public static readonly TConnectionCode[] cConnectionCodes_SheetEntry =
        {
            TConnectionCode.eCC_SheetEntryInput,
            TConnectionCode.eCC_SheetEntryOutput,
            TConnectionCode.eCC_SheetEntryBidirectional,
            TConnectionCode.eCC_SheetEntryUnspecified,
        };

        /// <summary>
        /// Holds the eight pin codes, in an order unlike the port and sheet entry arrays: IO comes
        /// second, and several pin-only kinds follow output. An array has no keys, so testing
        /// whether a code belongs here means scanning it, for example with Contains.
        /// </summary>
        public static readonly TConnectionCode[] cConnectionCodes_Pin =
        {
            TConnectionCode.eCC_PinInput,
            TConnectionCode.eCC_PinIO,
            TConnectionCode.eCC_PinOutput,
            TConnectionCode.eCC_PinOpenCollector,
            TConnectionCode.eCC_PinPassive,
            TConnectionCode.eCC_PinHiZ,
            TConnectionCode.eCC_PinOpenEmitter,
            TConnectionCode.eCC_PinPower,
        };

        /// <summary>
        /// Maps each of the five modification groups to a display label; the two groups with
        /// two-word names get labels with a space. Every group used as a value in
        /// cModificationGroups has an entry here, so a listed modification kind always reaches a
        /// label. A new group used there needs a label here as well, or the second lookup throws
        /// KeyNotFoundException.
        /// </summary>
        public static readonly IReadOnlyDictionary<TModificationGroup, string> cModificationGroupStrings =
            new ReadOnlyDictionary<TModificationGroup, string>(
                new Dictionary<TModificationGroup, string>
                {
                    { TModificationGroup.eModificationGroup_Components, "Components" },
                    { TModificationGroup.eModificationGroup_Nets, "Nets" },
                    { TModificationGroup.eModificationGroup_Parameters, "Parameters" },
                    { TModificationGroup.eModificationGroup_StructureClasses, "Structure Classes" },
                    { TModificationGroup.eModificationGroup_SystemLevel, "System Level" },
                });

        /// <summary>
        /// Puts each listed kind in one group. Components gets component, pin, room,
        /// implementation, library and channel class kinds, plus eModification_Unknown. Nets gets
        /// nets, nodes, ports, net classes and differential pairs. Parameters gets rules,
        /// constraint groups and parameter kinds, but eModification_ChangeComponentParameters goes
        /// to Components. Cluster class kinds go to StructureClasses; functional block, diagram
        /// pin, embedded document and system design kinds go to SystemLevel.
        /// eModification_ChangePortElectrical maps to Nets, but eModification_ChangePinElectrical
        /// maps to Components. An unlisted kind makes the indexer throw, so use TryGetValue where
        /// one may appear.
        /// </summary>
        public static readonly IReadOnlyDictionary<TModificationKind, TModificationGroup> cModificationGroups =
            new ReadOnlyDictionary<TModificationKind, TModificationGroup>(
                new Dictionary<TModificationKind, TModificationGroup>
                {
                    { TModificationKind.eModification_Unknown, TModificationGroup.eModificationGroup_Components },
                    { TModificationKind.eModification_RemoveNode, TModificationGroup.eModificationGroup_Nets },
                    { TModificationKind.eModification_RemoveComponentClassMember, TModificationGroup.eModificationGroup_Components },
                    { TModificationKind.eModification_RemoveNetClassMember, TModificationGroup.eModificationGroup_Nets },
                    { TModificationKind.eModification_RemoveChannelClassMember, TModificationGroup.eModificationGroup_Components },
                    { TModificationKind.eModification_RemoveRule, TModificationGroup.eModificationGroup_Parameters },
                    { TModificationKind.eModification_RemoveNet, TModificationGroup.eModificationGroup_Nets },
                    { TModificationKind.eModification_RemoveComponent, TModificationGroup.eModificationGroup_Components },
                    { TModificationKind.eModification_ChangeComponentFootPrint, TModificationGroup.eModificationGroup_Components },
                    { TModificationKind.eModification_ChangeComponentComment, TModificationGroup.eModificationGroup_Components },
                    { TModificationKind.eModification_ChangeComponentDesignator, TModificationGroup.eModificationGroup_Components },
                    { TModificationKind.eModification_ChangeComponentKind, TModificationGroup.eModificationGroup_Components },
                    { TModificationKind.eModification_AnnotateComponent, TModificationGroup.eModificationGroup_Components },
                    { TModificationKind.eModification_AddComponent, TModificationGroup.eModificationGroup_Components },
                    { TModificationKind.eModification_ChangeNetName, TModificationGroup.eModificationGroup_Nets },
                    { TModificationKind.eModification_AddNet, TModificationGroup.eModificationGroup_Nets },
                    { TModificationKind.eModification_AddNode, TModificationGroup.eModificationGroup_Nets },
                    { TModificationKind.eModification_RemoveComponentClass, TModificationGroup.eModificationGroup_Components },
                    { TModificationKind.eModification_RemoveNetClass, TModificationGroup.eModificationGroup_Nets },
                    { TModificationKind.eModification_RemoveDifferentialPair, TModificationGroup.eModificationGroup_Nets },
                    { TModificationKind.eModification_RemoveChannelClass, TModificationGroup.eModificationGroup_Components },
                    { TModificationKind.eModification_ChangeComponentClassName, TModificationGroup.eModificationGroup_Components },
                    { TModificationKind.eModification_ChangeNetClassName, TModificationGroup.eModificationGroup_Nets },
                    { TModificationKind.eModification_ChangeDifferentialPairPositiveNetName, TModificationGroup.eModificationGroup_Nets },
                    { TModificationKind.eModification_ChangeDifferentialPairNegativeNetName, TModificationGroup.eModificationGroup_Nets },
                    { TModificationKind.eModification_ChangeChannelClassName, TModificationGroup.eModificationGroup_Components },
                    { TModificationKind.eModification_AddComponentClass, TModificationGroup.eModificationGroup_Components },
                    { TModificationKind.eModification_AddNetClass, TModificationGroup.eModificationGroup_Nets },
                    { TModificationKind.eModification_AddDifferentialPair, TModificationGroup.eModificationGroup_Nets },
                    { TModificationKind.eModification_AddChannelClass, TModificationGroup.eModificationGroup_Components },
                    { TModificationKind.eModification_AddComponentClassMember, TModificationGroup.eModificationGroup_Components },
                    { TModificationKind.eModification_AddNetClassMember, TModificationGroup.eModificationGroup_Nets },
                    { TModificationKind.eModification_AddChannelClassMember, TModificationGroup.eModificationGroup_Components },
                    { TModificationKind.eModification_RemoveRoom, TModificationGroup.eModificationGroup_Components },
                    { TModificationKind.eModification_ChangeRoom, TModificationGroup.eModificationGroup_Components },
                    { TModificationKind.eModification_AddRoom, TModificationGroup.eModificationGroup_Components },
                    { TModificationKind.eModification_AddParameter, TModificationGroup.eModificationGroup_Parameters },
                    { TModificationKind.eModification_RemoveParameter, TModificationGroup.eModificationGroup_Parameters },
                    { TModificationKind.eModification_ChangeParameterName, TModificationGroup.eModificationGroup_Parameters },
                    { TModificationKind.eModification_ChangeParameterValue, TModificationGroup.eModificationGroup_Parameters },
                    { TModificationKind.eModification_ChangeParameterType, TModificationGroup.eModificationGroup_Parameters },
                    { TModificationKind.eModification_AddRule, TModificationGroup.eModificationGroup_Parameters },
                    { TModificationKind.eModification_ChangeRule, TModificationGroup.eModificationGroup_Parameters },
                    { TModificationKind.eModification_FullPartUpdate, TModificationGroup.eModificationGroup_Components },
                    { TModificationKind.eModification_UpdatePartSymbol, TModificationGroup.eModificationGroup_Components },
                    { TModificationKind.eModification_UpdateImplementationValues, TModificationGroup.eModificationGroup_Components },
                    { TModificationKind.eModification_AddImplementation, TModificationGroup.eModificationGroup_Components },
                    { TModificationKind.eModification_RemoveImplementation, TModificationGroup.eModificationGroup_Components },
                    { TModificationKind.eModification_UpdateCurrentImplementation, TModificationGroup.eModificationGroup_Components },
                    { TModificationKind.eModification_ChangePinName, TModificationGroup.eModificationGroup_Components },
                    { TModificationKind.eModification_ChangePinElectrical, TModificationGroup.eModificationGroup_Components },
                    { TModificationKind.eModification_ChangePortElectrical, TModificationGroup.eModificationGroup_Nets },
                    { TModificationKind.eModification_SwapPin, TModificationGroup.eModificationGroup_Components },
                    { TModificationKind.eModification_ChangePinSwapId_Pin, TModificationGroup.eModificationGroup_Components },
                    { TModificationKind.eModification_AddConstraintGroup, TModificationGroup.eModificationGroup_Parameters },
                    { TModificationKind.eModification_RemoveConstraintGroup, TModificationGroup.eModificationGroup_Parameters },
                    { TModificationKind.eModification_AddPort, TModificationGroup.eModificationGroup_Nets },
                    { TModificationKind.eModification_RemovePort, TModificationGroup.eModificationGroup_Nets },
                    { TModificationKind.eModification_ChangePortName, TModificationGroup.eModificationGroup_Nets },
                    { TModificationKind.eModification_ChangeComponentLibRef, TModificationGroup.eModificationGroup_Components },
                    { TModificationKind.eModification_ChangePin, TModificationGroup.eModificationGroup_Components },
                    { TModificationKind.eModification_ChangePhysicalFootPrint, TModificationGroup.eModificationGroup_Components },
                    { TModificationKind.eModification_ChangeSubPartID, TModificationGroup.eModificationGroup_Components },
                    { TModificationKind.eModification_ChangeLibraryReference, TModificationGroup.eModificationGroup_Components },
                    { TModificationKind.eModification_AnnotatePhysicalComponent, TModificationGroup.eModificationGroup_Components },
                    { TModificationKind.eModification_FullDeviceSheetUpdate, TModificationGroup.eModificationGroup_Components },
                    { TModificationKind.eModification_ChangeComponentDescription, TModificationGroup.eModificationGroup_Components },
                    { TModificationKind.eModification_ChangeComponentLibrary, TModificationGroup.eModificationGroup_Components },
                    { TModificationKind.eModification_AddClusterClass, TModificationGroup.eModificationGroup_StructureClasses },
                    { TModificationKind.eModification_AddClusterClassMember, TModificationGroup.eModificationGroup_StructureClasses },
                    { TModificationKind.eModification_RemoveClusterClass, TModificationGroup.eModificationGroup_StructureClasses },
                    { TModificationKind.eModification_RemoveClusterClassMember, TModificationGroup.eModificationGroup_StructureClasses },
                    { TModificationKind.eModification_ChangeClassClusterClassName, TModificationGroup.eModificationGroup_StructureClasses },
                    { TModificationKind.eModification_ChangeComponentConfigurableParameters, TModificationGroup.eModificationGroup_Components },
                    { TModificationKind.eModification_ChangeNoERC, TModificationGroup.eModificationGroup_Components },
                    { TModificationKind.eModification_ChangeComponentVaultGUID, TModificationGroup.eModificationGroup_Components },
                    { TModificationKind.eModification_ChangeComponentItemGUID, TModificationGroup.eModificationGroup_Components },
                    { TModificationKind.eModification_ChangeComponentRevisionGUID, TModificationGroup.eModificationGroup_Components },
                    { TModificationKind.eModification_ChangeNetColor, TModificationGroup.eModificationGroup_Nets },
                    { TModificationKind.eModification_ChangePinPackageLength, TModificationGroup.eModificationGroup_Components },
                    { TModificationKind.eModification_AddFunctionalBlock, TModificationGroup.eModificationGroup_SystemLevel },
                    { TModificationKind.eModification_RemoveFunctionalBlock, TModificationGroup.eModificationGroup_SystemLevel },
                    { TModificationKind.eModification_ChangeFunctionalBlock, TModificationGroup.eModificationGroup_SystemLevel },
                    { TModificationKind.eModification_AddDiagramPin, TModificationGroup.eModificationGroup_SystemLevel },
                    { TModificationKind.eModification_RemoveDiagramPin, TModificationGroup.eModificationGroup_SystemLevel },
                    { TModificationKind.eModification_ChangeDiagramPin, TModificationGroup.eModificationGroup_SystemLevel },
                    { TModificationKind.eModification_AddMBAEmbeddedDocument, TModificationGroup.eModificationGroup_SystemLevel },
                    { TModificationKind.eModification_RemoveMBAEmbeddedDocument, TModificationGroup.eModificationGroup_SystemLevel },
                    { TModificationKind.eModification_ChangeMBAEmbeddedDocument, TModificationGroup.eModificationGroup_SystemLevel },
                    { TModificationKind.eModification_ChangeComponentParameters, TModificationGroup.eModificationGroup_Components },
                    { TModificationKind.eModification_AddSystemDesignModule, TModificationGroup.eModificationGroup_SystemLevel },
                    { TModificationKind.eModification_RemoveSystemDesignModule, TModificationGroup.eModificationGroup_SystemLevel },
                    { TModificationKind.eModification_ChangeSystemDesignModuleProperties, TModificationGroup.eModificationGroup_SystemLevel },
                    { TModificationKind.eModification_AddSystemDesignModuleConnector, TModificationGroup.eModificationGroup_SystemLevel },
                    { TModificationKind.eModification_RemoveSystemDesignModuleConnector, TModificationGroup.eModificationGroup_SystemLevel },
                    { TModificationKind.eModification_ChangeSystemDesignModuleConnector, TModificationGroup.eModificationGroup_SystemLevel },
                    { TModificationKind.eModification_AddSystemDesignConnection, TModificationGroup.eModificationGroup_SystemLevel },
                    { TModificationKind.eModification_RemoveSystemDesignConnection, TModificationGroup.eModificationGroup_SystemLevel },
                    { TModificationKind.eModification_ChangeSystemDesignConnection, TModificationGroup.eModificationGroup_SystemLevel },
                    { TModificationKind.eModification_ChangeSystemDesignModuleFileName, TModificationGroup.eModificationGroup_SystemLevel },
                    { TModificationKind.eModification_ChangeSystemDesignFunctionalBlock, TModificationGroup.eModificationGroup_SystemLevel },
                    { TModificationKind.eModification_AddPin, TModificationGroup.eModificationGroup_Components },
                    { TModificationKind.eModification_RemovePin, TModificationGroup.eModificationGroup_Components },
                    { TModificationKind.eModification_AddSystemDesignPinToNet, TModificationGroup.eModificationGroup_SystemLevel },
                    { TModificationKind.eModification_RemoveSystemDesignPinFromNet, TModificationGroup.eModificationGroup_SystemLevel },
                    { TModificationKind.eModification_ChangeSystemDesignPinNetName, TModificationGroup.eModificationGroup_SystemLevel },
                    { TModificationKind.eModification_SystemDesignPinSwap, TModificationGroup.eModificationGroup_SystemLevel },
                    { TModificationKind.eModification_ChangeSystemDesignPhysicalConnection, TModificationGroup.eModificationGroup_SystemLevel },
                    { TModificationKind.eModification_AddSystemDesignPhysicalConnection, TModificationGroup.eModificationGroup_SystemLevel },
                    { TModificationKind.eModification_RemoveSystemDesignPhysicalConnection, TModificationGroup.eModificationGroup_SystemLevel },
                    { TModificationKind.eModification_ChangeSystemDesignPin, TModificationGroup.eModificationGroup_SystemLevel },
                    { TModificationKind.eModification_DifferentialPairClassAdd, TModificationGroup.eModificationGroup_Nets },
                    { TModificationKind.eModification_DifferentialPairClassRemove, TModificationGroup.eModificationGroup_Nets },
                    { TModificationKind.eModification_DifferentialPairClassChangeName, TModificationGroup.eModificationGroup_Nets },
                    { TModificationKind.eModification_DifferentialPairClassMemberAdd, TModificationGroup.eModificationGroup_Nets },
                    { TModificationKind.eModification_DifferentialPairClassMemberRemove, TModificationGroup.eModificationGroup_Nets },
                    { TModificationKind.eModification_ChangeComponentLocation, TModificationGroup.eModificationGroup_Components }
                });
        #endregion
        #region Public

        /// <summary>
        /// Written in hexadecimal and compiled into each caller as a plain int, so every comparison
        /// against it relies on this exact number.
        /// </summary>
        public const int cInvalidCellColor = 0x8080FF;

        /// <summary>
        /// Parameter names held as plain strings. An equality test against them matches only this
        /// exact spelling unless the caller compares case-insensitively.
        /// </summary>
        public const string cSystemParameter_Comment = "Comment";
        public const string cParameterName_IsNoERCActive = "IsNoERCActive";
        public const string cParameterName_ErrorKindSetToSuppress = "ErrorKindSetToSuppress";
        public const string cParameterName_ConnectionPairsToSuppress = "ConnectionPairsToSuppress";

        /// <summary>
        /// Declared as a char, not a string, so building text from it needs ToString() or
        /// concatenation.
        /// </summary>
        public const char cNullName = '?';
        /// <summary>
        /// Holds only a line feed. Environment.NewLine on Windows is a carriage return plus a line
        /// feed, so text joined with this constant uses bare line feeds on every platform.
        /// </summary>
        public const string cNewLine = "\n";
        public const string cNoExtraInformation = "";
        public const int  cNullLocation = -9999;

        /// <summary>
        /// More parameter names, kept as const strings like the ones above, so changing one means
        /// rebuilding every caller that uses it.
        /// </summary>
        public const string cParameterName_PartType = "PartType";
        public const string cParameterName_SheetPartFileName = "SheetPartFileName";
        public const string cParameterName_Designator = "Designator";

        // Design Parameters
        public const string cParamName_Context = "Context";
        /// <summary>
        /// Design parameter names, each spelled once here. The cParamValue_ constants mixed into
        /// this block are values, not names.
        /// </summary>
        public const string cParamName_Filename = "Filename";
        public const string cParamName_Kind = "Kind";
        public const string cParamName_LinkType = "LinkType";
        public const string cParamName_MakeSeparatedFolder = "MakeSeparatedFolder";
        public const string cParamName_Repository = "Repository";
        public const string cParamName_RepositoryFolder = "RepositoryFolder";
        public const string cParamName_SkipRepositoryFolder = "SkipRepositoryFolder";
        public const string cParamName_RevisionMode = "RevisionMode";
        public const string cParamName_StorageKind = "StorageKind";
        public const string cParamName_TargetFolder = "TargetFolder";
        /// <summary>
        /// cParamName_Template and cParamValue_Template have the same text, "Template", so a string
        /// test cannot tell them apart; only the constant's prefix does.
        /// </summary>
        public const string cParamName_Template = "Template";
        /// <summary>
        /// Managed and Project are two values in the same block; nothing in these constants ties
        /// either one to a particular parameter name.
        /// </summary>
        public const string cParamValue_Managed = "Managed";
        public const string cParamValue_Project = "Project";
        public const string cParamName_UseVersionControl = "UseVersionControl";
        public const string cParamName_UseSimpleSync = "UseSimpleSync";
        /// <summary>
        /// Another value among the names, like Managed and Project above.
        /// </summary>
        public const string cParamValue_StandaloneVCS = "StandaloneVCS";
        public const string cParamValue_Template = "Template";

        /// <summary>
        /// Matches the text .NET produces for true.ToString(), so a boolean written with ToString()
        /// compares equal to it with an ordinal comparison, and bool.Parse reads it back as true.
        /// </summary>
        public const string cParamValue_True = "True";

        /// <summary>
        /// Document class names, stored as const strings like the parameter names above.
        /// </summary>
        public const string cDocumentClass_SaveableDocument = "SaveableDocument";
        public const string cDocumentClass_ChangesParentDocumentOnSave = "ChangesParentDocumentOnSave";

        /// <summary>
        /// Labels only two compilation stages, worded as verbs, so eCompilationStage_Flattening
        /// reads "Flatten". Any other stage value makes the indexer throw KeyNotFoundException.
        /// </summary>
        public static readonly IReadOnlyDictionary<TCompilationStage, string> cCompilationStageStrings =
            new ReadOnlyDictionary<TCompilationStage, string>(
                new Dictionary<TCompilationStage, string>
                {
                    { TCompilationStage.eCompilationStage_Compiling,  "Compile"},
                    { TCompilationStage.eCompilationStage_Flattening, "Flatten" }
                });

        /// <summary>
        /// Maps each error level to an image index that goes up by one with each level: eInfo 6,
        /// eWarning 7, eError 8, eFatal 9.
        /// </summary>
        public static readonly IReadOnlyDictionary<TErrorLevel, int> cErrorLevelImages =
            new ReadOnlyDictionary<TErrorLevel, int>(
                new Dictionary<TErrorLevel, int>
                {
                    { TErrorLevel.eInfo,    6 },
                    { TErrorLevel.eWarning, 7 },
                    { TErrorLevel.eError,   8 },
                    { TErrorLevel.eFatal,   9 },
                });

        /// <summary>
        /// Uses the same four keys as cErrorLevelImages, with indices 71 to 74 in the same order,
        /// so eError reads 8 in that table and 73 in this one. The two tables are separate, and
        /// editing an index in one leaves the other as it was.
        /// </summary>
        public static readonly IReadOnlyDictionary<TErrorLevel, int> cErrorLevelMarkerImages =
            new ReadOnlyDictionary<TErrorLevel, int>(
                new Dictionary<TErrorLevel, int>
                {
                    { TErrorLevel.eInfo,     71 },
                    { TErrorLevel.eWarning,  72 },
                    { TErrorLevel.eError,    73 },
                    { TErrorLevel.eFatal,    74 },
                });

        /// <summary>
        /// eFatal reads "Fatal Error", eInfo reads "No Report", and the other two levels use their
        /// own name as the label.
        /// </summary>
        public static readonly IReadOnlyDictionary<TErrorLevel, string> cErrorLevelStrings =
            new ReadOnlyDictionary<TErrorLevel, string>(
                new Dictionary<TErrorLevel, string>
                {
                    { TErrorLevel.eInfo,    "No Report"},
                    { TErrorLevel.eWarning, "Warning" },
                    { TErrorLevel.eError,   "Error" },
                    { TErrorLevel.eFatal,   "Fatal Error" }
                });

        /// <summary>
        /// Each character is the first letter of the matching label in cErrorLevelStrings: eInfo
        /// gives 'N' from "No Report" and eFatal gives 'F' from "Fatal Error". Changing a label
        /// there does not change the character here.
        /// </summary>
        public static readonly IReadOnlyDictionary<TErrorLevel, char> cErrorLevelChars =
            new ReadOnlyDictionary<TErrorLevel, char>(
                new Dictionary<TErrorLevel, char>
                {
                    { TErrorLevel.eInfo,     'N'},
                    { TErrorLevel.eWarning,  'W' },
                    { TErrorLevel.eError,    'E' },
                    { TErrorLevel.eFatal,    'F' }
                });

        /// <summary>
        /// eBusKind_Unknown shows as "Undefined". The two ordered kinds are worded by which value
        /// comes first, so eBusKind_LowerOrder reads "Low value first" and eBusKind_HigherOrder
        /// reads "High value first".
        /// </summary>
        public static readonly IReadOnlyDictionary<TBusKind, string> cBusKindStrings =
            new ReadOnlyDictionary<TBusKind, string>(
                new Dictionary<TBusKind, string>
                {
                    { TBusKind.eBusKind_Unknown,        "Undefined"},
                    { TBusKind.eBusKind_LowerOrder,     "Low value first" },
                    { TBusKind.eBusKind_HigherOrder,    "High value first" },
                    { TBusKind.eBusKind_Generic,        "Generic" }
                });

        /// <summary>
        /// Upper-case type names for the four parameter kinds; eParameterKind_Float becomes
        /// "FLOAT". Any kind outside these four makes the indexer throw.
        /// </summary>
        public static readonly IReadOnlyDictionary<TParameterKind, string> cParameterKindStrings =
            new ReadOnlyDictionary<TParameterKind, string>(
                new Dictionary<TParameterKind, string>
                {
                    { TParameterKind.eParameterKind_String,     "STRING"  },
                    { TParameterKind.eParameterKind_Boolean,    "BOOLEAN" },
                    { TParameterKind.eParameterKind_Integer,    "INTEGER" },
                    { TParameterKind.eParameterKind_Float,      "FLOAT"   }
                });

        /// <summary>
        /// Labels the three differential pair net types by their enum names. Here
        /// eDiffPairNetType_Unknown reads "Unknown", while eBusKind_Unknown in the bus table reads
        /// "Undefined".
        /// </summary>
        public static readonly IReadOnlyDictionary<TDiffPairNetType, string> cDiffPairNetTypeString =
            new ReadOnlyDictionary<TDiffPairNetType, string>(
                new Dictionary<TDiffPairNetType, string>
                {
                    { TDiffPairNetType.eDiffPairNetType_Unknown,     "Unknown" },
                    { TDiffPairNetType.eDiffPairNetType_Positive,    "Positive"},
                    { TDiffPairNetType.eDiffPairNetType_Negative,    "Negative"}
                });
        #endregion
    }
}
