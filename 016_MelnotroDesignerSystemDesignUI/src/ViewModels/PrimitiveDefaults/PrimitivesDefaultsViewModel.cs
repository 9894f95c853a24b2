/*
 * Builds the whole defaults editor from one DocumentDefault. Initialize creates a fixed list of
 * property editors for each of five kinds of primitive and wraps each list in a
 * PrimitiveDefaultsViewModel that has a caption and an icon. Every editor is bound to one value of
 * the same DocumentDefault through its expression, and the line style editors also get that kind's
 * dash and thickness presets. The collection counts as modified when any entry is. The
 * IEditableObject calls go to each entry, which passes them on to its own editors.
 */
using System.ComponentModel;
using System.Linq;
using Melnotro.Designer.SystemDesign.UI.Graphics.LineStyles;
using Melnotro.Designer.SystemDesign.UI.Models.PrimitiveDefaults;
using Melnotro.Designer.SystemDesign.UI.ViewModels.PrimitiveDefaults.GenericProperties;

namespace Melnotro.Designer.SystemDesign.UI.ViewModels.PrimitiveDefaults
{
    public class PrimitivesDefaultsViewModel : BaseItemsViewModel<PrimitiveDefaultsViewModel>, IEditableObject
    {
        /// <summary>
        /// The list stays empty until Initialize is called.
        /// </summary>
        public PrimitivesDefaultsViewModel()
        {
        }

        /// <summary>
        /// True as soon as any editor in any entry is modified, because each entry checks its own
        /// editors the same way.
        /// </summary>
        public override bool IsModified => Items.Any(viewModel => viewModel.IsModified);

        public override void Initialize(object model)
        {
            // The direct cast throws InvalidCastException for a model of another type; a null
            // model passes the cast but fails with NullReferenceException at the first
            // dataModel.Module access in the arguments below.
            var dataModel = (DocumentDefault) model;

            // Module defaults put the designator pattern and font in the Designator group, and the
            // border line style and fill in the Visualization group.
            var moduleProperties = new ViewModelBase[]
            {
                new TextPropertyViewModel(PrimitiveDefaultsResources.Properties.Pattern, PrimitiveDefaultsResources.Groups.Designator, dataModel, m => m.Module.Designator.Pattern),
                new FontPropertyViewModel(PrimitiveDefaultsResources.Properties.Font, PrimitiveDefaultsResources.Groups.Designator, dataModel, m => m.Module.Designator.FontStyle),
                new LineStylePropertyViewModel(PrimitiveDefaultsResources.Properties.Border, PrimitiveDefaultsResources.Groups.Visualization, dataModel.Module.BorderLineDashPatterns,
                    dataModel.Module.BorderLineThicknesses, dataModel, m=> dataModel.Module.BorderStyle),
                new SolidFillStylePropertyViewModel(PrimitiveDefaultsResources.Properties.Fill, PrimitiveDefaultsResources.Groups.Visualization, dataModel, m => dataModel.Module.FillStyle),
            };
            // Module entry defaults have the same four editors as the module, but the line style
            // is labelled LineStyle instead of Border.
            var moduleEntryProperties = new ViewModelBase[]
            {
                new TextPropertyViewModel(PrimitiveDefaultsResources.Properties.Pattern, PrimitiveDefaultsResources.Groups.Designator, dataModel, m => m.ModuleEntry.Designator.Pattern),
                new FontPropertyViewModel(PrimitiveDefaultsResources.Properties.Font, PrimitiveDefaultsResources.Groups.Designator, dataModel, m => m.ModuleEntry.Designator.FontStyle),
                new LineStylePropertyViewModel(PrimitiveDefaultsResources.Properties.LineStyle, PrimitiveDefaultsResources.Groups.Visualization, dataModel.ModuleEntry.LineDashPatterns,
                    dataModel.ModuleEntry.LineThicknesses, dataModel, m => dataModel.ModuleEntry.LineStyle),
                new SolidFillStylePropertyViewModel(PrimitiveDefaultsResources.Properties.Fill, PrimitiveDefaultsResources.Groups.Visualization, dataModel, m => dataModel.ModuleEntry.FillStyle),
            };
            // The connection kinds have no fill editor, only the designator pair and a line style,
            // so each of their entries holds three editors.
            var directConnectionProperties = new ViewModelBase[]
            {
                new TextPropertyViewModel(PrimitiveDefaultsResources.Properties.Pattern, PrimitiveDefaultsResources.Groups.Designator, dataModel, m => m.DirectConnection.Designator.Pattern),
                new FontPropertyViewModel(PrimitiveDefaultsResources.Properties.Font, PrimitiveDefaultsResources.Groups.Designator, dataModel, m => m.DirectConnection.Designator.FontStyle),
                new LineStylePropertyViewModel(PrimitiveDefaultsResources.Properties.LineStyle, PrimitiveDefaultsResources.Groups.Visualization, dataModel.DirectConnection.LineDashPatterns,
                    dataModel.DirectConnection.LineThicknesses, dataModel, m => dataModel.DirectConnection.LineStyle), 
            };
            // The same three-editor layout as the direct connection, bound to the WireConnection
            // defaults and presets.
            var wireConnection = new ViewModelBase[]
            {
                new TextPropertyViewModel(PrimitiveDefaultsResources.Properties.Pattern, PrimitiveDefaultsResources.Groups.Designator, dataModel, m => m.WireConnection.Designator.Pattern),
                new FontPropertyViewModel(PrimitiveDefaultsResources.Properties.Font, PrimitiveDefaultsResources.Groups.Designator, dataModel, m => m.WireConnection.Designator.FontStyle),
                new LineStylePropertyViewModel(PrimitiveDefaultsResources.Properties.LineStyle, PrimitiveDefaultsResources.Groups.Visualization, dataModel.WireConnection.LineDashPatterns,
                    dataModel.WireConnection.LineThicknesses, dataModel, m => dataModel.WireConnection.LineStyle),
            };
            // The same three-editor layout again, bound to the HarnessConnection defaults and
            // presets.
            var harnessConnection = new ViewModelBase[]
            {
                new TextPropertyViewModel(PrimitiveDefaultsResources.Properties.Pattern, PrimitiveDefaultsResources.Groups.Designator, dataModel, m => m.HarnessConnection.Designator.Pattern),
                new FontPropertyViewModel(PrimitiveDefaultsResources.Properties.Font, PrimitiveDefaultsResources.Groups.Designator, dataModel, m => m.HarnessConnection.Designator.FontStyle),
                new LineStylePropertyViewModel(PrimitiveDefaultsResources.Properties.LineStyle, PrimitiveDefaultsResources.Groups.Visualization, dataModel.HarnessConnection.LineDashPatterns,
                    dataModel.HarnessConnection.LineThicknesses, dataModel, m => dataModel.HarnessConnection.LineStyle),
            };


            // The array order sets the entry order, and only the Module entry starts with
            // IsSelected true; each icon path is resolved against the application base directory
            // by PrimitiveDefaultsViewModel.
            var itemsViewModels = new[]
            {
                new PrimitiveDefaultsViewModel("Module", "./System/Buttons/Detailed-View_x2.png", moduleProperties) {IsSelected = true}, 
                new PrimitiveDefaultsViewModel("Module Entry", "./System/Buttons/Fill_x2.png", moduleEntryProperties),
                new PrimitiveDefaultsViewModel("Direct Connection", "./System/Buttons/Linear-Dimension_x2.png", directConnectionProperties),
                new PrimitiveDefaultsViewModel("Wire Connection", "./System/Buttons/Fill_x2.png", wireConnection),
                new PrimitiveDefaultsViewModel("Нarness Connection", "./System/Buttons/HarnessConnector_x2.png", harnessConnection)
            };
            // Clearing first lets Initialize run again: a second call replaces the five entries
            // instead of adding five more, and the old entries and their editors are dropped.
            Items.Clear();
            Items.AddRange(itemsViewModels);
            // Refreshing once after the list is replaced rebuilds the view from the final set of
            // entries.
            ItemsView.Refresh();
        }


        /// <summary>
        /// Each entry passes BeginEdit on to its own editors, so this one call reaches every
        /// property editor of all five kinds.
        /// </summary>
        public void BeginEdit()
        {
            foreach (var viewModelBase in Items)
            {
                (viewModelBase as IEditableObject).BeginEdit();
            }
        }

        /// <summary>
        /// Commits in entry order, and each entry commits its editors in their own list order.
        /// </summary>
        public void EndEdit()
        {
            foreach (var viewModelBase in Items)
            {
                (viewModelBase as IEditableObject).EndEdit();
            }
        }

        /// <summary>
        /// Cancels every editor of every entry, which undoes all kinds together rather than one
        /// entry at a time.
        /// </summary>
        public void CancelEdit()
        {
            foreach (var viewModelBase in Items)
            {
                (viewModelBase as IEditableObject).CancelEdit();
            }
        }
    }
}
