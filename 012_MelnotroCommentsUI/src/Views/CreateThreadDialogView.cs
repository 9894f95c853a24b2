using System.Windows.Controls;
using Autofac;
using Melnotro.Comments.Contracts.Model;
using Melnotro.Comments.UI.Interfaces;
using Melnotro.Comments.UI.ViewModels;
using DialogView = Melnotro.Controls.Wpf.DialogView;

namespace Melnotro.Comments.UI.Views
{
    /// <summary>The dialog posting a new comment thread; on closing, what was typed is kept on the thread.</summary>
    public class CreateThreadDialogView : DialogView, IClosable
    {
        public CreateThreadDialogView(CommentThread commentThread, ILifetimeScope scope)
        {
            var contentGrid = new Grid();
            Content = contentGrid;
            var viewModel = scope.Resolve<CreateThreadDialogViewModel>(new PositionalParameter(0, commentThread), new PositionalParameter(1, this));
            Initialize(viewModel, contentGrid);
            Closing += (s, e) => viewModel.OnClose();
        }
    }
}
