/*
 * Runs the disposal checks for one browser in order, initialisation first and then loading,
 * awaiting each before the next. Each check is disposed right after its wait, even if the wait
 * throws.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using CefSharp.WinForms;
using JetBrains.Annotations;

namespace MELMELIA.Controls.Browser
{
    public class CheckBrowserStateForDisposal
    {
        private readonly ChromiumWebBrowser m_browser;

        public CheckBrowserStateForDisposal([NotNull] ChromiumWebBrowser browser)
        {
            m_browser = browser;
        }

        public async Task WaitAsync()
        {
            foreach (CheckStateForDisposal check in EnumerateChecks())
            {
                await WaitAsync(check).ConfigureAwait(false);
            }
        }

        private static async Task WaitAsync(CheckStateForDisposal check)
        {
            using (check)
            {
                await check.WaitAsync().ConfigureAwait(false);
            }
        }

        /// <summary>
        /// This is lazily enumerated, so the loading check is only created after the initialisation
        /// wait completes.
        /// </summary>
        private IEnumerable<CheckStateForDisposal> EnumerateChecks()
        {
            yield return new CheckBrowserInitialised(m_browser);
            yield return new CheckBrowserNotLoading(m_browser);
        }
    }
}
