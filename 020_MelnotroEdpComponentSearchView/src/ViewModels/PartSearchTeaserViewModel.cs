using System;
using System.Windows.Input;
using Melnotro.Controls.Wpf;
using Melnotro.Controls.Wpf.Extensions;
using Melnotro.Edp.PartSearch.Interfaces;
using DevExpress.Mvvm;

namespace Melnotro.Edp.ComponentSearch.View.ViewModels
{
    /// <summary>
    /// View model representing the part search teaser view
    /// </summary>
    public class PartSearchTeaserViewModel : NotifyPropertyChangedBase
    {
        public ICommand GoToPartSearchCommand { get; }
        
        private bool hasResult;
        
        /// <summary>
        /// Check if we have found results
        /// </summary>
        public bool HasResult
        {
            get => hasResult;
            private set => Set(ref hasResult, value, nameof(HasResult));
        }

        private bool hasError;
        
        /// <summary>
        /// Check if the result return us an error
        /// </summary>
        public bool HasError
        {
            get => hasError;
            private set => Set(ref hasError, value, nameof(HasError));
        }

        private string errorText;
        
        /// <summary>
        /// Error text to show if last call gives us an error
        /// </summary>
        public string ErrorText
        {
            get => errorText;
            private set => Set(ref errorText, value, nameof(ErrorText));
        }

        private string searchString;
        
        /// <summary>
        /// The text searched
        /// </summary>
        public string SearchString
        {
            get => searchString;
            set => Set(ref searchString, value, nameof(SearchString));
        }

        private int countWithModels;
        
        /// <summary>
        /// The amount of results returned by part search
        /// </summary>
        public int CountWithModels
        {
            get => countWithModels;
            // DisplayResults depends on this count, so it is notified as well.
            private set => SetAndNotifyChangedProperties(ref countWithModels, value, nameof(CountWithModels), nameof(DisplayResults));
        }


        private bool isLoading;
        
        /// <summary>
        /// Check if we are currently loading the part search count
        /// </summary>
        public bool IsLoading
        {
            get => isLoading;
            // Also notifies DisplayResults, which is hidden while loading.
            set => SetAndNotifyChangedProperties(ref isLoading, value, nameof(IsLoading), nameof(DisplayResults));
        }
        
        /// <summary>
        /// Check if we should display the results
        /// </summary>
        public bool DisplayResults => !IsLoading && CountWithModels > 0;

        /// <summary>
        /// Create a part search teaser viewmodel
        /// </summary>
        public PartSearchTeaserViewModel()
        {
            GoToPartSearchCommand = new SimpleCommand(GoToPartSearch);
        }

        /// <summary>
        /// Reset the teaser when a new search is done
        /// </summary>
        public void Reset()
        {
            // Leaves ErrorText and SearchString as they are.
            this.HasResult = false;
            this.HasError = false;
            this.CountWithModels = 0;
        }
        
        /// <summary>
        /// Start a part search based on the search text provided.
        /// Call the part search API to get the count of results with models found
        /// </summary>
        /// <param name="text">The text to search</param>
        public async void StartSearch(string text)
        {
            // Does nothing when part search is not available, leaving the current state.
            if (PartSearchEntry.Instance == null)
            {
                return;
            }

            // Blank text clears the count and error without calling the service.
            if (string.IsNullOrWhiteSpace(text))
            {
                IsLoading = false;
                HasError = false;
                this.CountWithModels = 0;
                return;
            }
        
            try
            {
                IsLoading = true;
                SearchString = text;
                var search = await PartSearchEntry.Instance.GetPredictedPartSearchResultCountAsync(text);
                if (search.Success)
                {
                    HasResult = search.CountWithModels > 0;
                    HasError = false;
                    this.CountWithModels = search.CountWithModels;
                }
                else
                {
                    HasResult = false;
                    HasError = true;
                    // The previous count is kept on failure; HasResult is false, though
                    // DisplayResults may stay true.
                    ErrorText = search.ErrorText;
                }
            }
            catch (Exception)
            {
                // Any exception resets the teaser to no result and no error.
                Reset();
            }
            finally
            {
                // Runs on every path so the loading flag never stays set.
                IsLoading = false;
            }
        }

        /// <summary>
        /// Run a search in the part search panel with the text the user had search before
        /// </summary>
        private void GoToPartSearch()
        {
            // Uses the last searched text, not the current input.
            PartSearchEntry.Instance.ShowSearchPanel(SearchString);
        }
    }
}
