/*
 * Keeps a BOM document's general export settings as plain auto-properties and moves them between a
 * parameter list and other instances. ImportFrom reads each setting by its property name with a
 * fallback value, and ExportTo writes the same keys. Assign copies every property from another
 * instance, and CopyFrom and CopyTo are built on it. Because these are auto-properties, setting
 * them raises no PropertyChanged from this class. A new setting has to be added to ImportFrom,
 * ExportTo and Assign alike, or that path leaves it out.
 */
using Melnotro.ActiveBOM.Contracts;
using Melnotro.BOM;
using Melnotro.BOM.Contracts;

namespace Melnotro.ActiveBOM.Options
{
    internal sealed class BomDocumentGeneralOptions : NotifyPropertyChanged, IBomDocumentGeneralOptions
    {
        public bool OpenExported { get; set; }

        public bool AddToProject { get; set; }

        public bool ForceFit { get; set; }

        public bool NotFitted { get; set; }

        public string TemplateFilename { get; set; }

        public BomReportMode BatchMode { get; set; }

        public int SupplierProdQty { get; set; }

        public bool SupplierAutoQty { get; set; }

        public bool SupplierUseCachedPricing { get; set; }

        public string SupplierCurrency { get; set; }

        public int SolutionsPerItem { get; set; }

        public int SuppliersPerSolution { get; set; }

        public bool DisplayTotalRow { get; set; }

        public bool DisplaySubtotalsForGroups { get; set; }

        public bool IncludePcbParameters { get; set; }

        public bool IncludeVaultParameters { get; set; }

        public bool IncludeDbParameters { get; set; }

        public bool IncludeCloudParameters { get; set; }

        public bool IncludeDocumentParameters { get; set; }

        public bool FilterOutRiskySolutions { get; set; }

        public DesignatorGroupingType DesignatorGrouping { get; set; }

        /// <summary>
        /// Keys come from nameof, so renaming a property changes its key, and values stored under
        /// the old name are no longer found. Each call passes a fallback: false for flags, an empty
        /// string for text, zero for SupplierProdQty and BomReportMode.Default for BatchMode.
        /// </summary>
        public void ImportFrom(IParameterList parameters)
        {
            OpenExported = parameters.Get(nameof(OpenExported), false);
            AddToProject = parameters.Get(nameof(AddToProject), false);
            ForceFit = parameters.Get(nameof(ForceFit), false);
            NotFitted = parameters.Get(nameof(NotFitted), false);
            TemplateFilename = parameters.Get(nameof(TemplateFilename), "");
            BatchMode = parameters.Get(nameof(BatchMode), BomReportMode.Default);
            SupplierProdQty = parameters.Get(nameof(SupplierProdQty), 0);
            SupplierAutoQty = parameters.Get(nameof(SupplierAutoQty), false);
            SupplierUseCachedPricing = parameters.Get(nameof(SupplierUseCachedPricing), false);
            SupplierCurrency = parameters.Get(nameof(SupplierCurrency), "");
            // Both per-item counts fall back to one, the same starting values the active manager
            // options use.
            SolutionsPerItem = parameters.Get(nameof(SolutionsPerItem), 1);
            SuppliersPerSolution = parameters.Get(nameof(SuppliersPerSolution), 1);
            DisplayTotalRow = parameters.Get(nameof(DisplayTotalRow), false);
            DisplaySubtotalsForGroups = parameters.Get(nameof(DisplaySubtotalsForGroups), false);
            IncludePcbParameters = parameters.Get(nameof(IncludePcbParameters), false);
            IncludeDbParameters = parameters.Get(nameof(IncludeDbParameters), false);
            IncludeVaultParameters = parameters.Get(nameof(IncludeVaultParameters), false);
            IncludeCloudParameters = parameters.Get(nameof(IncludeCloudParameters), false);
            IncludeDocumentParameters = parameters.Get(nameof(IncludeDocumentParameters), false);
            FilterOutRiskySolutions = parameters.Get(nameof(FilterOutRiskySolutions), false);
            // Stored as text: the string is read with an empty fallback and converted by ToEnum,
            // with DesignatorAndValue passed as the enum fallback.
            DesignatorGrouping = parameters.Get(nameof(DesignatorGrouping), "").ToEnum(DesignatorGroupingType.DesignatorAndValue);
        }

        public void ExportTo(IParameterList parameters)
        {
            parameters.Set(nameof(OpenExported), OpenExported);
            parameters.Set(nameof(AddToProject), AddToProject);
            parameters.Set(nameof(ForceFit), ForceFit);
            parameters.Set(nameof(NotFitted), NotFitted);
            parameters.Set(nameof(TemplateFilename), TemplateFilename);
            // BatchMode is written as its integer value, while ImportFrom reads it back with an
            // enum-typed fallback.
            parameters.Set(nameof(BatchMode), (int)BatchMode);
            parameters.Set(nameof(SupplierProdQty), SupplierProdQty);
            parameters.Set(nameof(SupplierAutoQty), SupplierAutoQty);
            parameters.Set(nameof(SupplierUseCachedPricing), SupplierUseCachedPricing);
            parameters.Set(nameof(SupplierCurrency), SupplierCurrency);
            parameters.Set(nameof(SolutionsPerItem), SolutionsPerItem);
            parameters.Set(nameof(SuppliersPerSolution), SuppliersPerSolution);
            parameters.Set(nameof(DisplayTotalRow), DisplayTotalRow);
            parameters.Set(nameof(DisplaySubtotalsForGroups), DisplaySubtotalsForGroups);
            parameters.Set(nameof(IncludePcbParameters), IncludePcbParameters);
            parameters.Set(nameof(IncludeDbParameters), IncludeDbParameters);
            parameters.Set(nameof(IncludeVaultParameters), IncludeVaultParameters);
            parameters.Set(nameof(IncludeCloudParameters), IncludeCloudParameters);
            parameters.Set(nameof(IncludeDocumentParameters), IncludeDocumentParameters);
            parameters.Set(nameof(FilterOutRiskySolutions), FilterOutRiskySolutions);
            // Written as text through ToEnumString, to pair with the ToEnum conversion on import.
            parameters.Set(nameof(DesignatorGrouping), DesignatorGrouping.ToEnumString());
        }

        /// <summary>
        /// Copies all 21 properties one by one; the two strings are immutable, so sharing the
        /// references is enough.
        /// </summary>
        public void Assign(IBomDocumentGeneralOptions other)
        {
            OpenExported = other.OpenExported;
            AddToProject = other.AddToProject;
            ForceFit = other.ForceFit;
            NotFitted = other.NotFitted;
            TemplateFilename = other.TemplateFilename;
            BatchMode = other.BatchMode;
            SupplierProdQty = other.SupplierProdQty;
            SupplierAutoQty = other.SupplierAutoQty;
            SupplierUseCachedPricing = other.SupplierUseCachedPricing;
            SupplierCurrency = other.SupplierCurrency;
            SolutionsPerItem = other.SolutionsPerItem;
            SuppliersPerSolution = other.SuppliersPerSolution;
            DisplayTotalRow = other.DisplayTotalRow;
            DisplaySubtotalsForGroups = other.DisplaySubtotalsForGroups;
            IncludePcbParameters = other.IncludePcbParameters;
            IncludeDbParameters = other.IncludeDbParameters;
            IncludeVaultParameters = other.IncludeVaultParameters;
            IncludeCloudParameters = other.IncludeCloudParameters;
            IncludeDocumentParameters = other.IncludeDocumentParameters;
            FilterOutRiskySolutions = other.FilterOutRiskySolutions;
            DesignatorGrouping = other.DesignatorGrouping;
        }

        /// <summary>
        /// Makes these options the same as the source.
        /// </summary>
        public void CopyFrom(IBomDocumentGeneralOptions source)
        {
            Assign(source);
        }

        /// <summary>
        /// Makes the destination the same as this.
        /// </summary>
        public void CopyTo(IBomDocumentGeneralOptions destination)
        {
            // Routes through the destination's own Assign, so the destination's type decides how
            // the values are taken over.
            destination.AsCopyable().Assign(this);
        }
    }
}
