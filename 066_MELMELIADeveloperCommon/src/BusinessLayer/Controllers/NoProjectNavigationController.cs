/*
 * Acts as a navigation controller for when navigation is unavailable. Every navigation request
 * returns an already completed task without doing anything. CanNavigate, CanGoBack and
 * CanGoForward all report false, so callers that check them first never try to move.
 */
using System.Threading.Tasks;
using Autofac;
using MELMELIA.AppsCommon.BusinessLayer;
using MELMELIA.AppsCommon.BusinessLayer.Controllers;
using MELMELIA.AppsCommon.Categorisation;
using MELMELIA.Common;

namespace MELMELIA.DeveloperCommon.BusinessLayer.Controllers
{
    [Lifetime(Lifetime.InstancePerScope, LifetimeScope.Application)]
    public class NoProjectNavigationController : INavigationController
    {
        public bool CanNavigate => false;

        public Task GotoIdentifierAsync(IIdentifier id)
        {
            return Task.CompletedTask;
        }

        /// <summary>
        /// All four arguments are ignored, so no history is cleared even when clearHistory is true.
        /// </summary>
        public Task GotoLocationAsync(ApplicationLocation gotoLocation = null,
            ApplicationLocation curLocation = null,
            bool clearHistory = true,
            NavigationDirection direction = NavigationDirection.BackAndForwards)
        {
            return Task.CompletedTask;
        }

        public Task GoToScreenAsync(ScreenId screenId)
        {
            return Task.CompletedTask;
        }

        public bool CanGoBack => false;

        public bool CanGoForward => false;

        /// <summary>
        /// Does nothing; no view is brought into sight.
        /// </summary>
        public void EnsureVisible()
        {
        }

        public Task GotoCategorisationAsync(CategorisationData categorisation)
        {
            return Task.CompletedTask;
        }
    }
}
