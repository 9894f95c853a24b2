/*
 * Drives the embedded browser that shows one project's history page. The constructor creates the
 * browser form through the host's WebAppHost module and subscribes to its location changes. The
 * navigate command sets a session cookie for the page's origin and then queues the navigation.
 * Each location change clears the loading flag that the constructor and the command set.
 */
using System;
using System.Windows.Input;
using System.Windows.Threading;
using Melnotro.Controls.Wpf;
using DXP;
using ProjectHistory.Utility;

namespace ProjectHistory  
{
    public class BrowserViewModel : NotifyPropertyChangedBase, IDisposable
    {
        /// <summary>
        /// Name of the cookie that carries the interactor's session id to the history page.
        /// </summary>
        private const string SessionCookie = "ALU_SID_1";
        private static readonly ILogger log = LoggerManager.GetLogger();

        private readonly X2Interactor interactor;
        private bool isLoading;

        public BrowserViewModel(ProjectInfo projectInfo, X2Interactor interactor)
        {
            ProjectInfo = projectInfo;
            this.interactor = interactor;

            NavigateToProjectHistoryCommand = new SimpleCommand(NavigateToProjectHistoryCommandExecute);

            var browserOptions = new TBrowserOptionsSet(TBrowserOptions.bopAllowImpersonateSharing);
            var webAppHostModule = IClientHelper.GetServerModuleByName(GlobalVars.Client, "WebAppHost") as IWebAppHostModule;
            Browser = (IHTMLViewExternalForm) webAppHostModule?.CreateSimpleBrowserForm(null, browserOptions);
            ((IHTMLViewWithEvents) Browser).SetOnLocationChange(new HTMLViewLocationChangeEvent(OnLocationChanged));

            // Loading starts true, so the page shows as loading until the first location change
            // arrives.
            IsLoading = true;
        }

        public ProjectInfo ProjectInfo { get; }
        public ICommand NavigateToProjectHistoryCommand { get; }

        public IHTMLViewExternalForm Browser { get; }

        public bool IsLoading
        {
            get => isLoading;
            private set => Set(ref isLoading, value);
        }

        private ICookieSetter CookieSetter => (ICookieSetter)Browser;

        private void NavigateToProjectHistoryCommandExecute()
        {
            log.Info($"Navigating to '{ProjectInfo.ProjectHistoryUrl}...'");
            IsLoading = true;

            // Need cookies to be set before we navigate to the locations that require a cookie.
            var timestampUntilExpiration = DateTime.UtcNow.Subtract(new DateTime(1970, 1, 1)); // unix timestamp in seconds
            // The expiration is now plus 86,400 seconds, truncated to whole seconds: a current
            // value of 1,000,000 seconds gives 1,086,400.
            var cookieExpiration = (long) timestampUntilExpiration.Add(TimeSpan.FromDays(1)).TotalSeconds;

            // Clearing path, query and fragment leaves only the scheme, host and port, so the
            // cookie is set against the site root.
            var uriBuilder = new UriBuilder(ProjectInfo.ProjectHistoryUrl)
            {
                Path = string.Empty,
                Query = string.Empty,
                Fragment = string.Empty
            };
            CookieSetter.SetCookie(uriBuilder.Uri.AbsoluteUri, SessionCookie, interactor.GetSessionId(),
                false, false, true, cookieExpiration);
            // Navigation is queued on the current dispatcher at Loaded priority, so it runs after
            // the cookie call has already returned.
            Dispatcher.CurrentDispatcher.InvokeAsync(
                () => { Browser.NavigateTo(ProjectInfo.ProjectHistoryUrl); }, DispatcherPriority.Loaded);
        }

        private void OnLocationChanged(string argNewLocation)
        {
            log.Debug($"Page '{ProjectInfo.ProjectHistoryUrl}' loaded");
            IsLoading = false;
        }

        public void Dispose()
        {
            (Browser as IDisposable).Dispose();
        }
    }
}
