/*
 * Lists the kinds of records in a BOM document. The members take implicit values counting up from
 * zero, with Unknown as 0, so inserting or reordering members changes the numbers of every member
 * after that point.
 */
namespace Melnotro.ActiveBOM.Document
{
    internal enum BomRecordKind
    {
        Unknown,
        BOM,
        GeneralOptions,
        SortOrderOptions,
        GroupOrderOptions,
        VisibleOrderOptions,
        FilterOptions,
        Catalog,
        CatalogItem,
        CatalogItemGroups,
        CatalogItemGroup,
        Item,
        PartChoice,
        PartChoiceGroups,
        PartChoiceGroup,
        CheckGroupCompParamsOptions,
        AlternateItem,
        CustomColumns,
        Solution,
        VisibleOrderOptions2,
        ColumnsAliases,
        ManufacturerLinkOptions,
        FavoriteSuppliers,
        CheckOptions,
        LineNumberingOptions,
        BOMSet,
        ManufacturerLink,
    }
}
