/*
 * Base dialog view model for choosing manufacturer parts through an embedded PartSearchViewModel
 * in dialog mode. The constructor turns SelectPartOptions into a keyword, an initial simulation
 * filter or both, and sets AutoStartSearch when either is present. The OK command is enabled by
 * the selection count. When run, it copies the selected parts' data into SelectedParts under a
 * wait cursor. Subclasses can override Ok and CanOk and start searches through Search.
 */
using System.Linq;
using System.Windows.Input;
using Melnotro.Controls.Wpf;
using Melnotro.Edp.PartSearch.Interfaces.Models;
using Melnotro.Edp.PartSearch.Views.PartSearch.ViewModels;
using Melnotro.Edp.SupplyChain.Contracts.Dto;

namespace Melnotro.Edp.PartSearch.Views.Dialogs.ViewModels
{
    public class PartSearchDialogViewModel : NotifyPropertyChangedBase
    {
        private bool allowMultiselect;

        public PartSearchViewModel PartSearchViewModel { get; }

        /// <summary>
        /// Null-safe shortcut to the first chosen part; it stays null until Ok has produced a
        /// non-empty selection.
        /// </summary>
        public ManufacturerPart SelectedPart => SelectedParts?.FirstOrDefault();

        public ManufacturerPart[] SelectedParts { get; protected set; }

        public string SearchString { get; }

        public bool AutoStartSearch { get; }

        public PartSearchDialogViewModel() : this(false, false)
        {
        }

        public PartSearchDialogViewModel(bool allowMultiselect, bool canSelectSupplyItem) : this(allowMultiselect, canSelectSupplyItem, null)
        {
        }

        public PartSearchDialogViewModel(bool allowMultiselect, bool canSelectSupplyItem, SelectPartOptions options)
        {
            this.allowMultiselect = allowMultiselect;
            OkCommand = new SimpleCommand(OkHandler, CanOk);
            PartSearchViewModel = new PartSearchViewModel { DialogMode = true, CanSelectSupplyItem = canSelectSupplyItem };

            // HasSimulation filter can be specified instead of searching keyword.
            if (options != null)
            {
                if (options.HasSimulation != null)
                {
                    this.AutoStartSearch = true;
                    // The flag becomes the string filter _HasSimulation with "1" for true and "0"
                    // for false; for example, HasSimulation = false yields the value "0".
                    this.PartSearchViewModel.InitialFiltersSet = new System.Collections.Generic.Dictionary<string, string>
                    {
                        { "_HasSimulation", options.HasSimulation.Value ? "1" : "0" }
                    };
                }
            }

            // Checked independently of the filter, so one options object can carry both a keyword
            // and a simulation filter.
            if (!string.IsNullOrEmpty(options?.SearchString))
            {
                this.AutoStartSearch = true;
                this.SearchString = options.SearchString;
            }

            // Starts as an empty array rather than null, so SelectedPart and callers can read it
            // before OK runs.
            SelectedParts = new ManufacturerPart[0];
        }

        public ICommand OkCommand { get; }

        protected void Search(string keyword)
        {
            PartSearchViewModel.Search(keyword, false);
        }

        private void OkHandler()
        {
            using (new WaitCursor())
                Ok();
        }

        protected virtual void Ok()
        {
            SelectedParts = PartSearchViewModel.SelectedParts.Select(c => c.Data).ToArray();
        }

        /// <summary>
        /// Multiselect accepts one or more selected rows, otherwise exactly one; for example, two
        /// selected parts in single mode disable OK.
        /// </summary>
        protected virtual bool CanOk()
        {
            if (allowMultiselect)
                return PartSearchViewModel.SelectedParts.Count > 0;

            return PartSearchViewModel.SelectedParts.Count == 1;
        }
    }
}
