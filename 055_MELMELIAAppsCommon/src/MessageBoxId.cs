/*
 * Defines a catalogue of optional prompts and warnings. Each entry carries a name, a description,
 * a category and the apps that show it. Every public static property builds a fresh instance each
 * time it is read. `All` finds those properties by reflection, and `GetAllForApp` filters them by
 * app. Equality and hashing depend only on `Name`, so separately built instances of the same entry
 * are interchangeable as keys and in comparisons.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MELMELIA.Common;

namespace MELMELIA.AppsCommon
{
    /// <summary>
    /// Instances are compared by `Name` alone, so two entries that share a name but differ in
    /// description, category or apps count as the same prompt.
    /// </summary>
    public class MessageBoxId : IEquatable<MessageBoxId>
    {
        /// <summary>
        /// Shared category labels for grouping entries. Grouping depends on exact, case-sensitive
        /// text, so a literal elsewhere with the same characters lands in the same group as the
        /// constant.
        /// </summary>
        private const string CategoryNone = "";
        private const string CategoryProjects = "Projects";
        private const string CategoryFaultDictionary = "Fault Dictionary";
        private const string CategoryBsdlFiles = "BSDL Files";
        private const string CategoryTestResetSequences = "Test Reset Sequences";
        private const string CategoryUpdates = "Updates";
        private const string CategoryBomData = "BOM Data";
        private const string CategoryDeviceCategorisation = "Device Categorisation";
        private const string CategoryTestList = "Test List";
        private const string CategoryPcolaSoq = "PCOLA/SOQ";
        private const string CategoryXJEase = "XJEase Code";
        private const string CategoryLogFileViewer = "Log File Viewer";
        private const string CategoryVariants = "Variants";

        /// <summary>
        /// The sole identity key: `Equals`, `GetHashCode` and `ToString` all read it. Renaming an
        /// entry's name string makes it a different prompt to anything keyed by the old one.
        /// </summary>
        public string Name { get; }

        public string Description { get; }

        public string Category { get; }

        /// <summary>
        /// Holds the `params` array exactly as passed. An entry built with no apps has an empty
        /// array, so `GetAllForApp` never returns it.
        /// </summary>
        public IReadOnlyCollection<AppId> Apps { get; }

        /// <summary>
        /// Stores the arguments without validation or copying. Every static property below goes
        /// through here with a literal name that matches the property name.
        /// </summary>
        public MessageBoxId(string name, string description, string category, params AppId[] apps)
        {
            Name = name;
            Description = description;
            Category = category;
            Apps = apps;
        }

        /// <summary>
        /// A null `other` makes `other?.Name` null, so the result is false unless this `Name` is
        /// also null. For example, two separate reads of `MultipleProjects` are equal because both
        /// names are "MultipleProjects", even though they are different objects.
        /// </summary>
        public bool Equals(MessageBoxId other)
        {
            return Name == other?.Name;
        }

        /// <summary>
        /// `as` turns a non-`MessageBoxId` argument into null, which then follows the null path of
        /// the typed `Equals`.
        /// </summary>
        public override bool Equals(object obj)
        {
            return Equals(obj as MessageBoxId);
        }

        /// <summary>
        /// Hashes only `Name`, which keeps equal ids in the same hash bucket. `Name` must be
        /// non-null here, because calling `GetHashCode` on a null string throws.
        /// </summary>
        public override int GetHashCode()
        {
            return Name.GetHashCode();
        }

        /// <summary>
        /// Returns the identity key, so formatted or logged ids show the name rather than the
        /// description.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }

        /// <summary>
        /// Reflects over public static properties and keeps those whose declared type is exactly
        /// `MessageBoxId`. `All` itself is typed `IEnumerable&lt;MessageBoxId&gt;`, so it excludes
        /// itself. Adding a new entry only needs a new public static property; no list must be
        /// updated.
        /// </summary>
        public static IEnumerable<MessageBoxId> All
        {
            // The query is lazy: each enumeration re-runs reflection and calls every getter, which
            // yields new instances each time. `GetProperties` does not promise any particular
            // order, so callers should not rely on the sequence.
            get => typeof(MessageBoxId).GetProperties(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public).
                Where(p => p.PropertyType == typeof(MessageBoxId)).
                Select(p => (MessageBoxId)p.GetValue(null));
        }

        /// <summary>
        /// Matches on membership in `Apps`, so the order apps were listed in does not matter. For
        /// example, `AppId.XJRun` matches `MissingTMSReset`, `ApplyPower`, `SaveMapping`,
        /// `PromptAddToLibrary` and the other entries that list it.
        /// </summary>
        public static IEnumerable<MessageBoxId> GetAllForApp(AppId app)
        {
            return All.Where(i => i.Apps.Contains(app));
        }

        /// <summary>
        /// Each read constructs a new object, so comparing with `==` would test reference identity
        /// and fail. Use `Equals` or a hashed collection instead.
        /// </summary>
        public static MessageBoxId MultipleProjects
        {
            get => new MessageBoxId("MultipleProjects", "Prompt before saving multiple projects in one directory", CategoryProjects, AppId.XJAnalyser, AppId.XJMulti);
        }

        public static MessageBoxId ExistingXJEFile
        {
            get => new MessageBoxId("ExistingXJEFile", "Prompt before creating new project which will overwrite an existing .xje file", CategoryProjects, AppId.XJAnalyser, AppId.XJMulti);
        }

        public static MessageBoxId AddToBSDLLibrary
        {
            // Lists `XJMulti` before `XJAnalyser`, the reverse of the entries above. This makes no
            // difference to `GetAllForApp`.
            get => new MessageBoxId("AddToBSDLLibrary", "Prompt to add new BSDL files to the BSDL library", CategoryBsdlFiles, AppId.XJMulti, AppId.XJAnalyser);
        }

        public static MessageBoxId CopyBSDLLibraryFile
        {
            get => new MessageBoxId("CopyBSDLLibraryFile", "Prompt to copy the BSDL files from the library", CategoryBsdlFiles, AppId.XJMulti);
        }

        public static MessageBoxId CopyMcdBsdlFiles
        {
            get => new MessageBoxId("CopyMcdBsdlFiles", "Prompt to copy the BSDL files referenced in a .mcd file when importing", CategoryBsdlFiles, AppId.XJMulti);
        }

        public static MessageBoxId ResetExplorerNavigation
        {
            // Uses a literal category with no matching constant. It forms its own group purely by
            // its text.
            get => new MessageBoxId("ResetExplorerNavigation", "Prompt to clear the navigation path in Explorer", "Explorer", AppId.XJMulti);
        }

        public static MessageBoxId MissingTMSReset
        {
            // Shared by two apps, so `GetAllForApp` returns it for either `XJMulti` or `XJRun`.
            get => new MessageBoxId("MissingTMSReset", "Prompt to automatically append TMS reset if there is no TMS reset in the Test Reset Sequence", CategoryTestResetSequences, AppId.XJMulti, AppId.XJRun);
        }

        public static MessageBoxId MissingValidate
        {
            get => new MessageBoxId("MissingValidate", "Prompt before applying changes if a subchain reset sequence doesn't have a Validate step", CategoryTestResetSequences, AppId.XJMulti);
        }

        public static MessageBoxId UpdateAvailable
        {
            get => new MessageBoxId("UpdateAvailable", "Prompt at startup if there is an updated version of MELMELIA available", CategoryUpdates, AppId.XJMulti);
        }

        public static MessageBoxId ExtractBOMValue
        {
            get => new MessageBoxId("ExtractBOMValue", "Prompt when calculating final BOM data to whether BOM values should be extracted", CategoryBomData, AppId.XJMulti);
        }

        public static MessageBoxId UpdateXJPackFile
        {
            get => new MessageBoxId("UpdateXJPackFile", "Prompt to update XJPack file when closing the project", CategoryProjects, AppId.XJMulti);
        }

        public static MessageBoxId SuggestCategorisation
        {
            get => new MessageBoxId("SuggestCategorisation", "Prompt when suggesting device categorisation if test devices have not been configured", CategoryDeviceCategorisation, AppId.XJMulti);
        }

        public static MessageBoxId ShowNotesForIgnoreDevices
        {
            get => new MessageBoxId("ShowNotesForIgnoreDevices", "Prompt to add notes when categorising an uncategorised device as ignored or excluded", CategoryDeviceCategorisation, AppId.XJMulti);
        }

        public static MessageBoxId AssignPowerGround
        {
            get => new MessageBoxId("AssignPowerGround", "Prompt to assign power and ground nets before suggesting JTAG chains", CategoryDeviceCategorisation, AppId.XJMulti);
        }

        public static MessageBoxId InterBoardConnections
        {
            get => new MessageBoxId("InterBoardConnections", "Prompt to add inter-board connections where necessary before suggesting JTAG chains", CategoryDeviceCategorisation, AppId.XJMulti);
        }

        public static MessageBoxId SaveProjectSettings
        {
            // Shown by `XJControl` and `XJDTest`, not by `XJMulti`.
            get => new MessageBoxId("SaveProjectSettings", "Prompt before saving project settings", CategoryProjects, AppId.XJControl, AppId.XJDTest);
        }

        public static MessageBoxId SaveDatabaseChanges
        {
            // Uses `CategoryNone`, as do several later entries, so they all share one category
            // value.
            get => new MessageBoxId("SaveDatabaseChanges", "Prompt before saving user database changes", CategoryNone, AppId.XJControl, AppId.XJDTest);
        }

        public static MessageBoxId ResetCounters
        {
            get => new MessageBoxId("ResetCounters", "Prompt before resetting counters", CategoryNone, AppId.XJControl);
        }

        public static MessageBoxId ApplyPower
        {
            // One of the entries listed only for `XJRun`, so only that app's filter includes it.
            get => new MessageBoxId("ApplyPower", "Prompt before accessing hardware whilst applying power from the USB", CategoryNone, AppId.XJRun);
        }

        public static MessageBoxId SaveMapping
        {
            get => new MessageBoxId("SaveMapping", "Prompt to save pin mapping to file on application close", CategoryNone, AppId.XJRun);
        }

        public static MessageBoxId PromptAddToLibrary
        {
            get => new MessageBoxId("PromptAddToLibrary", "Prompt to add BSDL file to library once it has been used", CategoryBsdlFiles, AppId.XJRun);
        }

        public static MessageBoxId DebugConnectionTestSettingsMoved
        {
            get => new MessageBoxId("DebugConnectionTestSettingsMoved", "Prompt when moving Debug Connection Test settings from the preamble to the project file", CategoryProjects, AppId.XJMulti);
        }

        public static MessageBoxId CreateGlobalsWhenMissing
        {
            get => new MessageBoxId("CreateGlobalsWhenMissing", "Prompt to create standard additional code files when opening a project created by XJAnalyser", CategoryProjects, AppId.XJMulti);
        }

        public static MessageBoxId SendInternalCompilerErrorReport
        {
            get => new MessageBoxId("SendInternalCompilerErrorReport", "Prompt to send a report to MELMELIA if the XJEase compiler encounters an internal error", CategoryXJEase, AppId.XJMulti);
        }

        public static MessageBoxId KeepWarningsWindowOpen
        {
            // This and the next entry share the literal category "Windows", so they group
            // together.
            get => new MessageBoxId("KeepWarningsWindowOpen", "Warn when closing the Warnings Pane", "Windows", AppId.XJMulti);
        }

        public static MessageBoxId KeepErrorsWindowOpen
        {
            get => new MessageBoxId("KeepErrorsWindowOpen", "Warn when closing the Errors Pane", "Windows", AppId.XJMulti);
        }

        public static MessageBoxId OpenXJPackZipExportFileDirectory
        {
            get => new MessageBoxId("OpenXJPackZipExportFileDirectory", "Prompt to open XJPack/Zip file directory after successful export", CategoryProjects, AppId.XJMulti);
        }

        public static MessageBoxId AddXJLink2Connection
        {
            // The literal "Connections" is used only here, so this entry sits alone in its
            // category.
            get => new MessageBoxId("AddXJLink2Connection", "Warn when adding a connection involving the XJLink2", "Connections", AppId.XJMulti);
        }

        public static MessageBoxId SetTestParametersImmediately
        {
            get => new MessageBoxId("SetTestParametersImmediately", "Prompt to set parameters immediately when adding a test that requires them", CategoryTestList, AppId.XJMulti);
        }

        public static MessageBoxId AutoTestList
        {
            get => new MessageBoxId("AutoTestList", "Prompt before automatically adding tests when categorising a test device", CategoryDeviceCategorisation, AppId.XJMulti);
        }

        public static MessageBoxId SaveBeforeRun
        {
            get => new MessageBoxId("SaveBeforeRun", "Prompt to save project before running tests", CategoryProjects, AppId.XJMulti);
        }

        public static MessageBoxId EditUnfittedRules
        {
            get => new MessageBoxId("EditUnfittedRules", "Prompt to review current methods for suggesting devices for the unfitted category", CategoryDeviceCategorisation, AppId.XJMulti);
        }

        public static MessageBoxId ConvertCompressedNetlist
        {
            get => new MessageBoxId("ConvertCompressedNetlist", "Prompt to convert highly compressed ODB++ netlist to a Zip file", CategoryProjects, AppId.XJMulti);
        }

        public static MessageBoxId OpenTestCoverageReportExportFileDirectory
        {
            // "Test Coverage" is also a one-off literal category.
            get => new MessageBoxId("OpenTestCoverageReportExportFileDirectory", "Prompt to open the file directory after successfully exporting a test coverage report", "Test Coverage", AppId.XJMulti);
        }

        public static MessageBoxId BomFieldAlreadyAssigned
        {
            get => new MessageBoxId("BomFieldAlreadyAssigned", "Prompt to overwrite BOM field assigned from a different source", CategoryBomData, AppId.XJMulti);
        }

        public static MessageBoxId CloseLayoutViewersWhenSavingPackFile
        {
            get => new MessageBoxId("CloseLayoutViewersWhenSavingPackFile", "Prompt to close Layout Viewers when saving a project", CategoryProjects, AppId.XJControl, AppId.XJDTest);
        }

        public static MessageBoxId RemovingPcolaDevice
        {
            get => new MessageBoxId("RemovingPcolaDevice", "Prompt when removing a device from a PCOLA/SOQ group", CategoryPcolaSoq, AppId.XJMulti);
        }

        public static MessageBoxId RemovingPcolaSoqGroup
        {
            get => new MessageBoxId("RemovingPcolaSoqGroup", "Prompt when deleting a PCOLA/SOQ group", CategoryPcolaSoq, AppId.XJMulti);
        }

        public static MessageBoxId DuplicatePcolaSoqDeviceWarning
        {
            get => new MessageBoxId("DuplicatePcolaSoqDeviceWarning", "Prompt when a duplicate device is added in PCOLA/SOQ", CategoryPcolaSoq, AppId.XJMulti);
        }

        public static MessageBoxId ImportBomFromNetlist
        {
            get => new MessageBoxId("ImportBomFromNetlist", "Prompt when BOM information has been found in the netlist", CategoryBomData, AppId.XJMulti);
        }

        public static MessageBoxId WarnChangingPinMapWithResetSequences
        {
            // Lists `XJRun` first and `XJMulti` second. Membership, not order, decides filtering.
            get => new MessageBoxId("WarnChangingPinMapWithResetSequences", "Warn when a change to a pin mapping would result in the Test Reset Sequence being cleared", CategoryTestResetSequences, AppId.XJRun, AppId.XJMulti);
        }

        public static MessageBoxId WarnChangingChangingVariableType
        {
            // This and the following entry share the literal "Test Device Files". The two property
            // names repeat "Changing", and that text is what the names and `Equals` compare.
            get => new MessageBoxId("WarnChangingChangingVariableType", "Warn that changing a variable type may remove any currently configured values for the variable", "Test Device Files", AppId.XJMulti);
        }

        public static MessageBoxId WarnChangingChangingVariableName
        {
            get => new MessageBoxId("WarnChangingChangingVariableName", "Warn that changing a variable name will remove any currently configured values for the variable", "Test Device Files", AppId.XJMulti);
        }

        public static MessageBoxId BuildingLibraryWithNewFiles
        {
            // The only entry listed solely for `XJTEase`, so it is all that filter returns from
            // this catalogue.
            get => new MessageBoxId("BuildingLibraryWithNewFiles", "Warn that any \"New\" files will not be included in the built library", CategoryNone, AppId.XJTEase);
        }

        public static MessageBoxId GotoDefinitionKeyword
        {
            get => new MessageBoxId("GotoDefinitionKeyword", "Prompt to open help topics when attempting to find the definition of an XJEase keyword", CategoryXJEase, AppId.XJMulti);
        }

        public static MessageBoxId GotoBus
        {
            get => new MessageBoxId("GotoBus", "Prompt to go to a device file's busses when attempting to find the definition of a bus", CategoryXJEase, AppId.XJMulti);
        }

        public static MessageBoxId GotoConfigVariable
        {
            get => new MessageBoxId("GotoConfigVariable", "Prompt to go to a device file's configuration variables when attempting to find the definition of a configuration variable", CategoryXJEase, AppId.XJMulti);
        }

        public static MessageBoxId SaveBeforeOpenVariants
        {
            get => new MessageBoxId("SaveBeforeOpenVariants", "Prompt to save root project changes before opening a variant", CategoryProjects, AppId.XJMulti);
        }

        public static MessageBoxId OverrideUserSettingsPathSetting
        {
            // Lists ten apps, so `GetAllForApp` returns it for each of them.
            get => new MessageBoxId("OverrideUserSettingsPathSetting", "Prompt to override and incorrect UserSettingsPath from entry in Config.ini", CategoryNone, AppId.XJMulti, AppId.XJAnalyser, AppId.XJControl, AppId.XJDTest, AppId.XJEase, AppId.XJLink, AppId.XJPlan, AppId.XJRun, AppId.XJTEase, AppId.XJtract);
        }

        public static MessageBoxId DeselectProfilesForVariant
        {
            get => new MessageBoxId("DeselectProfilesForVariant", "Prompt to deselect any profiles using a JTAG device which has been varied to Unfitted", CategoryProjects, AppId.XJMulti);
        }

        public static MessageBoxId WarnCancellingVariationChanges
        {
            get => new MessageBoxId("WarnCancellingVariationChanges", "Warn when cancelling the Vary Devices dialog that any outstanding variation changes will be lost", CategoryVariants, AppId.XJMulti);
        }

        public static MessageBoxId WarnCancelSubchainDiagnosticChanges
        {
            // Passes the literal "Test Reset Sequences" instead of the constant. The text is
            // identical, so it groups with the entries that use `CategoryTestResetSequences`.
            get => new MessageBoxId("WarnCancelSubchainDiagnosticChanges", "Warn when cancelling the JTAG Subchain Diagnostic form that any outstanding changes will be lost", "Test Reset Sequences", AppId.XJMulti);
        }

        public static MessageBoxId AutoPopulateUnconnectedPins
        {
            get => new MessageBoxId("AutoPopulateUnconnectedPins", "Warn before populating test vector values using the unconnected pin settings", CategoryProjects, AppId.XJMulti);
        }

        public static MessageBoxId ConfirmResetDefaultJTAGMappings
        {
            // Uses `CategoryNone`, like the other uncategorised entries.
            get => new MessageBoxId("ConfirmResetDefaultJTAGMappings", "Confirm resetting default JTAG mappings to the gold standard",CategoryNone, AppId.XJMulti);
        }

        public static MessageBoxId ConfirmCloseProfileWithScriptDefinedUnitConfiguration
        {
            // Listed only for `XJRun`, under `CategoryProjects`. It is the last property
            // reflection will find, but `All` does not guarantee to return it last.
            get => new MessageBoxId("ConfirmCloseProfileWithScriptDefinedUnitConfiguration", "Confirm closing profile when script defines a test unit's configuration", CategoryProjects, AppId.XJRun);
        }

    }
}
