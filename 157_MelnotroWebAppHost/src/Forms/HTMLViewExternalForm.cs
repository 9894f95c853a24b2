using System.Runtime.InteropServices;
using System.Windows.Forms;
using CefSharp.WinForms;
using Melnotro.WebAppHost.Constants;
using RT_WebAppHost;

namespace Melnotro.WebAppHost.Forms
{
    /// <summary>
    /// Browser form of the WebAppHost server: an embedded browser filling the form. The host
    /// navigates it through NavigateTo; derived forms change how destinations and addresses map.
    /// </summary>
    public class HTMLViewExternalForm : Form, IHTMLViewExternalForm, IHTMLViewWithEvents
    {
        private readonly ChromiumWebBrowser browser = new ChromiumWebBrowser { Dock = DockStyle.Fill };
        private IHTMLViewLocationChangeEvent locationChangeHandler;

        public HTMLViewExternalForm(bool useThemedBackground)
        {
            FormBorderStyle = FormBorderStyle.None;
            UseThemedBackground = useThemedBackground;
            Controls.Add(browser);
            browser.AddressChanged += (s, e) =>
            {
                Text = GetCaption();
                locationChangeHandler?.Invoke(GetAddress());
            };
        }

        public bool UseThemedBackground { get; }

        public void NavigateTo([MarshalAs(UnmanagedType.BStr)] string argUrl)
        {
            NavigateToImpl(argUrl);
        }

        public void SetOnLocationChange(IHTMLViewLocationChangeEvent argHandler)
        {
            locationChangeHandler = argHandler;
        }

        protected virtual void NavigateToImpl(string url)
        {
            browser.Load(url);
        }

        /// <summary>
        /// The browser's current address; about:blank before anything was loaded.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual string GetAddress()
        {
            return browser.Address ?? UriConsts.AboutBlank;
        }

        public virtual string GetCaption()
        {
            return GetAddress();
        }
    }
}
