using System.ComponentModel;

namespace LibraryMigrator.Contracts
{
    /// <summary>
    /// What a migrated library holds: components (with their models) or models only. The other
    /// names are the ones callers use for the same two kinds.
    /// </summary>
    public enum TLibraryKind
    {
        Component = 0,
        ModelLibrary = 1,
        JalnotecLibrary = 2,

        Normal = Component,
        tlkSource = Component,
        ltIntegrated = Component,
        lkProject = Component,
        DatabaseLibrary = Component,
        EcadLibrary = Component,

        tlkTarget = ModelLibrary,
        ltIntLibInfo = ModelLibrary,
        SchematicFile = ModelLibrary,
        LIBKIND_PCBMODEL = ModelLibrary,
    }

    /// <summary>
    /// Kinds of vault items a library migrates into.
    /// </summary>
    public enum EntityType
    {
        Component = 0,
        ComponentTemplate = 1,
        Symbol = 2,
        Footprint = 3,
        Simulation = 4,

        ceComponent = Component,
        ceComponentTemplate = ComponentTemplate,
        Template = ComponentTemplate,
        ceSchematicSymbol = Symbol,
        Schematic = Symbol,
        cePcbComponent = Footprint,
        PCB = Footprint,
        ceSimulationModel = Simulation,
    }

    /// <summary>
    /// Where a setting value or a parameter mapping comes from.
    /// </summary>
    public enum DataSource
    {
        None = 0,
        System = 1,
        Standard = 2,
        Template = 3,
        Copy = 4,
        ItemFolder = 5,
        Server = 6,
        Table = 7,

        ComponentTemplate = Template,
        Melnotro = System,
    }

    /// <summary>
    /// How a library's components get their component template.
    /// </summary>
    public enum ComponentTemplateAction
    {
        None = 0,
        AssignComponentTypeBasedSuitableComponentTemplate = 1,
        AssignGlobalComponentTemplate = 2,
        SelectFolderForComponentType = 3,
        Library = 4,
        CreateAndAssignNew = 5,
        UseBlankComponent = 6,
        Skip = 7,
        SearchLibrary = 8,
        SetComponentTemplateFromSourceLibrary = 9,

        MatchComponentType = AssignComponentTypeBasedSuitableComponentTemplate,
        ServerTemplate = AssignGlobalComponentTemplate,
        LibraryComponentTemplate = AssignGlobalComponentTemplate,
        UseLibrary = Library,
        New = CreateAndAssignNew,
        AutoGenerateTemplate = CreateAndAssignNew,
    }

    /// <summary>
    /// Where a library's current settings come from.
    /// </summary>
    public enum SettingsKind
    {
        Default = 0,
        Custom = 1,
        Json = 2,
    }

    /// <summary>
    /// The kind of object the migrator's properties panel shows.
    /// </summary>
    public enum LibraryMigratorEntityId
    {
        None = 0,
        Library = 1,
    }
}

namespace LibraryMigrator.Contracts.Violations
{
    /// <summary>
    /// Severity, in rising order; Ok (no violation) is zero.
    /// </summary>
    public enum ViolationLevel
    {
        [Description("None")] None = 0,
        [Description("Info")] Info = 1,
        [Description("Warning")] Warning = 2,
        [Description("Error")] Error = 3,
        [Description("Fatal Error")] Fatal = 4,

        Ok = None,
        vlError = Error,
        Critical = Fatal,
        vlCritical = Fatal,
    }

    public enum ViolationKind
    {
        Custom = 0,
        LibrarySettingsError,
        LibraryParameterMappingIsInvalid,
        PartChoiceMappingIsInvalid,
        IsDuplicated,
        TemplateNotFound,
        TemplateHasErrors,
        TemplatePriorityLibraryHasErrors,
        TypeIsUndefined,
        ParameterValueIsEmpty,
        WrongParameterValue,
        PinMappingNotSupported,
        SimulationParametersSkipped,
        DatasheetNotFound,
        FootprintNotFound,
        ComponentSymbolNotFound,
        ComponentHasNoModels,
        ComponentHRIDIsEmpty,
        ComponentHRIDIsDuplicated,
        ComponentHRIDIsAlreadyReleased,
        ComponentRequiredParameterValueIsEmpty,
        ComponentSimulationFileNotFound,
        ComponentIsDuplicatedByParameter,
        ComponentIsDuplicatedByPartNumber,

        LibraryPartChoiceMappingIsInvalid = PartChoiceMappingIsInvalid,
        ComponentTemplateIsDuplicated = IsDuplicated,
        ComponentIsDuplicatedByPartChoice = ComponentIsDuplicatedByPartNumber,
        ComponentTypeIsUndefined = TypeIsUndefined,
        ComponentPinMappingNotSupported = PinMappingNotSupported,
        ComponentSimulationParametersSkipped = SimulationParametersSkipped,
    }
}
