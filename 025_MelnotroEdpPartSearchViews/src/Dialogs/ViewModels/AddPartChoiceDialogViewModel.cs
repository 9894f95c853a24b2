/*
 * Dialog view model that reuses the part search dialog and can seed it with a keyword taken from
 * component parameters. The view runs PerformInitialSearchCommand, which derives a keyword from
 * ComponentParameters and starts a search only when that keyword is non-empty; otherwise the
 * dialog opens with no search run.
 */
using System.Collections.Generic;
using System.Windows.Input;
using Melnotro.Controls.Wpf;
using Melnotro.Edp.PartSearch.Views.Common;
using Melnotro.Edp.PartSearch.Views.PartSearch.ViewModels;
using Melnotro.Edp.PartSearch.Views.PartSearch.ViewModels.FoundPartsGrid;

namespace Melnotro.Edp.PartSearch.Views.Dialogs.ViewModels
{
    public class AddPartChoiceDialogViewModel : PartSearchDialogViewModel
    {
        public IDictionary<string, string> ComponentParameters { get; set; }
        
        public AddPartChoiceDialogViewModel() : this(false, false)
        {
        }

        public AddPartChoiceDialogViewModel(bool allowMultiselect, bool canSelectSupplyItem)
            : base(allowMultiselect, canSelectSupplyItem)
        {
            PerformInitialSearchCommand = new SimpleCommand(PerformInitialSearch);
        }

        public AddPartChoiceDialogViewModel(IDictionary<string, string> componentParameters, bool allowMultiselect, bool canSelectSupplyItem)
            : this(allowMultiselect, canSelectSupplyItem)
        {
            ComponentParameters = componentParameters;
        }

        public ICommand PerformInitialSearchCommand { get; }

        /// <summary>
        /// ComponentParameters is read when the command executes, so it must already be set,
        /// through the three-argument constructor or the setter, before the view invokes the
        /// command.
        /// </summary>
        private void PerformInitialSearch()
        {
            var search = Utils.GetSearchKeywordFromComponentParameters(ComponentParameters);
            if (!string.IsNullOrEmpty(search))
                Search(search);
        }
    }
}
