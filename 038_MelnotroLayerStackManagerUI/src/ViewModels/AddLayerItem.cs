/*
 * Pairs one layer type's metadata with the document editor's AddLayerCommand, so every item built
 * for the same editor exposes that single shared command next to its own LayerType.
 */
using System.Windows.Input;
using Melnotro.ExtensibleLibraries;

namespace Melnotro.LayerStackManager.UI.ViewModels
{
    public class AddLayerItem
    {
        public AddLayerItem(DocumentEditorViewModelBase documentEditorViewModel, ITypeMetadata layerType)
        {
            DocumentEditorViewModel = documentEditorViewModel;
            LayerType = layerType;
        }


        private DocumentEditorViewModelBase DocumentEditorViewModel { get; }

        public ITypeMetadata LayerType { get; }

        public ICommand AddLayerCommand
        {
            get { return DocumentEditorViewModel.AddLayerCommand; }
        }
    }

}
