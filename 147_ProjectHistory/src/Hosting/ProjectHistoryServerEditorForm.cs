/*
 * Windows Forms editor that fills itself with an ElementHost holding the WPF BrowserView. The view
 * model behind that view is built from the owning document's project and interactor. The form
 * paints no background of its own, so only the hosted content is drawn.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using DXP;

namespace ProjectHistory.Hosting
{
    internal class ProjectHistoryServerEditorForm : ServerEditorForm
    {
        private readonly ElementHost wpfHost;

        public ProjectHistoryServerEditorForm(ProjectHistoryServerDocument document)
        {
            SetTransparentBackground();
            
            wpfHost = new ElementHost {Dock = DockStyle.Fill};
            Controls.Add(wpfHost);

            BrowserViewModel = new BrowserViewModel(document.ProjectInfo, document.X2Interactor);
            
            var view = new BrowserView(BrowserViewModel);
            wpfHost.Child = view;
        }

        public BrowserViewModel BrowserViewModel { get; }
        
        /// <summary>
        /// The style flag must be set before BackColor: Windows Forms rejects a transparent
        /// BackColor on a control that lacks the transparent-background style.
        /// </summary>
        private void SetTransparentBackground()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            BackColor = Color.Transparent;
        }

        /// <summary>
        /// Left empty so the form does not paint a background over the hosted content.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
        }

        protected override void Dispose(bool disposing)
        {
            // When disposing, the browser is disposed and the WPF child detached before the base
            // form is torn down.
            if (disposing)
            {
                BrowserViewModel.Dispose();
                wpfHost.Child = null;
            }
            base.Dispose(disposing);
        }
    }
}
