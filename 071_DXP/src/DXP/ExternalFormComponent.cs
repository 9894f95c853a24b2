using System;
using System.Windows.Forms;
using RT_ClientServerInterface;

namespace DXP
{
    /// <summary>
    /// Hosts a host-drawn form (a preview, a browser) in a control of the plug-in: the host draws
    /// into the control's window, found by Handle.
    /// </summary>
    public class ExternalFormComponent
    {
        private readonly Control control;
        private IExternalForm externalForm;

        public ExternalFormComponent(Control control)
        {
            this.control = control;
        }

        public IntPtr Handle => control.Handle;

        public IExternalForm GetExternalForm()
        {
            return externalForm;
        }

        public void SetExternalForm(IExternalForm form)
        {
            externalForm = form;
        }
    }
}
