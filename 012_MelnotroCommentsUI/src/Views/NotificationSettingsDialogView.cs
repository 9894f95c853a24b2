using System.Windows.Controls;
using Autofac;
using Melnotro.Comments.UI.Interfaces;
using Melnotro.Comments.UI.ViewModels;
using DialogView = Melnotro.Controls.Wpf.DialogView;

namespace Melnotro.Comments.UI.Views
{
    /// <summary>The dialog choosing which comments the user is notified of.</summary>
    public class NotificationSettingsDialogView : DialogView, IClosable
    {
        public NotificationSettingsDialogView(ILifetimeScope scope)
        {
            var contentGrid = new Grid();
            Content = contentGrid;
            Initialize(scope.Resolve<NotificationSettingsDialogViewModel>(new PositionalParameter(0, this)), contentGrid);
        }
    }
}
