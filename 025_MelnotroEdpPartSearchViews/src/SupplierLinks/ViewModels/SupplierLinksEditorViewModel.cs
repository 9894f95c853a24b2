/*
 * Backs the supplier-links editor. Create wraps the given manufacturer parts in a
 * SupplierLinksViewModel and keeps the search keywords. The add command opens a dialog seeded with
 * those keywords and appends the parts picked there, and the remove command deletes the selected
 * link after a yes/no confirmation. GetManufacturerParts reads the parts back in the list's
 * current order, so reordering done in the view is reflected.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Melnotro.Controls.Wpf;
using Melnotro.Edp.PartSearch.Views.Dialogs;
using Melnotro.Edp.PartSearch.Views.Dialogs.ViewModels;
using Melnotro.Edp.SupplyChain.Contracts.CommonTypes;
using Melnotro.Edp.SupplyChain.Contracts.Dto;
using DevExpress.Mvvm;
using Melnotro.Edp.PartSearch.Views.Common.Infrastructure;

namespace Melnotro.Edp.PartSearch.Views.SupplierLinks.ViewModels
{
    public class SupplierLinksEditorViewModel : NotifyPropertyChangedBase
    {
        private SupplierLinksViewModel supplierLinks;

        private static IModalDialogService DialogService
        {
            get { return ServiceContainer.Default.GetService<IModalDialogService>(); }
        }

        public SupplierLinksViewModel SupplierLinks
        {
            get { return supplierLinks; }
            set { Set(ref supplierLinks, value); }
        }

        public string Keywords { get; private set; }
 
        public ICommand AddCommand { get; }

        public ICommand RemoveCommand { get; }

        public SupplierLinksEditorViewModel()
        {
            AddCommand = new SimpleCommand(Add, CanAdd);
            RemoveCommand = new SimpleCommand(Remove, CanRemove);
        }

        /// <summary>
        /// Use Create, or set SupplierLinks, before the commands are queried, since CanAdd and
        /// CanRemove dereference it.
        /// </summary>
        public static SupplierLinksEditorViewModel Create(IEnumerable<ManufacturerPart> manufacturerParts, string keywords)
        {
            return new SupplierLinksEditorViewModel
            {
                SupplierLinks = SupplierLinksViewModel.Create(manufacturerParts),
                Keywords = keywords
            };
        }

        public IList<ManufacturerPart> GetManufacturerParts()
        {
            // Returns a new list on each call; changing that list does not change the editor's
            // items.
            return SupplierLinks.Items.Select(item => item.Part.Data).ToList();
        }

        private void Add()
        {
            var addSupplierLinkDialogViewModel = new AddSupplierLinkDialogViewModel(Keywords);
            // Parts are added only when the dialog is accepted; cancelling leaves the list
            // untouched.
            if (DialogService.Open(addSupplierLinkDialogViewModel))
                SupplierLinks.AddParts(addSupplierLinkDialogViewModel.SelectedParts);
        }

        private void Remove()
        {
            if (MessageBox.ConfirmNoYes("Delete selected supplier link?", "Confirm"))
                SupplierLinks.DeleteSelectedItem();
        }

        private bool CanAdd()
        {
            return SupplierLinks.IsSelectable;
        }

        private bool CanRemove()
        {
            return SupplierLinks.SelectedItem != null;
        }
    }
}
