using Melnotro.Infrastructure.Composition;
using Melnotro.LayerStackManager.UI.ViewModels;

namespace Melnotro.LayerStackManager.Module.ViewModels
{
    /// <summary>The module's stack-up editors: the document editor of the UI component, in a window of the module.</summary>
    public abstract class LsmDocumentEditorViewModelBase : DocumentEditorViewModelBase
    {
        protected LsmDocumentEditorViewModelBase(IDIContainer documentUIContainer)
            : base(documentUIContainer)
        {
        }

        /// <summary>The editor is shown as a dialog of its own.</summary>
        public override bool IsDialogMode => true;
    }
}
