using System.ComponentModel;

namespace Melnotro.BOM.Options
{
    /// <summary>
    /// Options of a BOM manager: what goes into the BOM and how it is grouped, sorted and shown.
    /// </summary>
    public interface IBomManagerOptions : ICopyable<IBomManagerOptions>, IPersistState, INotifyPropertyChanged
    {
        bool IncludeNotFitted { get; set; }
        bool IncludePcbParameters { get; set; }
        bool IncludeVaultParameters { get; set; }
        bool IncludeDbParameters { get; set; }
        bool IncludeDbParametersInVariations { get; set; }
        bool IncludeCloudParameters { get; set; }
        bool IncludeDocumentParameters { get; set; }
        bool IncludeAlternatives { get; set; }
        bool IncludeManaged { get; set; }
        bool AutoSort { get; set; }
        IBomSortOrderOption SortOrder { get; }
        bool AutoGroup { get; set; }
        bool FlatBOM { get; set; }
        IBomGroupOrderOption GroupOrder { get; }
        IBomVisibleOrderOption VisibleOrder { get; }
        bool UseCurrentVariant { get; set; }
        string VariantName { get; set; }
        int ProductionQuantity { get; set; }
        string Currency { get; set; }
        bool AutoSupplierQuantity { get; set; }
        bool NoDuplicateParameterValuesInGroup { get; set; }
        string Filter { get; set; }
        IBomGroupParametersOption GroupParameters { get; }
        bool UseDirectApi { get; set; }
    }
}
