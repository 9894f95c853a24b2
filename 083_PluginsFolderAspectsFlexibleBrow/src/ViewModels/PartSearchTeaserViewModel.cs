/*
 * Backs a small teaser that predicts how many part search results with models a text would return.
 * It also offers a command that opens the full part search panel for that text. StartSearch does
 * the work: it does nothing when no part search entry exists, and it clears the count for blank
 * text. Otherwise it sets IsLoading, awaits the predicted count and stores either the count or the
 * error text. DisplayResults is derived from IsLoading and CountWithModels, so the setters of
 * those two also raise a change notification for it.
 */
namespace Plugins.FolderAspects.FlexibleBrowseItems.Wpf.ViewModels
{
    using System;
    using System.Windows.Input;
    using Melnotro.Controls.Wpf;
    using Melnotro.Edp.PartSearch.Interfaces;

    public class PartSearchTeaserViewModel : NotifyPropertyChangedBase
    {
        private int countWithModels;
        private string errorText;
        private bool hasError;
        private bool hasResult;
        private bool isLoading;
        private string searchString;

        public PartSearchTeaserViewModel()
        {
            GoToPartSearchCommand = new SimpleCommand(GoToPartSearch);
        }

        public bool HasResult
        {
            get { return hasResult; }
            private set { Set(ref hasResult, value); }
        }

        public bool HasError
        {
            get { return hasError; }
            private set { Set(ref hasError, value); }
        }

        public string ErrorText
        {
            get { return errorText; }
            private set { Set(ref errorText, value); }
        }

        public string SearchString
        {
            get { return searchString; }
            set { Set(ref searchString, value); }
        }

        public int CountWithModels
        {
            get { return countWithModels; }
            private set
            {
                // DisplayResults is passed as an extra name so that the derived property is
                // refreshed whenever the count changes.
                SetAndNotifyChangedProperties(ref countWithModels, value, nameof(CountWithModels), nameof(DisplayResults));
            }
        }

        public bool IsLoading
        {
            get { return isLoading; }
            set
            {
                SetAndNotifyChangedProperties(ref isLoading, value, nameof(IsLoading), nameof(DisplayResults));
            }
        }

        public bool DisplayResults
        {
            // For example, with IsLoading false and CountWithModels 3 this is true; while loading
            // it is always false.
            get { return !IsLoading && CountWithModels > 0; }
        }

        public ICommand GoToPartSearchCommand { get; }

        public void Reset()
        {
            HasResult = false;
            HasError = false;
            CountWithModels = 0;
        }

        /// <summary>
        /// async void, so callers cannot await completion. With overlapping calls, whichever
        /// finishes last sets the final state. Exceptions from the await are caught below.
        /// </summary>
        public async void StartSearch(string text)
        {
            if (PartSearchEntry.Instance == null)
            {
                // Leaves all state unchanged when part search is not available.
                return;
            }

            if (String.IsNullOrWhiteSpace(text))
            {
                // Blank text clears the count and error but keeps HasResult and SearchString as
                // they were.
                IsLoading = false;
                HasError = false;
                CountWithModels = 0;
                return;
            }

            try
            {
                IsLoading = true;
                SearchString = text;
                var result = await PartSearchEntry.Instance.GetPredictedPartSearchResultCountAsync(text);
                if (result.Success)
                {
                    HasResult = result.CountWithModels > 0;
                    HasError = false;
                    CountWithModels = result.CountWithModels;
                }
                else
                {
                    // A failed result clears HasResult and exposes its error text.
                    HasResult = false;
                    HasError = true;
                    ErrorText = result.ErrorText;
                }
            }
            catch (Exception)
            {
                // Any exception resets the flags and count; ErrorText keeps its previous value.
                Reset();
            }
            finally
            {
                // Runs after success, failure or exception, so DisplayResults is recalculated once
                // loading ends.
                IsLoading = false;
            }
        }

        private void GoToPartSearch()
        {
            // Opens the panel with the last text given to StartSearch or set through SearchString.
            PartSearchEntry.Instance.ShowSearchPanel(SearchString);
        }
    }
}
