/*
 * Holds the start-up navigation choices: a nullable substack id and a tab view id, each with a
 * setter and a getter.
 */
using System;

namespace Melnotro.LayerStackManager.Services
{
    public interface INavigationManager : IDisposable
    {
        void SetStartupSubstack(Guid? id);
        Guid? GetSubStack();

        void SetStartupTab(string viewId);
        string GetStartupTab();
    }
}
