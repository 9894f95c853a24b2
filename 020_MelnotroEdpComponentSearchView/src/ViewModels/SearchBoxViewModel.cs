/*
 * Keeps the search box text and the keyword filter of the current category context in step. Typed
 * text stays in SearchText until a search command copies it into SearchKeywordFilter. Only if the
 * filter then reports a change is the keyword pushed to the current search context, its filter
 * settings saved, the running search stopped and the filters applied again. SetCategoryContext
 * reloads the keyword from the new context, except that text edited before any context exists is
 * kept.
 */
using System.Windows.Input;
using Melnotro.Common.Wpf;
using Melnotro.Controls.Wpf;
using Melnotro.Controls.Wpf.Dialogs;
using Melnotro.Edp.ComponentSearch.Interfaces;
using Melnotro.Edp.Search.Common.Interfaces.Dto.Filters;
using Melnotro.Edp.Search.Common.View.Services;
using Melnotro.Edp.Search.Common.View.ViewModels.Filters;

namespace Melnotro.Edp.ComponentSearch.View.ViewModels
{
  public class SearchBoxViewModel : ViewModelBase
  {
    private readonly IInternalOptions internalOptions;
    private CategoryContextViewModel currentContext;
    private string searchText;
    private ICommand startAutoSearchCommand;
    private ICommand startSearchCommand;
    private ICommand keywordEditedCommand;
    /// <summary>
    /// Set by KeywordEditedCommand and cleared after a search is applied; it only blocks the
    /// keyword reload while no context has been set yet.
    /// </summary>
    private bool keywordEdited;

    public SearchBoxViewModel(IEventManager eventManager, IInternalOptions internalOptions)
    {
      SearchKeywordFilter = new TextValueFilterViewModel(eventManager, ParameterFilterValue.Empty, "KeywordFilterChanged");
      this.internalOptions = internalOptions;
    }

    public TextValueFilterViewModel SearchKeywordFilter { get; }

    public string SearchText
    {
      get { return searchText; }
      set { Set(ref searchText, value); }
    }

    public ICommand StartSearchCommand
    {
      get { return startSearchCommand ?? (startSearchCommand = new SimpleCommand(() => StartSearch(true))); }
    }

    public ICommand StartAutoSearchCommand
    {
      get
      {
        // An auto search keeps the typed text, and it can run only while the internal options
        // enable auto search.
        return startAutoSearchCommand
               ?? (startAutoSearchCommand = new SimpleCommand(() => StartSearch(false), () => internalOptions.IsAutoSearchEnabled));
      }
    }
    
    public ICommand KeywordEditedCommand
    {
      get { return keywordEditedCommand ?? (keywordEditedCommand = new SimpleCommand(OnKeywordEdited)); }
    }

    public void SetCategoryContext(CategoryContextViewModel newContext)
    {
      // The freeze around the text changes stops them from raising selection-changed events on the
      // filter.
      SearchKeywordFilter.FreezeSelectionChangedEvents();
      // The keyword is reloaded unless the user edited it before any context existed. Example:
      // with no context yet and keywordEdited true, the typed text survives the first switch; any
      // later switch replaces it.
      if (!keywordEdited || currentContext != null)
      {
        // Null request parameters or a null keyword both give an empty filter text.
        var newKeyword = newContext.SearchRequestParameters?.Keyword;
        SearchText = string.Empty;
        SearchKeywordFilter.Text = newKeyword ?? string.Empty;
      }
      SearchKeywordFilter.UnFreezeSelectionChangedEvents();

      currentContext = newContext;
    }

    private SearchContextViewModel GetCurrentSearchContext()
    {
      return currentContext?.SearchContextViewModel;
    }

    private void StartSearch(bool clearText)
    {
      SearchKeywordFilter.Text = searchText;

      // If copying the text leaves the filter unmodified, no search is started and only the text
      // may be cleared.
      if (SearchKeywordFilter.IsModified)
      {
        var currentSearchContext = GetCurrentSearchContext();
        if (currentSearchContext != null)
        {
          currentSearchContext.Keyword = searchText;
          currentSearchContext.SaveFiltersSettings();
          currentSearchContext.StopSearch();
          // The task is not awaited, so StartSearch returns before the filters finish applying.
          currentSearchContext.ApplyFiltersAsync().ConfigureAwait(true);
          keywordEdited = false;
        }
      }
      if (clearText)
        SearchText = string.Empty;
    }

    private void OnKeywordEdited()
    {
      keywordEdited = true;
    }

    /// <summary>
    /// Clears both texts and the context keyword without starting a new search.
    /// </summary>
    public void ClearFilter()
    {
      SearchKeywordFilter.Text = string.Empty;
      SearchText = string.Empty;
      var searchContext = GetCurrentSearchContext();
      if (searchContext != null)
      {
        searchContext.Keyword = string.Empty;
      }
    }

    public void FocusOnSearchText()
    {
      SearchKeywordFilter.FocusOnSearchText();
    }
  }
}
