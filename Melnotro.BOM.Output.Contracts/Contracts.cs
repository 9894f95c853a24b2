using System.Collections.Generic;
using Melnotro.ActiveBOM;
using Melnotro.ActiveBOM.Options;
using Melnotro.BOM.Options;
using RT_Workspace;

namespace Melnotro.BOM.Output
{
    /// <summary>Where the BOM of an output comes from.</summary>
    public enum BomDataSource
    {
        Project,
        Document,
    }

    /// <summary>
    /// An output generator of an output job: the BOM it is made from and the files it writes.
    /// </summary>
    public interface IBaseOutputGenerator
    {
        BomDataSource DataSource { get; }
        string DocumentPath { get; }
        IProject Project { get; }
        IProjectVariant ProjectVariant { get; }
        IDocument Document { get; }
        IDocument PcbDocument { get; }

        IBomManager GetBomManager();
        IEnumerable<string> GetOutputFileNames();
        string GetOutputFileExtension();
        string[] GenerateOutput(string targetFolder, string targetFileName, bool notifyGenerationFinished, bool notifyIssues, bool overwriteTemplatePrintSettings);
        bool ShowConfigurationDialog();
    }

    /// <summary>The generator of the report of BOM violations.</summary>
    public interface IBomViolationsOutputGenerator : IBaseOutputGenerator
    {
    }
}

namespace Melnotro.BOM.Output
{
    using Melnotro.BOM.Output.Config;

    /// <summary>The generator of a BOM report (a spreadsheet, text, web page... by its exporter).</summary>
    public interface IBomOutputGenerator : IBaseOutputGenerator
    {
        string ReportTitle { get; }
        IBomOutputConfiguration Configuration { get; }
        void ImportConfigurationFromBomDocument();
    }
}

namespace Melnotro.BOM.Output.Config
{
    /// <summary>The settings of one BOM output.</summary>
    public interface IBomOutputConfiguration
    {
        IGeneralConfiguration General { get; }
        IBomGroupOrderOption GroupOrder { get; }
        IBomSortOrderOption SortOrder { get; }
        IBomVisibleOrderOption VisibleOrder { get; }
        IOptional<IViewModeColumnSet> VisibleColumns { get; }
        IOptional<IViewModeFilterSet> Filters { get; }
        string ColumnNameFormat { get; set; }
        string FilterV1 { get; set; }
        string Filter { get; set; }
        string PcbDocumentFileName { get; set; }
    }

    /// <summary>The general settings of a BOM output: export, template, supplier and window.</summary>
    public interface IGeneralConfiguration
    {
        bool OpenExported { get; set; }
        bool AddToProject { get; set; }
        bool ReportBOMViolationsInMessages { get; set; }
        bool ForceFit { get; set; }
        bool NotFitted { get; set; }
        bool Database { get; set; }
        bool DatabasePriority { get; set; }
        bool IncludePcbData { get; set; }
        bool IncludeVaultData { get; set; }
        bool IncludeCloudData { get; set; }
        bool IncludeDocumentData { get; set; }
        bool IncludeAlternatives { get; set; }
        bool ShowExportOptions { get; set; }
        string TemplateFilename { get; set; }
        string TemplateVaultGuid { get; set; }
        string TemplateItemGuid { get; set; }
        string TemplateRevisionGuid { get; set; }
        BomReportMode BatchMode { get; set; }
        int FormWidth { get; set; }
        int FormHeight { get; set; }
        int SupplierProdQty { get; set; }
        bool SupplierAutoQty { get; set; }
        bool SupplierUseCachedPricing { get; set; }
        string SupplierCurrency { get; set; }
        int SolutionsPerItem { get; set; }
        int SuppliersPerSolution { get; set; }
        ActiveBomViewMode ViewType { get; set; }
        bool UseDirectApi { get; set; }
        string BomSetName { get; set; }
    }
}
