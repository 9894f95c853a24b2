/*
 * Hosts a WPF UserControl as a server panel view: the control is placed in a WinForms ElementHost
 * that fills a new ServerPanelForm, and that form is passed with the view name and caption to the
 * ServerPanelView base.
 */
using System.Windows.Controls;
using System.Windows.Forms.Integration;
using DXP;

namespace MultiBoardAssembly.DocumentPanel.Common
{
    public class MultiBoardDocumentPanelView : ServerPanelView
    {
        public MultiBoardDocumentPanelView(UserControl argFrm, string argViewName, string argCaption) : base(CreateHostForm(argFrm), argViewName, argCaption)
        {
        }

        private static ServerPanelForm CreateHostForm(UserControl control)
        {
            var elementHost = new ElementHost();
            var host = new ServerPanelForm();
            elementHost.Child = control;
            host.Controls.Add(elementHost);
            elementHost.Dock = System.Windows.Forms.DockStyle.Fill;
            return host;
        }
    }
}
