/*
 * Opens modal editor dialogs for layers. EditLayerPair and EditMechanicalLayer each build a new
 * dialog, append the layer name to its existing title, bind the given view model as DataContext
 * and pass it to EditLayer.
 */
using Melnotro.PCB.Common.DocumentViews.BoardConfiguration.ViewModels;
using Melnotro.PCB.Common.DocumentViews.BoardConfiguration.ViewModels.ServiceInterfaces;
using DevExpress.Mvvm.UI;
using System.Windows;

namespace Melnotro.PCB.Common.DocumentViews.BoardConfiguration.Views.Services
{
    public class LayerEditorService : ServiceBase, ILayerEditorService
    {
        #region ILayerEditorService Members

        public bool EditLayer(LayerEditorDialog dialog)
        {
            // A null dialog result counts as cancelled and returns false.
            return dialog.ShowDialog() ?? false;
        }

        public bool EditLayerPair(LayerPairEditorViewModel layerPairViewModel)
        {
            var dialog = new LayerEditorDialog();
            dialog.Title += "Layers Pair " + layerPairViewModel.LayerName;
            dialog.DataContext = layerPairViewModel;

            return this.EditLayer(dialog);
        }

        public bool EditMechanicalLayer(MechanicalLayerEditorViewModel mechanicalLayerViewModel)
        {
            var dialog = new LayerEditorDialog();
            dialog.Title += "Layer " + mechanicalLayerViewModel.LayerName;
            dialog.DataContext = mechanicalLayerViewModel;
            
            return this.EditLayer(dialog);
        }

        #endregion
    }
}
