/*
 * Connects the supply chain view to the part choices of the single selected component in an open
 * component library document. Init clears the part choice list and finds the document by its path.
 * It keeps a component only when exactly one is selected, and then passes the component and
 * document to the list. Loading, adding, removing and parameter lookups all go through that file
 * based list view model.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Melnotro.Edp.PartSearch.Interfaces.SupplyChain;
using Melnotro.Edp.PartSearch.Views.PartChoice.ViewModels;
using Melnotro.Edp.PartSearch.Views.SupplyChain.ViewModels;
using Melnotro.Edp.SupplyChain.Contracts.Dto;
using Melnotro.Edp.PartSearch.Engine.Interfaces.PartChoice;
using DXP;
using Rt_ComponentLibrary;

namespace Melnotro.Edp.PartSearch.Plugin.SupplyChain
{
    public class SupplyChainViewModel_FileBased : SupplyChainViewModelBase, ISupplyChainWpfViewModel_FileBased
    {
        /// <summary>
        /// Null if PartChoices is ever replaced by a list of another type.
        /// </summary>
        private PartChoiceListViewModel_FileBased FileBasedPartChoices => this.PartChoices as PartChoiceListViewModel_FileBased;

        private IComponentLibraryDocument document;

        /// <summary>
        /// For file based part choices the root component is needed.
        /// </summary>
        private IComponentDefinition component;

        public SupplyChainViewModel_FileBased(bool isReadOnly) : base(isReadOnly)
        {
            // The list is created selectable and editable, which CanAdd and CanRemove rely on.
            this.PartChoices = new PartChoiceListViewModel_FileBased {IsSelectable = true, IsEditable = true};
        }

        public void Init(string documentPath)
        {
            // Detaches any previous component and document first, so a failed lookup leaves the
            // list without either.
            ResetPartChoices();

            document = GlobalVars.Client.GetDocumentByPath(documentPath) as IComponentLibraryDocument;
            // No document, no selection or more than one selected component all leave component
            // null.
            if (document != null && document.GetSelectedComponents().Count() == 1)
            {
                component = document.GetSelectedComponents().Get(0);
            }
            else
            {
                component = null;
            }

            // The list gets the component and document only together, and only when a component
            // was found.
            if (component != null)
            {
                FileBasedPartChoices.Component = component;
                FileBasedPartChoices.Document = document;
            }
        }

        protected override Task<bool> HandleLoadSupplyChainDataAsync(CancellationToken cancellationToken)
        {
            // Passing true also starts dynamic supplier data loading for each part choice.
            return PartChoices.LoadDataAsync(cancellationToken, true);
        }

        protected override void HandleAdd(IEnumerable<KeyValuePair<PartChoice, ManufacturerPart>> items)
        {
            foreach (var item in items)
            {
                // Each pair is added separately, so every item marks the document modified and
                // refreshes it.
                FileBasedPartChoices.AddItem(item.Key, item.Value);
            }
        }

        protected override bool CanAdd()
        {
            return base.CanAdd() && FileBasedPartChoices.IsSelectable;
        }

        protected override bool CanRemove()
        {
            // Removal also needs a non-null, non-empty selection.
            return base.CanRemove() && FileBasedPartChoices.IsSelectable && FileBasedPartChoices.SelectedItems != null && FileBasedPartChoices.SelectedItems.Any();
        }

        protected override void Remove()
        {
            // Copies the selection into a list before any entries are deleted.
            FileBasedPartChoices.RemoveItems(FileBasedPartChoices.SelectedItems.ToList());
        }

        /// <summary>
        /// Returns an empty set when Init found no single selected component.
        /// </summary>
        protected override IDictionary<string, string> ComponentParameters
        {
            get
            {
                var parameters = new Dictionary<string, string>();
                if (component == null)
                {
                    return parameters;
                }
                for (int i = 0; i < component.Parameters().Count(); i++)
                {
                    IParameter parameter = component.Parameters().Get(i);
                    // Dictionary.Add throws ArgumentException if two parameters share a name.
                    parameters.Add(parameter.GetName(), parameter.GetValue());
                }
                return parameters;
            }
        }

        private void ResetPartChoices()
        {
            // Clears the items before the component and document are detached.
            FileBasedPartChoices.Reset();
            FileBasedPartChoices.Component = null;
            FileBasedPartChoices.Document = null;
        }
    }
}
