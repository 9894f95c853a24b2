using System.ComponentModel;
using System.IO;
using Melnotro.ActiveBOM.Catalog;
using Melnotro.ActiveBOM.Options;
using Melnotro.BOM;
using Melnotro.BOM.Options;

namespace Melnotro.ActiveBOM.Document
{
    /// <summary>
    /// An Active BOM document (.BomDoc): the catalog of items with their part choices and solutions, and the options.
    /// </summary>
    public interface IBomDocument
    {
        IBomDocumentFactory Factory { get; }
        IBomDocumentOptions Options { get; }
        IActiveBomCatalog Catalog { get; }
        uint Version { get; set; }
        string FileName { get; set; }
        string Currency { get; set; }
        int ProductionQuantity { get; set; }
        double PerUnitTargetPrice { get; set; }
        double PerUnitActualPrice { get; set; }
        void Save();
        void Save(string fileName);
        void Save(Stream stream);
    }

    public interface IBomDocumentFactory
    {
        IBomDocument CreateDocument();
        IBomDocument CreateDocument(string fileName);
        IBomDocument CreateDocument(IActiveBomCatalog catalog);
        IBomDocument LoadDocument(string fileName);
        IBomDocument LoadDocument(Stream stream);
    }
}

namespace Melnotro.ActiveBOM.Options
{
    public interface IBomDocumentOptions : ICopyable<IBomDocumentOptions>, INotifyPropertyChanged
    {
        IBomDocumentGeneralOptions General { get; }
        IBomSortOrderOption SortOrder { get; }
        IBomGroupOrderOption GroupOrder { get; }
        IBomVisibleOrderOption VisibleOrder { get; }
        string Filter { get; set; }
        IBomGroupParametersOption GroupParameters { get; }
        IOptional<IViewModeColumnSet> VisibleOrder2 { get; }
        IOptional<IColumnsAliasesOption> ColumnsAliases { get; }
        IOptional<ICustomColumnsOption> CustomColumns { get; }
        IOptional<IManufacturerLinkParametersOption> ManufacturerLinkParameters { get; }
        IOptional<IFavoriteSuppliersOption> FavoriteSuppliers { get; }
        IOptional<IBomCheckOptions> CheckOptions { get; }
        IOptional<ILineNumberingOptions> LineNumbering { get; }
        IOptional<IBomSetOptions> BomSets { get; }
    }

    public interface IBomDocumentGeneralOptions : ICopyable<IBomDocumentGeneralOptions>, IExportableImportable<IParameterList>, INotifyPropertyChanged
    {
        bool OpenExported { get; set; }
        bool AddToProject { get; set; }
        bool ForceFit { get; set; }
        bool NotFitted { get; set; }
        string TemplateFilename { get; set; }
        BomReportMode BatchMode { get; set; }
        int SupplierProdQty { get; set; }
        bool SupplierAutoQty { get; set; }
        bool SupplierUseCachedPricing { get; set; }
        string SupplierCurrency { get; set; }
        int SolutionsPerItem { get; set; }
        int SuppliersPerSolution { get; set; }
        bool DisplayTotalRow { get; set; }
        bool DisplaySubtotalsForGroups { get; set; }
        bool IncludePcbParameters { get; set; }
        bool IncludeVaultParameters { get; set; }
        bool IncludeDbParameters { get; set; }
        bool IncludeCloudParameters { get; set; }
        bool IncludeDocumentParameters { get; set; }
        bool FilterOutRiskySolutions { get; set; }
        DesignatorGroupingType DesignatorGrouping { get; set; }
    }
}
