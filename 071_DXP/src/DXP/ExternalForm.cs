using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using RT_ClientServerInterface;

namespace DXP
{
    /// <summary>
    /// A view made of a WinForms form that the host takes in by its window handle ("ExternalForm"
    /// service); disposing the view disposes the form.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public abstract class ExternalForm : SupportService, IExternalForm, IDisposable
    {
        protected ExternalForm(Form argFrm)
        {
            Frm = argFrm;
        }

        public Form Frm { get; }

        public IntPtr GetHandle()
        {
            return Frm.Handle;
        }

        public virtual void SetFocus()
        {
            Frm.Focus();
        }

        protected override bool SupportsServiceImpl(string argServiceName)
        {
            return argServiceName == ServiceNames.ExternalFormServiceName || base.SupportsServiceImpl(argServiceName);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                Frm.Dispose();
            }
        }
    }
}
