using Melnotro.Designer.InteractiveProperties.Contracts;
using Melnotro.Designer.InteractiveProperties.Views;
using RT_ClientServerInterface;
using System.Collections.Generic;

namespace Melnotro.OptionsPages.Service.Interfaces
{
    /// <summary>
    /// The options page provider interface which can expose different infos regarding the options page.
    /// </summary>
    public interface IOptionsPageProvider
    {
        #region Properties
        /// <summary>
        /// Gets the server name which hosts the provider.
        /// </summary>
        string ServerName { get; }

        /// <summary>
        /// Gets the page name which represents the provider.
        /// </summary>
        string PageName { get; }

        /// <summary>
        /// Gets the help topic name which belongs to this page.
        /// </summary>
        string HelpTopicName { get; }
        #endregion

        /// <summary>
        /// Gets the optoins page instance.
        /// </summary>
        /// <param name="param">Additional ViewModel settings or initialization parameter which can be consumed by the provider.</param>
        IOptionsPage GetPage(object param);

        /// <summary>
        /// Get the optoins page behaviors which are bound when the ViewModel is created.
        /// </summary>
        /// <param name="viewModel">The ViewModel which is bound to the UI.</param>
        IEnumerable<IBehavior> GetBehaviors(BaseViewModel viewModel);

        /// <summary>
        /// Returns true when the ToolsPanel is visible.
        /// </summary>
        bool IsToolsPanelVisible { get; }

        /// <summary>
        /// Returns the default measurement system for the options page.
        /// </summary>
        MeasurementSystem DefaultMeasurementSystem { get; }
        /// <summary>
        /// Loads the page's current values into the view model before it is shown.
        /// </summary>
        void SetInitialState(IViewModel viewModel);
        /// <summary>
        /// Writes the view model's edited values back when the user applies the page.
        /// </summary>
        void ApplyChanges(IViewModel viewModel);
    }
}
