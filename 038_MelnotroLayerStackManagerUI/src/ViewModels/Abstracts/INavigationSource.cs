using System;
using System.Collections.Generic;

namespace Melnotro.LayerStackManager.UI.ViewModels.Abstracts
{
    /// <summary>
    /// View model that exposes a hierarchical navigation path. The path can be read and restored as
    /// an ordered list of objects.
    /// </summary>
    public interface INavigationSource
    {
        /// <summary>
        /// Get navigation path
        /// </summary>
        /// <returns> The list of objects in the navigation path of hierarchical NavigationSource</returns>
        IList<object> GetNavigationPath();

        /// <summary>
        /// Set navigation path
        /// </summary>
        /// <param name="path"> The list of objects in the navigation path of hierarchical NavigationSource</param>
        void SetNavigationPath(IList<object> path);

        /// <summary>
        /// Raises when navigation structure is changed (e.g. <see cref="IBreadCrumb.BreadCrumbs"/>)
        /// This event should be raised internaly in ViewModel that implemented of <see cref="INavigationSource"/> 
        /// </summary>
        event EventHandler NavigationPathChanged;
    }
}
