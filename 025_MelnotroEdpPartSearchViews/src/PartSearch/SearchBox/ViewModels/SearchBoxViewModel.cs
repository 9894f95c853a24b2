/*
 * Drives a search text box with a suggestion drop-down: typing sets Text, which opens the
 * drop-down, and opening it triggers RefreshData. RefreshData shows a wait item and asks the
 * supply-chain part manager for up to ten suggestions when the text looks like a part number. It
 * shows them unless a newer refresh started in the meantime. The last text and its suggestions are
 * cached so the same text is not requested twice, and errors become a single error item. Focus and
 * select-all requests are passed to the view through events.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Melnotro.Controls.Wpf;
using Melnotro.Edp.PartSearch.Views.Common.Controls;
using Melnotro.Edp.Search.Common.View.Controls;
using Melnotro.Edp.SupplyChain.Contracts;
using Melnotro.Edp.SupplyChain.Contracts.PartSearch;
using Melnotro.Edp.SupplyChain.Contracts.PartSearch.Dto.Suggestions;

namespace Melnotro.Edp.PartSearch.Views.PartSearch.SearchBox.ViewModels
{
    public class SearchBoxViewModel : NotifyPropertyChangedBase, ITextBoxController
    {
        private static readonly IReadOnlyCollection<ISuggestionItem> EmptySuggestions =
            new ISuggestionItem[0];


        private static readonly IReadOnlyCollection<ISuggestionItem> WaitSuggestions =
            new[] {new WaitViewModel()};

        private const int MaxNumOfSuggestions = 10;
        private string previousText;
        private IReadOnlyCollection<ISuggestionItem> suggestions;
        private bool isSuggestionsShown;
        private bool isSearchFiltersShown;
        private string text;

        /// <summary>
        /// True only while SetTextProgrammatically runs, so text set by code neither opens the
        /// drop-down nor loads suggestions.
        /// </summary>
        private bool supressSuggestionLoad;

        private bool isFocused;

        /// <summary>
        /// Each RefreshData increments this; a refresh whose number no longer matches after
        /// awaiting discards its results, so only the latest request is shown.
        /// </summary>
        private int refreshVersion;


        private static ISuggestionsSearch SuggectionsSearchManager => SupplyChainEntry.Instance.PartManager;

        public bool IsSearchFiltersShown
        {
            get { return isSearchFiltersShown; }
            set
            {
                isSearchFiltersShown = value;
                OnPropertyChanged("IsSearchFiltersShown");
            }
        }

        public bool IsFocused
        {
            get { return isFocused; }
            set { Set(ref isFocused, value); }
        }

        public bool IsSuggestionsShown
        {
            get { return isSuggestionsShown; }
            set
            {
                isSuggestionsShown = value;
                OnPropertyChanged("IsSuggestionsShown");
                
                // Setting the flag to false also calls RefreshData, which returns at once because
                // the drop-down is closed.
                RefreshData();
            }
        }

        public string Text
        {
            get { return text; }
            set { SetAndRun(ref text, value, ShowSuggestions); }
        }

        public ObservableCollectionEx<ISuggestionItem> Suggestions { get; }

        public SearchBoxViewModel()
        {
            Suggestions = new ObservableCollectionEx<ISuggestionItem>();
        }

        public void SetTextProgrammatically(string value)
        {
            try
            {
                supressSuggestionLoad = true;
                Text = value;
            }
            finally
            {
                supressSuggestionLoad = false;
            }
        }

        public async void RefreshData()
        {
            if (!IsSuggestionsShown || supressSuggestionLoad)
            {
                return;
            }

            // Empty or null text leaves the current items as they are and does not increment the
            // version, so an earlier pending refresh still shows its result.
            if (!string.IsNullOrEmpty(text))
            {
                var version = ++refreshVersion;
                SetSuggestionsState(WaitSuggestions);

                // ConfigureAwait(true) resumes on the captured context, so the collection is
                // updated on the UI thread when the call started there.
                var results = await BuildSuggestionSet().ConfigureAwait(true);

                if (version != refreshVersion)
                {
                    return;
                }

                SetSuggestionsState(results);
            }
        }

        protected async Task<IReadOnlyCollection<ISuggestionItem>> LoadSuggestions()
        {
            try
            {
                if (SuggectionsSearchManager == null)
                {
                    return null;
                }

                // Returning the cached set for repeated text relies on BuildSuggestionSet having
                // stored suggestions for that same text.
                if (previousText == text && text != null)
                {
                    return suggestions;
                }

                // If a later call records a different text before this one finishes,
                // BuildSuggestionSet does not cache this call's result.
                previousText = text;

                // Text not recognized as a part number yields an empty set, which
                // SetSuggestionsState turns into closing the drop-down.
                if (!text.IsPartNumber())
                {
                    return EmptySuggestions;
                }

                var request = new SuggestionsRequest
                {
                    SearchString = text,
                    Size = MaxNumOfSuggestions
                };

                var data = await SuggectionsSearchManager.GetSuggestionsAsync(request).ConfigureAwait(false);

                return Convert(data.Suggestions);
            }
            catch (Exception exc)
            {
                // Unwraps nested AggregateExceptions so the message shown comes from the innermost
                // exception.
                while (exc is AggregateException && exc.InnerException != null)
                {
                    exc = exc.InnerException;
                }

                return new[] {new ErrorViewModel(exc.Message)};
            }
        }

        protected async Task<IEnumerable<ISuggestionItem>> BuildSuggestionSet()
        {
            var requestedText = text;
            var result = await LoadSuggestions().ConfigureAwait(false);
            if (previousText == requestedText)
            {
                suggestions = result;
            }

            return result;
        }

        private static IReadOnlyCollection<ISuggestionItem> Convert(IEnumerable<Melnotro.Edp.SupplyChain.Contracts.Dto.Suggestions.Suggestion> source)
        {
            return source == null
                ? EmptySuggestions
                : source.Select(SuggestionViewModel.Create).ToList().AsReadOnly();
        }

        private void ShowSuggestions()
        {
            if (supressSuggestionLoad)
            {
                return;
            }

            IsSuggestionsShown = true;
        }

        private void SetSuggestionsState(IEnumerable<ISuggestionItem> suggestionItems)
        {
            // A null set is treated as empty, and an empty set closes the drop-down.
            Suggestions.ReplaceAllSuppressChangeEvents(suggestionItems ?? new ISuggestionItem[0]);
            if (Suggestions.Count == 0)
            {
                IsSuggestionsShown = false;
            }
        }

        public event Action FocusRequested;
        public event Action SelectAllRequested;

        public void Focus()
        {
            var handler = FocusRequested;
            handler?.Invoke();
        }

        public void SelectAll()
        {
            var handler = SelectAllRequested;
            handler?.Invoke();
        }
    }
}
