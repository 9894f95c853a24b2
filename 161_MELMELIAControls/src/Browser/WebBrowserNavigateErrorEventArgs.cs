/*
 * Carries the URL, frame and status code of a failed navigation to event handlers, along with a
 * Cancel flag they can change.
 */
namespace MELMELIA.Controls.Browser
{
    using System;

    public class WebBrowserNavigateErrorEventArgs : EventArgs
    {
        private readonly string m_url;
        private readonly string m_frame;
        private readonly int m_status;

        public WebBrowserNavigateErrorEventArgs(string url, string frame, int statusCode, bool cancel)
        {
            this.m_url = url;
            this.m_frame = frame;
            this.m_status = statusCode;
            this.Cancel = cancel;
        }

        public string Url => this.m_url;

        public string Frame => this.m_frame;

        public int StatusCode => this.m_status;

        /// <summary>
        /// Only Cancel has a setter, so handlers can change it while the other values stay as
        /// constructed.
        /// </summary>
        public bool Cancel { get; set; }
    }
}
