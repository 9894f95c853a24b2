/*
 * Backs the dialog that edits an alternatives group. AssignFrom fills Components with one row per
 * component of the group and its related BOM items, the user ticks rows and edits Name, and
 * ApplyTo writes the name and the UniqueId parameters of the ticked rows to a catalog item.
 * Validate and the IDataErrorInfo indexer both check Name, and Validate also demands at least one
 * ticked row.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using Melnotro.ActiveBOM.Server.ViewModels;
using Melnotro.BOM;
using Melnotro.BOM.Common.UI.Dialogs.Core;
using Melnotro.BOM.Common.UI.Utils;
using Melnotro.BOM.Repository.ComponentFilesBinding;
using Melnotro.BOM.Schema;
using Melnotro.Controls.Wpf;
using Melnotro.Controls.Wpf.GridControlColumns;
using Melnotro.SupplyChain.Views;
using DevExpress.Xpf.Grid;

namespace Melnotro.ActiveBOM.Server.Dialogs
{
    public class AlternativeGroupDialogViewModel : DialogViewModelBase, IDataErrorInfo
    {
        public string Name { get; set; }

        public ObservableItemsCollection<Component> Components { get; }

        /// <summary>
        /// Yields the underlying BOM components of ticked rows only, in the current row order; it
        /// is evaluated lazily on each access.
        /// </summary>
        public IEnumerable<IBomComponent> SelectedCompoents => Components.Where(c => c.Included).Select(c => c.Origin);

        public override string Title { get; } = "Edit Alternatives Group";

        public AlternativeGroupDialogViewModel()
        {
            Name = "";
            Components = new ObservableItemsCollection<Component>();
        }
        
        public void AssignFrom(BomItem alternativesGroup)
        {
            Name = alternativesGroup.CatalogItem.AlternativeGroupName;
            // Rows come from every component of each related item. A component that belongs to a
            // different alternatives group is shown with that group's name, or "<no name>" when
            // the name is blank, but cannot be ticked. Components in no group get an empty
            // CurrentGroup and can be ticked. Natural ordering puts R2 before R10.
            var items = alternativesGroup.AlternativesGroupsRelatives().SelectMany(
                item => item.ComponentsFlatten,
                (item, component) => new Component(component)
                    {
                        Included = component.IsIncludedTo(alternativesGroup.CatalogItem),
                        Includable = !item.IsAlternativesGroup || item == alternativesGroup,
                        CurrentGroup = item.IsAlternativesGroup ? item.CatalogItem.AlternativeGroupName.OrIf(string.IsNullOrWhiteSpace, "<no name>") : ""
                    }).OrderBy(c => c.Designator, NaturalStringComparer.Default);
            Components.AssignBulk(items);
        }

        public void ApplyTo(Melnotro.ActiveBOM.Catalog.IActiveBomCatalogItem catalogItem)
        {
            catalogItem.AlternativeGroupName = Name;
            // Assign receives the UniqueId parameter value of each component ticked at this
            // moment, read through SelectedCompoents.
            catalogItem.AlternativeUniqueIds.Assign(SelectedCompoents.Select(c => c.Parameters["UniqueId"].StrValue));
        }

        protected override bool Validate(out string failReason)
        {
            failReason = null;
            // The checks run in order and only the first failure is kept, so an empty name hides a
            // missing selection; whitespace-only names pass this test.
            if (string.IsNullOrEmpty(Name))
            {
                failReason = "'Name' must not be empty.";
            }
            else if (!Components.Any(c => c.Included))
            {
                failReason = "At least one component must be included.";
            }
            return failReason == null;
        }

        public class Component : NotifyPropertyChangedBase
        {
            public IBomComponent Origin { get; }

            /// <summary>
            /// Designator is read once from the component's parameters; the row starts unticked and
            /// with no group until AssignFrom sets its flags.
            /// </summary>
            public Component(IBomComponent origin)
            {
                Origin = origin;
                Included = false;
                Designator = origin.Parameters["Designator"].StrValue;
                CurrentGroup = "";
            }

            public bool Included { get; set; }
            public string Designator { get; }
            public string CurrentGroup { get; set; }
            public bool Includable { get; set; }
        }

        string IDataErrorInfo.this[string columnName]
        {
            get
            {
                if (columnName == nameof(Name))
                {
                    return string.IsNullOrWhiteSpace(Name) ? "Name must not be empty" : null;
                }
                return null;
            }
        }

        string IDataErrorInfo.Error => null;
    }
}
