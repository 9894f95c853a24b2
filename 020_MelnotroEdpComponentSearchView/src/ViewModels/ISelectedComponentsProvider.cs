/*
 * Contract for sharing the current component selection together with an event that reports
 * changes.
 */
using System;
using System.Collections.Generic;
using Melnotro.Controls.Wpf;

namespace Melnotro.Edp.ComponentSearch.View.ViewModels
{
    public interface ISelectedComponentsProvider
    {
        event EventHandler SelectionChanged;

        // Provides bindable list
        ObservableCollectionEx<ComponentViewModel> SelectedComponents { get; }

        // Provides the actual list
        IEnumerable<ComponentViewModel> GetSelectedComponents();

        /// <summary>
        /// Returns a single selected component for callers that need just one.
        /// </summary>
        ComponentViewModel GetSelectedComponent();

        /// <summary>
        /// Replaces the selection; the flag asks that change events not be raised for this
        /// replacement.
        /// </summary>
        void ChangeSelection(IEnumerable<ComponentViewModel> newSelection, bool suppressChangeEvents);
    }
}
