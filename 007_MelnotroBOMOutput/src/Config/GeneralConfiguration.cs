/*
 * Holds the general BOM output settings as 29 plain properties and moves them between an
 * IParameterList, another IGeneralConfiguration and a shared static default. ImportFrom reads each
 * property from its own key and falls back to the matching DefaultConfig value when the key is
 * absent. ExportTo writes every property back, and Assign copies them one by one. Adding a
 * property means touching the property list, ParamName, ImportFrom, ExportTo, Assign and
 * DefaultConfig together; missing one leaves that value unread, unwritten, uncopied or defaulted
 * to its type's zero value.
 */
using System;
using Melnotro.ActiveBOM;

namespace Melnotro.BOM.Output.Config
{
    /// <summary>
    /// BomOutputConfiguration and the extensions reach the parameter-list and copy contracts
    /// through AsExportable, AsImportable and AsCopyable, not by naming this class.
    /// </summary>
    internal sealed class GeneralConfiguration : IGeneralConfiguration, IExportableImportable<IParameterList>, ICopyable<IGeneralConfiguration>
    {
        /// <summary>
        /// Leaves every property at its language default (false, 0, null, the zero enum value). The
        /// property initializer in BomOutputConfiguration creates one this way before ImportFrom or
        /// Assign fills it.
        /// </summary>
        public GeneralConfiguration()
        {
        }

        public GeneralConfiguration(IGeneralConfiguration other)
        {
            Assign(other);
        }

        /// <summary>
        /// Each call returns a fresh copy of DefaultConfig. Every property is a value type or an
        /// immutable string, so editing the copy cannot change the shared default.
        /// </summary>
        public static IGeneralConfiguration Defaults => new GeneralConfiguration(DefaultConfig);

        /// <summary>
        /// These thirteen flags are read and written under keys of the same names; their defaults
        /// come from DefaultConfig, not from here.
        /// </summary>
        public Boolean  OpenExported                { get; set; }
        public Boolean  AddToProject                { get; set; }
        public Boolean  ReportBOMViolationsInMessages { get; set; }
        public Boolean  ForceFit                    { get; set; }
        public Boolean  NotFitted                   { get; set; }
        public Boolean  Database                    { get; set; }
        public Boolean  DatabasePriority            { get; set; }
        public Boolean  IncludePcbData              { get; set; }
        public Boolean  IncludeVaultData            { get; set; }
        public Boolean  IncludeCloudData            { get; set; }
        public Boolean  IncludeDocumentData         { get; set; }
        public Boolean  IncludeAlternatives         { get; set; }
        public Boolean  ShowExportOptions           { get; set; }
        /// <summary>
        /// The three Guid strings default to null, while TemplateFilename defaults to an empty
        /// string.
        /// </summary>
        public String   TemplateFilename            { get; set; }
        public String   TemplateVaultGuid           { get; set; }
        public String   TemplateItemGuid            { get; set; }
        public String   TemplateRevisionGuid        { get; set; }
        public BomReportMode BatchMode              { get; set; }
        /// <summary>
        /// Width and height default to 1200 and 710. They travel through the parameter list like
        /// any other Int32 and are not range-checked, so zero or negative stored values come back
        /// unchanged.
        /// </summary>
        public Int32    FormWidth                   { get; set; }
        public Int32    FormHeight                  { get; set; }
        /// <summary>
        /// Supplier settings default to a quantity of 1, automatic quantity and cached pricing off,
        /// and the currency code "USD".
        /// </summary>
        public Int32    SupplierProdQty             { get; set; }
        public Boolean  SupplierAutoQty             { get; set; }
        public Boolean  SupplierUseCachedPricing    { get; set; }
        public String   SupplierCurrency            { get; set; }
        /// <summary>
        /// Both counts default to 1 and, like every Int32 here, are taken as read without bounds
        /// checks.
        /// </summary>
        public Int32    SolutionsPerItem            { get; set; }
        public Int32    SuppliersPerSolution        { get; set; }
        public ActiveBomViewMode ViewType           { get; set; }
        public Boolean  UseDirectApi                { get; set; }
        /// <summary>
        /// Defaults to null, like the three template Guid strings.
        /// </summary>
        public String   BomSetName                  { get; set; }

        #region IExportableImportable implementation

        /// <summary>
        /// Each property is read with a typed Get whose fallback is the DefaultConfig value, so a
        /// missing key restores the default, not the current value. Example: importing a list that
        /// holds only FormWidth with 900 gives FormWidth 900, FormHeight 710, SupplierCurrency
        /// "USD" and ViewType Base, whatever the object held before.
        /// </summary>
        public void ImportFrom(IParameterList parameters)
        {
            OpenExported                = parameters.Get(ParamName.OpenExported, DefaultConfig.OpenExported);
            AddToProject                = parameters.Get(ParamName.AddToProject, DefaultConfig.AddToProject);
            ReportBOMViolationsInMessages = parameters.Get(ParamName.ReportBOMViolationsInMessages, DefaultConfig.ReportBOMViolationsInMessages);
            ForceFit                    = parameters.Get(ParamName.ForceFit, DefaultConfig.ForceFit);
            NotFitted                   = parameters.Get(ParamName.NotFitted, DefaultConfig.NotFitted);
            Database                    = parameters.Get(ParamName.Database, DefaultConfig.Database);
            DatabasePriority            = parameters.Get(ParamName.DatabasePriority, DefaultConfig.DatabasePriority);
            IncludePcbData              = parameters.Get(ParamName.IncludePcbData, DefaultConfig.IncludePcbData);
            IncludeVaultData            = parameters.Get(ParamName.IncludeVaultData, DefaultConfig.IncludeVaultData);
            IncludeCloudData            = parameters.Get(ParamName.IncludeCloudData, DefaultConfig.IncludeCloudData);
            IncludeDocumentData         = parameters.Get(ParamName.IncludeDocumentData, DefaultConfig.IncludeDocumentData);
            IncludeAlternatives         = parameters.Get(ParamName.IncludeAlternatives, DefaultConfig.IncludeAlternatives);
            ShowExportOptions           = parameters.Get(ParamName.ShowExportOptions, DefaultConfig.ShowExportOptions);
            TemplateFilename            = parameters.Get(ParamName.TemplateFilename, DefaultConfig.TemplateFilename);
            TemplateVaultGuid           = parameters.Get(ParamName.TemplateVaultGuid, DefaultConfig.TemplateVaultGuid);
            TemplateItemGuid            = parameters.Get(ParamName.TemplateItemGuid, DefaultConfig.TemplateItemGuid);
            TemplateRevisionGuid        = parameters.Get(ParamName.TemplateRevisionGuid, DefaultConfig.TemplateRevisionGuid);
            // The enum is read as an Int32 and cast. A C# cast does not check the number, so a
            // stored value outside BomReportMode's members becomes an undefined enum value, not an
            // error.
            BatchMode                   = (BomReportMode)parameters.Get(ParamName.BatchMode, (Int32)DefaultConfig.BatchMode);
            FormWidth                   = parameters.Get(ParamName.FormWidth, DefaultConfig.FormWidth);
            FormHeight                  = parameters.Get(ParamName.FormHeight, DefaultConfig.FormHeight);
            SupplierProdQty             = parameters.Get(ParamName.SupplierProdQty, DefaultConfig.SupplierProdQty);
            SupplierAutoQty             = parameters.Get(ParamName.SupplierAutoQty, DefaultConfig.SupplierAutoQty);
            SupplierUseCachedPricing    = parameters.Get(ParamName.SupplierUseCachedPricing, DefaultConfig.SupplierUseCachedPricing);
            SupplierCurrency            = parameters.Get(ParamName.SupplierCurrency, DefaultConfig.SupplierCurrency);
            SolutionsPerItem            = parameters.Get(ParamName.SolutionsPerItem, DefaultConfig.SolutionsPerItem);
            SuppliersPerSolution        = parameters.Get(ParamName.SuppliersPerSolution, DefaultConfig.SuppliersPerSolution);
            // Uses the same Int32 round trip as BatchMode, with ActiveBomViewMode.Base as the
            // fallback.
            ViewType                    = (ActiveBomViewMode)parameters.Get(ParamName.ViewType, (Int32)DefaultConfig.ViewType);
            UseDirectApi                = parameters.Get(ParamName.UseDirectApi, DefaultConfig.UseDirectApi);
            BomSetName                  = parameters.Get(ParamName.BomSetName, DefaultConfig.BomSetName);
        }

        /// <summary>
        /// Writes all 29 keys every time without checking for null or empty values, so a later
        /// ImportFrom of this list reads back stored values instead of defaults.
        /// </summary>
        public void ExportTo(IParameterList parameters)
        {
            parameters.Set(ParamName.OpenExported, OpenExported);
            parameters.Set(ParamName.AddToProject, AddToProject);
            parameters.Set(ParamName.ReportBOMViolationsInMessages, ReportBOMViolationsInMessages);
            parameters.Set(ParamName.ForceFit, ForceFit);
            parameters.Set(ParamName.NotFitted, NotFitted);
            parameters.Set(ParamName.Database, Database);
            parameters.Set(ParamName.DatabasePriority, DatabasePriority);
            parameters.Set(ParamName.IncludePcbData, IncludePcbData);
            parameters.Set(ParamName.IncludeVaultData, IncludeVaultData);
            parameters.Set(ParamName.IncludeCloudData, IncludeCloudData);
            parameters.Set(ParamName.IncludeDocumentData, IncludeDocumentData);
            parameters.Set(ParamName.IncludeAlternatives, IncludeAlternatives);
            parameters.Set(ParamName.ShowExportOptions, ShowExportOptions);
            parameters.Set(ParamName.TemplateFilename, TemplateFilename);
            parameters.Set(ParamName.TemplateVaultGuid, TemplateVaultGuid);
            parameters.Set(ParamName.TemplateItemGuid, TemplateItemGuid);
            parameters.Set(ParamName.TemplateRevisionGuid, TemplateRevisionGuid);
            // Enums are written as their Int32 values to match the casts in ImportFrom;
            // renumbering either enum changes what stored lists mean.
            parameters.Set(ParamName.BatchMode, (Int32)BatchMode);
            parameters.Set(ParamName.FormWidth, FormWidth);
            parameters.Set(ParamName.FormHeight, FormHeight);
            parameters.Set(ParamName.SupplierProdQty, SupplierProdQty);
            parameters.Set(ParamName.SupplierAutoQty, SupplierAutoQty);
            parameters.Set(ParamName.SupplierUseCachedPricing, SupplierUseCachedPricing);
            parameters.Set(ParamName.SupplierCurrency, SupplierCurrency);
            parameters.Set(ParamName.SolutionsPerItem, SolutionsPerItem);
            parameters.Set(ParamName.SuppliersPerSolution, SuppliersPerSolution);
            parameters.Set(ParamName.ViewType, (Int32)ViewType);
            parameters.Set(ParamName.UseDirectApi, UseDirectApi);
            parameters.Set(ParamName.BomSetName, BomSetName);
        }

        #endregion

        #region ICopyable implementation

        /// <summary>
        /// Copies all 29 properties, so other must not be null. Strings are shared references,
        /// which is harmless because strings are immutable.
        /// </summary>
        public void Assign(IGeneralConfiguration other)
        {
            OpenExported                = other.OpenExported;
            AddToProject                = other.AddToProject;
            ReportBOMViolationsInMessages = other.ReportBOMViolationsInMessages;
            ForceFit                    = other.ForceFit;
            NotFitted                   = other.NotFitted;
            Database                    = other.Database;
            DatabasePriority            = other.DatabasePriority;
            IncludePcbData              = other.IncludePcbData;
            IncludeVaultData            = other.IncludeVaultData;
            IncludeCloudData            = other.IncludeCloudData;
            IncludeDocumentData         = other.IncludeDocumentData;
            IncludeAlternatives         = other.IncludeAlternatives;
            ShowExportOptions           = other.ShowExportOptions;
            TemplateFilename            = other.TemplateFilename;
            TemplateVaultGuid           = other.TemplateVaultGuid;
            TemplateItemGuid            = other.TemplateItemGuid;
            TemplateRevisionGuid        = other.TemplateRevisionGuid;
            BatchMode                   = other.BatchMode;
            FormWidth                   = other.FormWidth;
            FormHeight                  = other.FormHeight;
            SupplierProdQty             = other.SupplierProdQty;
            SupplierAutoQty             = other.SupplierAutoQty;
            SupplierUseCachedPricing    = other.SupplierUseCachedPricing;
            SupplierCurrency            = other.SupplierCurrency;
            SolutionsPerItem            = other.SolutionsPerItem;
            SuppliersPerSolution        = other.SuppliersPerSolution;
            ViewType                    = other.ViewType;
            UseDirectApi                = other.UseDirectApi;
            BomSetName                  = other.BomSetName;
        }

        /// <summary>
        /// CopyFrom is Assign under the ICopyable name. CopyTo runs the same copy the other way
        /// through the destination's AsCopyable().Assign, so the destination's own copying rules
        /// apply.
        /// </summary>
        public void CopyFrom(IGeneralConfiguration source)
        {
            Assign(source);
        }

        public void CopyTo(IGeneralConfiguration destination)
        {
            destination.AsCopyable().Assign(this);
        }

        #endregion

        /// <summary>
        /// Built with the parameterless constructor and an object initializer, not ImportFrom,
        /// because ImportFrom reads DefaultConfig and would hit a null reference while this
        /// initializer runs. Only IncludeDocumentData and ShowExportOptions start true; every other
        /// flag is false.
        /// </summary>
        static IGeneralConfiguration DefaultConfig { get; } = new GeneralConfiguration
        {
            OpenExported                = false,
            AddToProject                = false,
            ReportBOMViolationsInMessages = false,
            ForceFit                    = false,
            NotFitted                   = false,
            Database                    = false,
            DatabasePriority            = false,
            IncludePcbData              = false,
            IncludeVaultData            = false,
            IncludeCloudData            = false,
            IncludeDocumentData         = true,
            IncludeAlternatives         = false,
            ShowExportOptions           = true,
            TemplateFilename            = "",
            TemplateVaultGuid           = null,
            TemplateItemGuid            = null,
            TemplateRevisionGuid        = null,
            BatchMode                   = BomReportMode.Project,
            FormWidth                   = 1200,
            FormHeight                  = 710,
            SupplierProdQty             = 1,
            SupplierAutoQty             = false,
            SupplierUseCachedPricing    = false,
            SupplierCurrency            = "USD",
            SolutionsPerItem            = 1,
            SuppliersPerSolution        = 1,
            ViewType                    = ActiveBomViewMode.Base,
            UseDirectApi                = false,
            BomSetName                  = null
        };

        /// <summary>
        /// Each key matches its property name. Changing a string here orphans values already stored
        /// under the old key, and ImportFrom then replaces them with defaults.
        /// </summary>
        private static class ParamName
        {
            public const String OpenExported = "OpenExported";
            public const String AddToProject = "AddToProject";
            public const String ReportBOMViolationsInMessages = "ReportBOMViolationsInMessages";
            public const String ForceFit = "ForceFit";
            public const String NotFitted = "NotFitted";
            public const String Database = "Database";
            public const String DatabasePriority = "DatabasePriority";
            public const String IncludePcbData = "IncludePcbData";
            public const String IncludeVaultData = "IncludeVaultData";
            public const String IncludeCloudData = "IncludeCloudData";
            public const String IncludeDocumentData = "IncludeDocumentData";
            public const String IncludeAlternatives = "IncludeAlternatives";
            public const String ShowExportOptions = "ShowExportOptions";
            public const String TemplateFilename = "TemplateFilename";
            public const String TemplateVaultGuid = "TemplateVaultGuid";
            public const String TemplateItemGuid = "TemplateItemGuid";
            public const String TemplateRevisionGuid = "TemplateRevisionGuid";
            public const String BatchMode = "BatchMode";
            public const String FormWidth = "FormWidth";
            public const String FormHeight = "FormHeight";
            public const String SupplierProdQty = "SupplierProdQty";
            public const String SupplierAutoQty = "SupplierAutoQty";
            public const String SupplierUseCachedPricing = "SupplierUseCachedPricing";
            public const String SupplierCurrency = "SupplierCurrency";
            public const String SolutionsPerItem = "SolutionsPerItem";
            public const String SuppliersPerSolution = "SuppliersPerSolution";
            public const String ViewType = "ViewType";
            public const String UseDirectApi = "UseDirectApi";
            public const String BomSetName = "BomSetName";
        }
    }
}
