using System;
using MELMELIA.WinForms;

namespace MELMELIA.AppsCommon.Output
{
    /// <summary>
    /// The object the test output page's script calls (registered as "browserInterface"): circuit links
    /// and full connection-test output links clicked in the output. Calls arrive on the browser's
    /// thread and are passed to the output box's thread.
    /// </summary>
    internal class BrowserInterface
    {
        private readonly TestOutputBox m_outputBox;

        public event EventHandler CircuitHyperlinkClicked;
        public event EventHandler<CircuitElementErrorEventArgs> CircuitElementError;

        public BrowserInterface(TestOutputBox outputBox)
        {
            m_outputBox = outputBox;
        }

        /// <summary>A circuit link was clicked: it is shown in the circuit view; one the view cannot show is reported.</summary>
        public void CircuitLinkClicked(string url)
        {
            OnOutputBoxThread(() =>
            {
                CircuitHyperlinkClicked?.Invoke(this, EventArgs.Empty);
                var circuitView = m_outputBox.CircuitView;
                var error = circuitView?.HandleUrl(new Uri(url)).Item2;
                if (error != null)
                    CircuitElementError?.Invoke(this, new CircuitElementErrorEventArgs(error, circuitView.ProjectPath));
            });
        }

        /// <summary>The full connection-test output link of a test was clicked.</summary>
        public void ShowFullConnTestOutput(string filepath, int startingMode, string nets)
        {
            OnOutputBoxThread(() => m_outputBox.ShowFullConnTestOutput(filepath, startingMode, nets));
        }

        private void OnOutputBoxThread(Action action)
        {
            if (!m_outputBox.IsDisposed)
                m_outputBox.BeginInvokeIfRequired(action);
        }
    }
}
