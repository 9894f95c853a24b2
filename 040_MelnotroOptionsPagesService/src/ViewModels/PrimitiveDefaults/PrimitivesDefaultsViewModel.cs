using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Linq;
using Melnotro.Designer.InteractiveProperties.Contracts;
using Melnotro.Designer.InteractiveProperties.Views;
using Melnotro.OptionsPages.Service.Interfaces;
using RT_ClientServerInterface;

namespace Melnotro.OptionsPages.Service.ViewModels.PrimitiveDefaults
{
    /// <summary>
    /// Root of a primitive defaults page: one item per primitive kind of the provider's editor. As
    /// an IOptionsPage it takes the options dialog's apply and reset calls from the page's form.
    /// </summary>
    public class PrimitivesDefaultsViewModel : ViewModelBase, IOptionsPage
    {
        [Import]
        private IContentManagementService contentManagementService;
        [Import]
        private IComponentCompositionService componentCompositionService;
        private IOptionPageActions optionPageActions;
        private PrimitiveDefaultsTreeItemViewModel selectedItem;

        public IOptionsPageProvider Provider { get; private set; }

        /// <summary>
        /// The unit switch sits on the tools panel, so units are chosen only where it is shown.
        /// </summary>
        public bool NeedSelectUnitSystem => Provider?.IsToolsPanelVisible ?? false;

        public ObservableCollection<PrimitiveDefaultsTreeItemViewModel> Items { get; } = new ObservableCollection<PrimitiveDefaultsTreeItemViewModel>();

        public PrimitiveDefaultsTreeItemViewModel SelectedItem
        {
            get { return selectedItem; }
            set
            {
                selectedItem = value;
                OnPropertyChanged(nameof(SelectedItem));
            }
        }

        public void Init(IOptionPageActions optionPageActions, IOptionsPageProvider provider)
        {
            this.optionPageActions = optionPageActions;
            Provider = provider;
            Items.Clear();
            foreach (var primitive in contentManagementService.GetDefaultPrimitives(provider.ServerName))
            {
                var item = new PrimitiveDefaultsTreeItemViewModel(primitive.Caption, primitive.ImageSource, primitive.Group,
                    primitive.Primitive, provider.DefaultMeasurementSystem, this);
                // Items are created here with new, so their imports are filled by hand.
                componentCompositionService.SatisfyImportsOnce(item);
                item.PropertyChanged += (s, e) =>
                {
                    if (e.PropertyName == nameof(PrimitiveDefaultsTreeItemViewModel.IsModified) && item.IsModified)
                    {
                        optionPageActions.SetIsModified(true);
                    }
                };
                Items.Add(item);
            }
            SelectedItem = Items.FirstOrDefault();
        }

        public bool GetModified()
        {
            return Items.Any(item => item.IsModified);
        }

        public IOptionsFormDataManager OptionsFormDataManager()
        {
            return optionPageActions.GetDataManager();
        }

        /// <summary>
        /// Writes every item's edits back through the provider.
        /// </summary>
        public void PostEditControls()
        {
            foreach (var item in Items)
            {
                item.ApplyChanges();
            }
        }

        /// <summary>
        /// Drops the items' panels, so they are built again from the stored defaults.
        /// </summary>
        public void SetDefaultState()
        {
            foreach (var item in Items)
            {
                item.ResetContent();
                item.ClearModified();
            }
            OnPropertyChanged(nameof(SelectedItem));
        }
    }
}
