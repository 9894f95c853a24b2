/*
 * Opens a file-based search dialog from the local library manager and feeds what it finds into the
 * search sources view model. Show stores the source and the interruptor the dialog hands back.
 * When results arrive, SearchResultHandler registers the source as a virtual source, makes it
 * current and looks up its category context. It marks that context as loading and routes its
 * cancellation to the interruptor. PageHandler appends later pages to that context, and pages that
 * arrive before a context is found are dropped.
 */
using System;
using Melnotro.Edp.ComponentSearch.ClientWrapper;
using Melnotro.Edp.ComponentSearch.Interfaces.SearchSources;
using RT_CommonInterfaces;
using Melnotro.Edp.ComponentSearch.Interfaces;

namespace Melnotro.Edp.ComponentSearch.View.ViewModels
{
  public class FileBasedSearchDialogPresenter
  {
    private readonly SearchSourcesViewModel sourcesViewModel;
    private readonly LocalLibraryManager localLibraryManager;
    private IInterruptor interruptor;
    private IFileBasedSearchSource source;
    private RootCategoryContextViewModel categoryContext;

    public FileBasedSearchDialogPresenter(SearchSourcesViewModel sourcesViewModel, LocalLibraryManager localLibraryManager)
    {
      this.sourcesViewModel = sourcesViewModel;
      this.localLibraryManager = localLibraryManager;
    }

    public bool Show()
    {
      source = localLibraryManager.GetFileBasedSearchSource();

      // The dialog sets interruptor through the out parameter and keeps both handlers as
      // callbacks; the dialog's boolean is returned unchanged.
      return source.ShowFileBasedSearchDialog(out interruptor, SearchResultHandler, PageHandler);
    }

    private void PageHandler(SearchResultPage searchResultPage)
    {
      categoryContext?.SearchContextViewModel.AddPageResult(searchResultPage);
    }

    private void SearchResultHandler(ISearchResultEnumerator searchEnumerator)
    {
      sourcesViewModel.AddOrReplaceVirtualSource(source);
      sourcesViewModel.SetCurrentSourceContext(source.Guid);
      categoryContext = sourcesViewModel.GetCategoryContextBySourceGuid(source.Guid);
      if (categoryContext != null)
      {
        categoryContext.SearchContextViewModel.IsLoading = true;
        categoryContext.SearchContextViewModel.CancellationRequested += () =>
        {
          // The field is read when cancellation fires, so this interrupts whatever interruptor
          // Show stored last.
          interruptor.Interrupt();
        };
      }        
    }
  }
}
