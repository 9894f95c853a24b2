using System.Windows.Controls;
using System.Windows.Forms.Integration;
using Melnotro.Comments.UI.Interfaces;
using Melnotro.Comments.UI.ViewModels;

namespace Melnotro.Comments.UI.Views
{
    /// <summary>The comments panel: shows its view model; the host docks it through a Windows Forms control.</summary>
    public class CommentsPanelView : UserControl, IWinFormsHosted
    {
        private System.Windows.Forms.UserControl hostControl;

        public CommentsPanelView(CommentsPanelViewModel viewModel)
        {
            ViewModel = viewModel;
            DataContext = viewModel;
            Content = new ContentControl { Content = viewModel };
        }

        public CommentsPanelViewModel ViewModel { get; }

        public System.Windows.Forms.UserControl HostControl
        {
            get
            {
                if (hostControl == null)
                {
                    hostControl = new System.Windows.Forms.UserControl();
                    hostControl.Controls.Add(new ElementHost { Dock = System.Windows.Forms.DockStyle.Fill, Child = this });
                }

                return hostControl;
            }
        }

        public void SelectThread(string threadId) => ViewModel.SelectThread(threadId);
    }
}
