/*
 * Dialog view model that wraps a supplier-links editor built from the given manufacturer parts and
 * keywords, with the link list made selectable, and exposes a bindable caption and an OK command.
 */
using System.Collections.Generic;
using System.Windows.Input;
using Melnotro.Controls.Wpf;
using Melnotro.Edp.PartSearch.Views.SupplierLinks.ViewModels;
using Melnotro.Edp.SupplyChain.Contracts.Dto;

namespace Melnotro.Edp.PartSearch.Views.Dialogs.ViewModels
{
    public class EditSupplierLinksDialogViewModel: NotifyPropertyChangedBase
    {
        private string caption;
        public string Caption 
        { 
            get { return this.caption; }
            set { this.Set(ref caption, value); } 
        }

        public SupplierLinksEditorViewModel Editor { get; }

        public ICommand OkCommand { get; }

        public EditSupplierLinksDialogViewModel(IEnumerable<ManufacturerPart> manufacturerParts, string keywords)
        {
            this.OkCommand = new SimpleCommand(Ok);

            this.Editor = SupplierLinksEditorViewModel.Create(manufacturerParts, keywords);
            // Set right after the editor is created, so the links are already selectable when the
            // dialog binds to them.
            this.Editor.SupplierLinks.IsSelectable = true;
        }

        private void Ok()
        {
        }
    }
}
