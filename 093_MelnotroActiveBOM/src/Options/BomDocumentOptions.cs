/*
 * Gathers all options of a BOM document. These are a general-settings object, sort, group and
 * visible orders, group parameters, a filter string, and several optional sub-option groups each
 * wrapped in Optional. The constructor subscribes to every part's change event and re-raises it on
 * this object. Assign copies each part from another instance through that part's own Assign, and
 * CopyFrom and CopyTo delegate to Assign.
 */
using Melnotro.ActiveBOM.Contracts;
using Melnotro.BOM;
using Melnotro.BOM.Contracts;
using Melnotro.BOM.Options;

namespace Melnotro.ActiveBOM.Options
{
    internal sealed class BomDocumentOptions : NotifyPropertyChanged, IBomDocumentOptions
    {
        /// <summary>
        /// Backing field for Filter; Assign writes it directly rather than through the setter.
        /// </summary>
        private string filter;

        private readonly BomDocumentGeneralOptions generalOptions = new BomDocumentGeneralOptions();
        private readonly SortOrderOption sortOrder = new SortOrderOption();
        private readonly GroupOrderOption groupOrder = new GroupOrderOption();
        private readonly VisibleOrderOption visibleOrder = new VisibleOrderOption();
        private readonly GroupParametersOption groupParameters = new GroupParametersOption();
        /// <summary>
        /// Each Optional is given a factory that builds a fresh default instance of its option
        /// type, e.g. a GroupedColumnSet for the per-view-mode columns exposed as VisibleOrder2.
        /// </summary>
        private readonly Optional<IViewModeColumnSet> visibleOrder2 = new Optional<IViewModeColumnSet>(() => new GroupedColumnSet());
        private readonly Optional<IColumnsAliasesOption> columnsColumnsAliases = new Optional<IColumnsAliasesOption>(() => new ColumnsAliasesOption());
        private readonly Optional<ICustomColumnsOption> customColumns = new Optional<ICustomColumnsOption>(() => new CustomColumnsOption());
        private readonly Optional<IManufacturerLinkParametersOption> manufacturerLinkParameters = new Optional<IManufacturerLinkParametersOption>(() => new ManufacturerLinkParametersOption());
        private readonly Optional<IFavoriteSuppliersOption> favoriteSuppliers = new Optional<IFavoriteSuppliersOption>(() => new FavoriteSuppliersOption());
        private readonly Optional<IBomCheckOptions> checkOptions = new Optional<IBomCheckOptions>(() => new BomCheckOptions());
        private readonly Optional<ILineNumberingOptions> lineNumbering = new Optional<ILineNumberingOptions>(() => new LineNumberingOptions());
        private readonly Optional<IBomSetOptions> bomSets = new Optional<IBomSetOptions>(() => new BomSetOptions());

        public BomDocumentOptions()
        {
            // General settings are forwarded under the inner property name, such as ForceFit.
            // Every other part is reported under its own property name on this object, so a sort
            // change arrives as SortOrder.
            generalOptions.PropertyChanged += (sender, e) => OnPropertyChanged(e.PropertyName);
            sortOrder.PropertyChanged += (sender, e) => OnPropertyChanged(nameof(SortOrder));
            groupOrder.PropertyChanged += (sender, e) => OnPropertyChanged(nameof(GroupOrder));
            visibleOrder.PropertyChanged += (sender, e) => OnPropertyChanged(nameof(VisibleOrder));
            visibleOrder2.PropertyChanged += (sender, e) => OnPropertyChanged(nameof(VisibleOrder2));
            columnsColumnsAliases.PropertyChanged += (sender, e) => OnPropertyChanged(nameof(ColumnsAliases));
            customColumns.PropertyChanged += (sender, e) => OnPropertyChanged(nameof(CustomColumns));
            groupParameters.PropertyChanged += (sender, e) => OnPropertyChanged(nameof(GroupParameters));
            manufacturerLinkParameters.PropertyChanged += (sender, e) => OnPropertyChanged(nameof(ManufacturerLinkParameters));
            favoriteSuppliers.PropertyChanged += (sender, e) => OnPropertyChanged(nameof(FavoriteSuppliers));
            checkOptions.PropertyChanged += (sender, e) => OnPropertyChanged(nameof(CheckOptions));
            lineNumbering.PropertyChanged += (sender, e) => OnPropertyChanged(nameof(LineNumbering));
            bomSets.PropertyChanged += (sender, e) => OnPropertyChanged(nameof(BomSets));
        }

        public IBomDocumentGeneralOptions General => generalOptions;

        public IBomSortOrderOption SortOrder => sortOrder;

        public IBomGroupOrderOption GroupOrder => groupOrder;

        public IBomVisibleOrderOption VisibleOrder => visibleOrder;

        public string Filter
        {
            get
            {
                return filter;
            }
            set
            {
                SetField(ref filter, value);
            }
        }

        public IBomGroupParametersOption GroupParameters => groupParameters;

        public IOptional<IViewModeColumnSet> VisibleOrder2 => visibleOrder2;

        public IOptional<IColumnsAliasesOption> ColumnsAliases => columnsColumnsAliases;

        public IOptional<ICustomColumnsOption> CustomColumns => customColumns;

        public IOptional<IManufacturerLinkParametersOption> ManufacturerLinkParameters => manufacturerLinkParameters;

        public IOptional<IFavoriteSuppliersOption> FavoriteSuppliers => favoriteSuppliers;

        public IOptional<IBomCheckOptions> CheckOptions => checkOptions;

        public IOptional<ILineNumberingOptions> LineNumbering => lineNumbering;

        public IOptional<IBomSetOptions> BomSets => bomSets;

        public void Assign(IBomDocumentOptions other)
        {
            // Parts are copied one by one through their own Assign, optional groups included, so
            // how an optional group's presence or absence carries over is left to the Optional
            // wrapper's Assign.
            General.AsCopyable().Assign(other.General);
            SortOrder.AsCopyable().Assign(other.SortOrder);
            GroupOrder.AsCopyable().Assign(other.GroupOrder);
            VisibleOrder.AsCopyable().Assign(other.VisibleOrder);
            VisibleOrder2.AsCopyable().Assign(other.VisibleOrder2);
            CustomColumns.AsCopyable().Assign(other.CustomColumns);
            ColumnsAliases.AsCopyable().Assign(other.ColumnsAliases);
            // Written straight to the field, bypassing SetField, unlike the Filter setter, which
            // goes through it.
            filter = other.Filter;
            GroupParameters.AsCopyable().Assign(other.GroupParameters);
            ManufacturerLinkParameters.AsCopyable().Assign(other.ManufacturerLinkParameters);
            FavoriteSuppliers.AsCopyable().Assign(other.FavoriteSuppliers);
            CheckOptions.AsCopyable().Assign(other.CheckOptions);
            LineNumbering.AsCopyable().Assign(other.LineNumbering);
            BomSets.AsCopyable().Assign(other.BomSets);
        }

        /// <summary>
        /// Makes these options the same as the source.
        /// </summary>
        public void CopyFrom(IBomDocumentOptions source)
        {
            Assign(source);
        }

        /// <summary>
        /// Makes the destination the same as this.
        /// </summary>
        public void CopyTo(IBomDocumentOptions destination)
        {
            // Routes through the destination's own Assign, so the destination's type decides how
            // each part is taken over.
            destination.AsCopyable().Assign(this);
        }
    }
}
