/*
 * Message types sent through the DevExpress messenger. VisibilityChangedMessage carries the view
 * model whose visibility changed, and the other two carry a bool state. ThreeDLayerViewModel sends
 * IgnoreUpdateLayersNotificationMessage with true before each model write and false after it.
 */
using Melnotro.PCB.Common.DocumentViews.BoardConfiguration.Infra;
using DevExpress.Mvvm;

namespace Melnotro.PCB.Common.DocumentViews.BoardConfiguration.ViewModels.Messages
{
    internal class VisibilityChangedMessage
    {
        public VisibilityChangedMessage(NotifyPropertyBase viewModel)
        {
            ViewModel = viewModel;
        }

        public NotifyPropertyBase ViewModel { get; }
    }

    internal class PostponeBoardRefreshAndModifyMessage
    {
        public PostponeBoardRefreshAndModifyMessage(bool state)
        {
            State = state;
        }

        public bool State { get; }
    }

    internal class IgnoreUpdateLayersNotificationMessage
    {
        public IgnoreUpdateLayersNotificationMessage(bool state)
        {
            State = state;
        }

        public bool State { get; }
    }
}
