/*
 * Windows Forms editor form that hosts the WPF MainView in an ElementHost filling the form, and
 * stores the MainViewModel as that view's DataContext. On disposal the hosted WPF child is
 * detached before the base form is disposed.
 */
using ComponentSync.Server.Views;
using DXP;
using System.Windows.Forms;
using System.Windows.Forms.Integration;

namespace ComponentSync.Server.ServerDocument
{
    public class ComponentSyncServerEditForm : ServerEditorForm
    {
        private readonly ElementHost wpfHost;

        public ComponentSyncServerEditForm()
        {
            wpfHost = new ElementHost
            {
                Child = new MainView(),
                Dock = DockStyle.Fill
            };
            this.Controls.Add(wpfHost);
        }

        public ComponentSync.Server.ViewModels.MainViewModel MainViewModel
        {
            // Returns null when the DataContext is not a MainViewModel, for example before one has
            // been set.
            get { return ((MainView)wpfHost.Child).DataContext as ComponentSync.Server.ViewModels.MainViewModel; }
            set { ((MainView)wpfHost.Child).DataContext = value; }
        }

        protected override void Dispose(bool disposing)
        {
            wpfHost.Child = null;
            base.Dispose(disposing);
        }
    }
}
