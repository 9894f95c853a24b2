/*
 * Defines search accuracy levels and a filter contract that picks one level and raises
 * SelectionChanged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Melnotro.Edp.ComponentSearch.View.ViewModels.FindSimilarComponents
{
    public enum SearchAccuracy
    {
        Any, 
        Same,
        Similar,
        Different,
        /// <summary>
        /// Nothing has the same value as Any, which is zero, so the two cannot be told apart at
        /// runtime.
        /// </summary>
        Nothing = Any,
    }

    public interface ISearchAccuracyFilter : INotifyPropertyChanged
    {
        string Name { get; set; }

        string DisplayName { get; set; }

        SearchAccuracy SearchAccuracy { get; set; }

        IEnumerable<SearchAccuracy> AvailableSearchAccuracies { get; }

        bool IsEnabled { get; }

        string Id { get; }

        event Action SelectionChanged;
    }
}
