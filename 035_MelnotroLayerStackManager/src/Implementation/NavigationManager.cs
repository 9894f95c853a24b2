/*
 * Holds the substack id and tab id to show at startup and returns them unchanged. Disposing clears
 * only the tab id, to an empty string, and leaves the substack id as it was.
 */
using System;

using Melnotro.LayerStackManager.Services;

namespace Melnotro.LayerStackManager.Implementation
{
    public class NavigationManager : INavigationManager, IDisposable
    {
        public void SetStartupSubstack(Guid? id)
        {
            this.substackId = id;
        }

        public Guid? GetSubStack()
        {
            return this.substackId;
        }

        public void SetStartupTab(string id)
        {
            viewId = id;
        }

        public string GetStartupTab()
        {
            return viewId;
        }

        public void Dispose()
        {
            viewId = string.Empty;
        }

        string viewId;
        Guid? substackId;
    }
}
