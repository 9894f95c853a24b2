/*
 * A view model for a search tab that keeps a list of search templates, runs the selected one and
 * shows the hits in a folder details view and a revision details view. The list always starts with
 * one shared generic template; saved templates are added from the vault's search template service
 * when the vault matches the enterprise vault GUID. A search builds an in-memory result folder and
 * passes it, with the template, to the folder details view. Vault notifications whose parent
 * folder GUID matches that folder's GUID drive the revision details view. Navigation URLs,
 * quick-search requests and view actions all end in the same select-then-search path.
 * OnSatisfyImports must run before any search, because that is where the detail views are bound.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Melnotro.Controls.Wpf;
using VaultExplorer.Common;
using VaultExplorer.Common.Classes;
using VaultExplorer.Common.Entities.Common;
using VaultExplorer.Common.Entities.SDK;
using VaultExplorer.Common.Entities.SDK.FolderEntities;
using VaultExplorer.Common.Entities.SDK.RevisionEntities;
using VaultExplorer.Common.Enums;
using VaultExplorer.Common.EventArguments;
using VaultExplorer.Common.Interfaces;
using VaultExplorer.Common.Interfaces.DynamicButtons;
using VaultExplorer.Common.Interfaces.Services;
using VaultExplorer.Common.Interfaces.UI;
using VaultExplorer.Common.Licensing;
using VaultExplorer.Common.Managers;
using VaultExplorer.Common.NotificationEntities;
using VaultExplorer.Common.PluginStateArguments;
using VaultExplorer.Common.Utils;
using VaultExplorer.Common.Wpf;
using DXP;
using Plugins.AdvancedSearch.Wpf.Properties;
using Plugins.AdvancedSearch.Wpf.Views;

namespace Plugins.AdvancedSearch.Wpf.ViewModels
{
  public class GenericSearchViewModel : AbstractAggregatedPlugin, IComponentCompositionTarget, IFolderDetailsHeaderViewOwner
  {
    #region Static fields and constants

    public const string ViewName = @"Generic Search";
    /// <summary>
    /// One static instance shared by every view model. Its empty GUID marks it as the generic
    /// search: GetFinishSearchEventArgs shows its filter text instead of a name, and generated
    /// templates use that GUID as their parent. Quick searches overwrite its SearchFilter in place.
    /// </summary>
    internal static readonly SearchTemplateModel GenericSearchTemplate = new SearchTemplateModel
    {
      Name = Resources.Generic_Search_Name,
      GUID = string.Empty
    };

    #endregion Static fields and constants

    #region Fields

    private readonly QuickSearchViewModel quickAccess;
    private readonly DelphiNotificationManager delphiNotificationManager;
    /// <summary>
    /// Set in OnSatisfyImports; the selection getters and HideSearchResults dereference these views
    /// without null checks.
    /// </summary>
    private IFolderViewMain searchFolderView;
    private IRevisionDetailsView revisionDetailsView;
    private IFolderDetailsView folderDetailsView;
    /// <summary>
    /// Guards InitializeTree so the template list is rebuilt only once until Refresh clears it.
    /// While false, vault notifications are ignored.
    /// </summary>
    private bool isInitialized;

    [Import] private IPluginsManager pluginsManager;
    [Import] private IComponentCompositionService compositionService;
    [Import] private IUserInteractionService userInteractionService;

    /// <summary>
    /// Written only through SelectSearchTemplate, which also hides results and loads the template's
    /// parameters.
    /// </summary>
    private SearchTemplateModel selectedSearchTemplate;
    private SearchTemplateModel focusedSearchTemplate;
    private IView folderDataView;

    #endregion Fields

    #region Public properties

    public SearchTemplateModel SelectedSearchTemplate
    {
      get => selectedSearchTemplate;
      set => SelectSearchTemplate( value, true );
    }

    public SearchTemplateModel FocusedSearchTemplate
    {
      get => focusedSearchTemplate;
      set => Set( ref focusedSearchTemplate, value );
    }

    public QuickSearchViewModel QuickAccess => quickAccess;

    #endregion Public properties

    #region Private AutoProperties

    private readonly FolderDetailsFrame folderDetailsFrame = new FolderDetailsFrame();
    private readonly RevisionDetailsFrame revisionDetailsFrame = new RevisionDetailsFrame();
    private readonly NotificationObserver notificationObserver = new NotificationObserver();
    /// <summary>
    /// While busy, SelectSearchTemplate passes true as the second argument of LoadParameters.
    /// UrlSearch holds it busy around its template selection.
    /// </summary>
    private readonly BusyMonitor skipParametersDefaultsMonitor = new BusyMonitor();
    /// <summary>
    /// One cache slot per AccessRights value except AC_INVALID, ordered by numeric value.
    /// HasTemplatePrivilege picks a slot by the base-2 logarithm of the right, so the value 1 maps
    /// to slot 0 and 4 to slot 2. Every slot starts as a denied entry.
    /// </summary>
    private PermissionRequestInfo[] lastPermissionRequests = Enum.GetValues( typeof( AccessRights ))
      .Cast<AccessRights>()
      .Where( ar => ar != AccessRights.AC_INVALID )
      .OrderBy( ar => ( int ) ar )
      .Select( ar => new PermissionRequestInfo( string.Empty, ar, false ))
      .ToArray();

    #endregion Private AutoProperties

    #region Constructor

    /// <summary>
    /// The quick search bar serves as the main header, and its requests run the generic search.
    /// Edit and delete take the required access right as a string command parameter. Frame events
    /// go through a notification manager, and vault notifications arrive through the global
    /// NotificationManager.
    /// </summary>
    public GenericSearchViewModel( string id, IAggregatorPlugin aggregator, QuickSearchViewModel quickAccess ) : base( aggregator )
    {
      ID = id;
      this.quickAccess = quickAccess;
      MainHeaderPluginView = quickAccess;
      quickAccess.SearchRequested += OnQuickSearchRequested;
      PluginHeader.IsVisible = false;

      NewSearchTemplateCommand = new RelayCommand( DoNewSearchTemplate, _ => CanAddTemplate );
      EditSearchTemplateCommand = new RelayCommand( DoEditSearchTemplate, CanEditTemplate );
      DeleteSearchTemplateCommand = new RelayCommand( DoDeleteSearchTemplate, CanEditTemplate );
      GenerateSearchTemplatesCommand = new RelayCommand( DoGenerateSearchTemplates, _ => CanAddTemplate );
      RunSearchCommand = new RelayCommand( DoRunSearch );
      RunGenericSearchCommand = RunSearchCommand;
      // The search result list is shown without verbs.
      folderDetailsFrame.BrowseItemsOptionSet = new TBrowseItemsOptionSet( TBrowseItemsOption.IDM_BUI_HideVerbs );

      delphiNotificationManager = new DelphiNotificationManager( folderDetailsFrame, revisionDetailsFrame );
      delphiNotificationManager.OnEmptyView += OnFolderEmptyView;
      delphiNotificationManager.OnFolderItemsSelection += OnFolderItemsSelection;
      delphiNotificationManager.OnFolderItemRevisionPlace += OnFolderItemRevisionPlace;

      notificationObserver.OnNotificationReceive += OnObserverReceiveNotification;
      NotificationManager.Instance.Subscribe( notificationObserver );
    }

    #endregion Constructor

    #region IMainTabModel implementation

    /// <summary>
    /// Always begins with GenericSearchTemplate. Vault templates are appended after it, and the
    /// whole list is then sorted by name.
    /// </summary>
    public ObservableCollectionEx<SearchTemplateModel> SearchTemplates { get; } = new ObservableCollectionEx<SearchTemplateModel>();
    public ICommand NewSearchTemplateCommand { get; }
    public ICommand EditSearchTemplateCommand { get; }
    public ICommand DeleteSearchTemplateCommand { get; }
    public ICommand GenerateSearchTemplatesCommand { get; }
    public ICommand RunSearchCommand { get; }
    public ICommand RunGenericSearchCommand { get; }

    /// <summary>
    /// Set by Deactivate; while true, vault notifications are dropped.
    /// </summary>
    public bool IsDisabled { get; set; }

    public IView FolderDataView
    {
      get => folderDataView;
      set => Set( ref folderDataView, value );
    }

    /// <summary>
    /// The flag is set before loading, so a failed load is not retried until Refresh. Selection is
    /// cleared and results hidden first, so no stale template stays bound while the list is
    /// rebuilt.
    /// </summary>
    public void InitializeTree()
    {
      if( isInitialized ) return;
      isInitialized = true;
      SelectSearchTemplate( null, false );
      HideSearchResults( true );

      // Change events are held back while the list is cleared and refilled, so bound views see
      // only the finished list.
      using( SearchTemplates.DeclareSuppressChangeEventsBlock() )
      {
        SearchTemplates.Clear();
        SearchTemplates.Add( GenericSearchTemplate );
        if( CurrentVault != null && string.Equals( CurrentVault.GetVaultGUID(), DXPServices.DxpEnterpriseVaultGUID, StringComparison.OrdinalIgnoreCase ) && TryGetSearchService( out IEDMS_SearchTemplatesService service ))
        {
          var errorMessage = string.Empty;
          // On a load error the method returns before the final selection. The list then holds
          // only the generic template, and nothing is selected.
          if( !service.LoadSearchTemplates( true, out errorMessage ))
          {
            userInteractionService.ShowErrorMessage( errorMessage );
            return;
          }

          for( var id = 0; id < service.GetSearchTemplatesCount(); id++ ) SearchTemplates.Add( new SearchTemplateModel( service.GetSearchTemplates( id ), GenericSearchTemplate ));
          // The sort includes the generic template, so it is not guaranteed to stay first.
          SearchTemplates.Sort( d => d.Name, StringComparer.CurrentCultureIgnoreCase );
        }
      }

      // Not notified externally: initialisation selects the generic template silently.
      SelectSearchTemplate( GenericSearchTemplate, false );
    }

    public void Refresh()
    {
      isInitialized = false;
      InitializeTree();
    }

    public void SetContentTypeFilter( string contentTypeFilter ) => folderDetailsFrame.SetContentTypeFilter( contentTypeFilter );

    public override void Initialize( IEDMS_Vault vault, IPathNavigator breadcrumbControl, object arg, bool isModal )
    {
      base.Initialize( vault, breadcrumbControl, arg, isModal );

      // In modal mode, placing items from the result list is turned off.
      if( isModal )
      {
        if( folderDetailsFrame == null || !folderDetailsFrame.GetAllowPlace() ) return;
        folderDetailsFrame.SetAllowPlace( false );
      }
    }

    /// <summary>
    /// Replaces the header's buttons. Each descriptor's visibility test is wrapped, so that while
    /// this tab is active a button shows only when the folder details header is visible, and still
    /// honours any test it had before.
    /// </summary>
    public override void SetupButtons( ReadOnlyCollection<IButtonDescriptor> headerButtons )
    {
      if( folderDetailsView == null ) return;

      ((IFolderDetailsHeaderViewOwner) folderDetailsView).HeaderView.ComponentHeader.ClearButtons();
      if( headerButtons == null ) return;

      foreach( var button in headerButtons )
      {
        var previousHandler = button.IsVisibleHandler;
        button.IsVisibleHandler = (state) => ( !IsActive || FolderDetailsHeader.IsVisible ) && ( previousHandler == null || previousHandler( state ));
        ((IFolderDetailsHeaderViewOwner) folderDetailsView).HeaderView.ComponentHeader.AddButton( button );
      }
    }

    private void DoDeleteSearchTemplate( object arg )
    {
      SearchTemplateModel removeTemplate = FocusedSearchTemplate;
      // Checks run in order. The confirmation prompt comes before the service lookup, so a missing
      // service is reported only after the user agrees.
      if( removeTemplate == null
          || CurrentVault == null
          || CurrentVault.GetVaultGUID() != DXPServices.DxpEnterpriseVaultGUID
          || !userInteractionService.ConfirmNoYes( string.Format( Resources.Confirm_AreYourSureToDeleteSearchItem, removeTemplate.Name ))
          || !TryGetSearchService( out IEDMS_SearchTemplatesService service, true )) return;

      SearchHelper.UnRegisterShortcut( removeTemplate );

      // A failed delete that returns no error message does not stop the method: the template is
      // still removed from the list.
      if( !service.DeleteSearchTemplate( removeTemplate.Template, out string errorMessage )
          && !string.IsNullOrEmpty( errorMessage ))
      {
        userInteractionService.ShowErrorMessage( errorMessage );
        return;
      }

      SearchTemplates.Remove( removeTemplate );
      // Goes through the public setter, so selecting the first remaining template also raises
      // OnSelectionChanged.
      SelectedSearchTemplate = SearchTemplates.FirstOrDefault();
    }

    private void DoRunSearch( object searchTemplate ) => DoSearch();

    /// <summary>
    /// Null means no vault is open. Almost every action returns early in that case.
    /// </summary>
    public IEDMS_Vault CurrentVault { get; set; }
    private void DoGenerateSearchTemplates( object arg )
    {
      if( CurrentVault == null || !TryGetSearchService( out IEDMS_SearchTemplatesService service, true ))
        return;

      // Fetches the tags of one fixed tag family with a forced request, then waits on the async
      // result with a limit of 3 * 60 = 180.
      IULB_TagsResult componentTypes = CurrentVault.GetTagsForTagFamily( "4D9E8D0B-5C9B-43FD-8668-DD6BDD97C109", new TEDMS_VaultFlagSet( TEDMS_VaultFlag.IDM_VLT_FORCE_REQUEST ), null, CurrentVault.CreateAsyncContext() );
      componentTypes.WaitUntilDone( 3 * 60 );
      IInterfaceList tags = componentTypes.GetTags();
      foreach( IULB_Tag tag in Enumerable.Range( 0, tags.GetCount() ).Select( tags.Get ).OfType<IULB_Tag>() )
      {
        // Skips tags whose HRID already matches a template name, ignoring case, so running this
        // twice adds nothing new.
        if( SearchTemplates.Any( x => string.Equals( x.Name, tag.GetHRID(), StringComparison.OrdinalIgnoreCase )))
          continue;

        string errorMessage = string.Empty;
        string createdNewSearchId = string.Empty;
        var newSavedSearch = new SearchTemplateModel
        {
          Name = tag.GetHRID(),
          ParentGUID = GenericSearchTemplate.GUID
        };

        // Each generated template filters on exactly one component type, the tag's GUID.
        newSavedSearch.ComponentTypes.Add( tag.GetGUID() );

        IEDMS_SearchTemplate newSavedSearchData = newSavedSearch.ToVaultSearchTemplate( service );

        // An empty new ID counts as failure even when the call returns true. The first failure
        // stops the loop; templates already added stay in the list, unsorted.
        if( !service.AddSearchTemplate( newSavedSearchData, out createdNewSearchId, out errorMessage )
            || string.IsNullOrEmpty( createdNewSearchId ))
        {
          if( !string.IsNullOrEmpty( errorMessage ))
          {
            userInteractionService.ShowErrorMessage( errorMessage );
            return;
          }

          userInteractionService.ShowErrorMessage( Resources.FailedToCreateNewSearch );
          return;
        }

        newSavedSearch.GUID = createdNewSearchId;
        SearchTemplates.Add( newSavedSearch );
      }
    }

    public bool CanAddTemplate => CurrentVault != null && DXPServices.SearchTemplateService != null;
    /// <summary>
    /// The generic template can never be edited or deleted. The command parameter must parse as an
    /// AccessRights name, and the rights check is served from a cache refreshed at most once a
    /// second per right.
    /// </summary>
    private bool CanEditTemplate( object obj ) =>
      IsActive &&
      CurrentVault != null &&
      FocusedSearchTemplate != null &&
      FocusedSearchTemplate != GenericSearchTemplate &&
      Enum.TryParse( obj as string, out AccessRights access ) &&
      HasTemplatePrivilege( FocusedSearchTemplate.GUID, access );

    private void DoEditSearchTemplate( object arg )
    {
      // Captures the template focused when the command ran. The callback swaps the dialog's result
      // into that template's index, or only removes the original if the result is invalid.
      var selectedSearchTemplate = FocusedSearchTemplate;
      CreateNewOrEditSearchTemplate( selectedSearchTemplate,
        ( searchTemplate ) =>
        {
          var index = SearchTemplates.IndexOf( selectedSearchTemplate );
          SearchTemplates.RemoveAt( index );
          if( searchTemplate.IsValid() ) SearchTemplates.Insert( index, searchTemplate );
        } );
    }

    private void DoNewSearchTemplate( object arg )
    {
      CreateNewOrEditSearchTemplate( null,
        ( searchTemplate ) =>
        {
          if( searchTemplate.IsValid() ) SearchTemplates.Add( searchTemplate );
        } );
    }


    /// <summary>
    /// These four delegate to the folder details view bound in OnSatisfyImports.
    /// </summary>
    public override IULB_Item GetSelectedItem() => searchFolderView.FolderDetailsView.GetSelectedItem;

    public override IInterfaceList GetSelectedItems() => searchFolderView.FolderDetailsView.GetSelectedItems;

    public override IULB_ItemRevision GetSelectedRevision() => searchFolderView.FolderDetailsView.GetSelectedRevision;

    public override IInterfaceList GetSelectedRevisions() => searchFolderView.FolderDetailsView.GetSelectedRevisions;

    public override void Deactivate( bool isDisabled )
    {
      IsDisabled = isDisabled;
    }

    /// <summary>
    /// With no vault, the tab always refreshes. Otherwise the argument is offered to the
    /// navigation, view-action and content-filter handlers in that order. The first one that
    /// accepts its type stops the chain; if none does, the tab refreshes. For example, a
    /// ViewActionArg is declined by the navigation handler, accepted by the view-action handler,
    /// and no refresh happens.
    /// </summary>
    public override void SetState( IEDMS_Vault vault, object arg )
    {
      CurrentVault = vault;
      if( CurrentVault == null || !IsNavigationHandled( arg as NavigationPathArg ) && !IsChangeViewHandled( arg as ViewActionArg ) && !IsContentTypeFiltered( arg as ContentTypeFilterArg ))
      {
        Refresh();
      }
    }

    #endregion IMainTabModel implementation

    #region Public methods

    /// <summary>
    /// Raised only by UrlSearch, when a URL selects a template without running it.
    /// </summary>
    public event Action<ResultsEventArgs> OnFinishSearch;
    public event Action<ResultsEventArgs> OnSelectionChanged;

    public void OnSatisfyImports()
    {
      // Takes the first registered folder view plugin and asks it for the view belonging to this
      // ID. The frames created in this class are then attached to the folder and revision details
      // views.
      searchFolderView = pluginsManager.FolderViewPlugin.First().GetView( ID );

      FolderDataView = searchFolderView as IView;

      folderDetailsView = searchFolderView.FolderDetailsView;
      folderDetailsView.FolderDetailsFrame = folderDetailsFrame;
      folderDetailsView.OnBrowseOptionsChanged += OnFolderBrowseOptionsChanged;
      FolderDetailsHeader.Context = folderDetailsView.HeaderView;

      revisionDetailsView = searchFolderView.RevisionDetailsView;
      revisionDetailsView.DetailsFrame = revisionDetailsFrame;
    }

    /// <summary>
    /// Rerunning on browse-option changes skips DoSearch, so results are not hidden first and no
    /// finished event is raised.
    /// </summary>
    private void OnFolderBrowseOptionsChanged( object sender, EventArgs e )
    {
      if( CurrentVault == null || folderDetailsView == null ) return;

      DoSearchCore();
    }

    /// <summary>
    /// Hides old results, runs the search, then reports it. DoSearchCore guarantees a selected
    /// template for the event arguments whenever a vault exists.
    /// </summary>
    public void DoSearch()
    {
      if( CurrentVault == null ) return;

      HideSearchResults( true );
      DoSearchCore();
      RaiseExecutionFinished( GetFinishSearchEventArgs() );
    }

    /// <summary>
    /// Returns visiblePath unchanged when no vault is set, and null when nothing is selected.
    /// Otherwise it returns the template's search URL with NavigatorDisplayPath appended when both
    /// parts are non-blank.
    /// </summary>
    public override string GenerateNavigationUrl( string visiblePath = "" )
    {
      if( CurrentVault == null ) return visiblePath;

      var result = SelectedSearchTemplate?.ToSearchUrl( CurrentVault.GetVaultGUID() );
      if( !string.IsNullOrWhiteSpace( result ) && !string.IsNullOrWhiteSpace( visiblePath ))
        result = result.AppendArgument( "NavigatorDisplayPath", visiblePath );

      return result;
    }

    protected override void OnPropertyChanged( string propertyName )
    {
      base.OnPropertyChanged( propertyName );

      if( propertyName == nameof( ViewMode ) && searchFolderView != null )
      {
        // The short view mode hides revision details; any other mode shows them.
        if(( ViewMode & TViewMode.IDM_VM_Short ) != 0 )
          searchFolderView.HideRevisionDetails();
        else
          searchFolderView.ShowRevisionDetails();
      }
      else if( propertyName == nameof( IsActive ) && IsActive )
      {
        // On activation, an empty selection falls back to the generic template; otherwise
        // listeners get the current search again.
        if( SelectedSearchTemplate == null )
          SelectSearchTemplate( GenericSearchTemplate, false );
        else
          OnSelectionChanged?.Invoke( GetFinishSearchEventArgs() );
      }
    }

    private void OnQuickSearchRequested( string filter )
    {
      if( CurrentVault == null ) return;

      InitializeTree();
      // Writes the filter into the shared generic template itself.
      var search = GenericSearchTemplate;
      search.SearchFilter = filter;
      // Clearing first forces the setter to see a change when the generic template is already
      // selected. Its parameters then reload and OnSelectionChanged fires again.
      if( SelectedSearchTemplate == search )
        SelectedSearchTemplate = null;
      SelectedSearchTemplate = search;
      DoSearch();
    }

    public void RunSearch( string filter )
    {
      if( CurrentVault == null ) return;

      InitializeTree();
      if( SelectedSearchTemplate == null )
        SelectedSearchTemplate = GenericSearchTemplate;
      // Applies the filter to whatever template is selected, not only the generic one. The
      // property change is raised by hand because the selected object itself does not change.
      SelectedSearchTemplate.SearchFilter = filter;
      OnPropertyChanged(nameof( SelectedSearchTemplate ));
      DoSearch();
    }

    #endregion Public methods

    #region Private methods

    private void HideSearchResults( bool value )
    {
      folderDetailsView.ShowEmptyMessage( value );
      revisionDetailsView.ShowEmptyMessage( value );
    }

    /// <summary>
    /// Creates an in-memory folder with a fixed GUID and full rights to stand for the result list.
    /// The same GUID is matched in OnObserverReceiveNotification to recognise notifications about
    /// these results.
    /// </summary>
    private IULB_Folder CreateSearchResultFolder( string description )
    {
      if( CurrentVault == null ) return null;

      var result = CurrentVault.CreateFolder();
      result.SetGUID( "CBD6C510-B4E4-4BEB-8825-A135A0494234" );
      result.SetHRID( Resources.Text_SearchResult );
      result.SetDescription( string.Format( Resources.Text_SearchResultFor, description ));
      result.SetFolderTypeGUID( "0367E1B8-7585-4509-A987-2018DA65D9CC" );
      result.SetCanRead( true );
      result.SetCanUpdate( true );
      result.SetCanCreate( true );
      result.SetCanDelete( true );
      return result;
    }

    private ResultsEventArgs GetFinishSearchEventArgs()
    {
      // For the generic template (empty GUID) the label is the filter text; for a saved one it is
      // the template name. For example, the generic template with the filter "resistor" gives the
      // tab title Text_SearchResult + ": resistor". Throws if nothing is selected.
      var name = string.IsNullOrEmpty( SelectedSearchTemplate.GUID )
        ? SelectedSearchTemplate.SearchFilter
        : SelectedSearchTemplate.Name;
      var tab = Resources.Text_SearchResult + ": " + name;
      var navigationUrl = GenerateNavigationUrl( name );
      var searchParameters = new AdvancedSearchParameters( tab, navigationUrl, SelectedSearchTemplate.SearchFilter );
      return CreateResultsEventArgs( searchParameters );
    }

    /// <summary>
    /// Id keeps only what follows the last underscore of ID: "AdvancedSearch_Generic" gives
    /// "Generic", and an ID without an underscore is kept whole, because LastIndexOf returns -1.
    /// </summary>
    private ResultsEventArgs CreateResultsEventArgs( object resultInfo ) => new ResultsEventArgs
    {
      Id = ID.Substring( ID.LastIndexOf( '_' ) + 1 ),
      Result = resultInfo
    };

    private void OnFolderItemRevisionPlace( object sender, FolderItemRevisionPlaceEventArgs e )
    {
      // Does nothing when the global design data does not implement the popup interface.
      IULB_ItemRevision revision = e?.ItemRevisionPlace?.GetRevision();
      if( revision == null || CurrentVault == null ) return;

      ( GlobalVars.EDesignData as IEDesignData_VaultAspectItemsPopup )?.PlaceItemRevision( CurrentVault, revision );
    }

    private void OnFolderItemsSelection( object sender, FolderItemsSelectionEventArgs e )
    {
      IULB_ItemRevision selectedItemRevision = e?.SelectedItem?.GetRevision();
      // Selections without a revision leave the header buttons as they were.
      if( selectedItemRevision != null )
      {
        folderDetailsView?.HeaderView.ComponentHeader.UpdateButtons( new StateDescriptor { IsModal = IsModal, Revision = selectedItemRevision, Vault = CurrentVault } );
      }
    }

    private void OnFolderEmptyView( object sender, EventArgs e )
    {
      revisionDetailsView.ShowEmptyMessage( true );
      var boundTemplate = SelectedSearchTemplate;
      if( boundTemplate != null )
        boundTemplate.IsFocused = true;
    }

    private void OnObserverReceiveNotification( object sender, Notification e )
    {
      // Notifications are dropped until the tree is initialised and while the tab is disabled.
      if( !isInitialized || IsDisabled ) return;

      var parentGuid = e.VaultNotification?.Context?.GetParameter( "Nav_ParentFolderGUID", string.Empty );
      // Only notifications whose context names the search result folder as parent are handled,
      // compared ignoring case.
      if( string.IsNullOrEmpty( parentGuid ) || !string.Equals( parentGuid, "CBD6C510-B4E4-4BEB-8825-A135A0494234", StringComparison.OrdinalIgnoreCase )) return;

      switch( e.Type )
      {
        case NotificationTypes.ItemRevision:
          IULB_ItemRevision revisionDetails = e.VaultNotification.Revision;
          IULB_Item itemDetails = e.VaultNotification.Item;
          if( revisionDetails == null ) revisionDetailsView.ShowEmptyMessage( true );

          // Takes the content type from the revision, or from the item when the revision gives
          // none.
          var contentGuid = revisionDetails?.GetContentTypeGUID() ?? string.Empty;
          if( string.IsNullOrWhiteSpace( contentGuid ))
            contentGuid = itemDetails?.GetContentTypeGUID() ?? string.Empty;

          // Aspects registered for that content type are filtered down to those the license allows
          // for the current vault before the details view is rebuilt.
          var viewInfos = pluginsManager.GetRevisionAspectsDelphi( contentGuid, ID ).ToList();
          viewInfos = FilterOutUnavailableAspects( contentGuid, viewInfos );

          revisionDetailsView.UpdateUI( viewInfos, contentGuid, e.VaultNotification );
          foreach( var info in viewInfos ) info.AspectView.SetState( e.VaultNotification.Vault, itemDetails, revisionDetails );
          revisionDetailsView.ShowEmptyMessage( false );
          break;
        // Folder-level notifications clear the revision details; other notification types are
        // ignored.
        case NotificationTypes.Folder:
        case NotificationTypes.FolderView:
          revisionDetailsView.ShowEmptyMessage( true );
          break;
      }
    }

    private List<AspectViewInfo> FilterOutUnavailableAspects( string contentTypeGuid, List<AspectViewInfo> viewInfos )
    {
      return viewInfos.Where( x => LicenseAccessibility.IsAspectAllowed( x, CurrentVault, contentTypeGuid )).ToList();
    }

    /// <summary>
    /// Any NavigationPathArg counts as handled, even when its path is not a search URL. An empty
    /// path only reports the current URL back through the finished event.
    /// </summary>
    private bool IsNavigationHandled( NavigationPathArg args )
    {
      if( args == null ) return false;
      string searchUrl = args.Path;
      if( !string.IsNullOrEmpty( searchUrl ))
        NavigateTo( searchUrl, true );
      else
      {
        searchUrl = GetCurrentUrl();
        RaiseExecutionFinished( CreateResultsEventArgs( searchUrl ));
      }

      return true;
    }

    public string GetCurrentUrl()
    {
      // Uses the backing field; with no selection or no vault it returns an empty string.
      if( selectedSearchTemplate == null || CurrentVault == null ) return string.Empty;

      return selectedSearchTemplate.ToSearchUrl( CurrentVault.GetVaultGUID() );
    }

    internal bool NavigateTo( string searchUrlStr, bool performSearch )
    {
      // A URL is treated as a search URL when it contains "Plugin=Search", ignoring case; anything
      // else is left alone and reported as false.
      bool isSearchUrl = searchUrlStr.IndexOf( "Plugin=Search", StringComparison.OrdinalIgnoreCase ) >= 0;
      if( isSearchUrl ) UrlSearch( searchUrlStr, performSearch );
      return isSearchUrl;
    }

    private void UrlSearch( string searchUrl, bool performSearch )
    {
      if( CurrentVault == null ) return;

      SearchTemplateModel search = SelectedSearchTemplate;
      // When the selected template's URL already contains the requested one, the same search is
      // being shown. It is rerun only if some parameter has a default value.
      if( search != null && search.ToSearchUrl( CurrentVault.GetVaultGUID() ).Contains( searchUrl ))
      {
        if( search.AllParameters.Any( s => !string.IsNullOrEmpty( s.DefaultValue )))
        {
          HideSearchResults( false );
          DoSearchCore();
        }

        IsActive = true;
        search.IsFocused = true;
        RaiseExecutionFinished( CreateResultsEventArgs( string.Empty ));
      }
      else
      {
        IsActive = true;
        IDictionary<string, string> queryParams = searchUrl.ParseQueryString();
        var name = GenericSearchTemplate.Name;
        // A SavedSearchGUID in the query picks that saved template by GUID. An unknown or missing
        // GUID falls back to the generic template's name.
        var savedSearchParameter = queryParams.FirstOrDefault( x => string.Equals( x.Key, "SavedSearchGUID", StringComparison.OrdinalIgnoreCase ));
        if( !string.IsNullOrEmpty( savedSearchParameter.Value ))
        {
          var savedTemplate = SearchTemplates.FirstOrDefault( x => string.Equals( x.GUID, savedSearchParameter.Value, StringComparison.OrdinalIgnoreCase ));
          if( savedTemplate != null ) name = savedTemplate.Name;
        }

        // Selecting inside the busy block makes LoadParameters receive true as its second
        // argument, before the query values are applied.
        using( skipParametersDefaultsMonitor.DeclareBusyBlock() )
        {
          // SelectSearch matches names case-sensitively. When nothing matches, the earlier
          // selection stays.
          SelectSearch( name );
        }

        search = SelectedSearchTemplate;
        foreach( KeyValuePair<string, string> i in queryParams )
        {
          switch( i.Key )
          {
            case "SavedSearchGUID":
            case "NavigatorDisplayPath":
              break;
            case "GenericFilter":
              search.SearchFilter = i.Value;
              break;
            default:
              // Other keys must have the form "x:y": "A:B" looks up parameter ("A", "B"), while
              // "A" or "A:B:C" are ignored.
              string[] param = i.Key.Split( ':' );
              if( param.Length == 2 )
              {
                ParameterViewModelBase parameter = search.FindParameter( param[ 0 ], param[ 1 ] );
                if( parameter != null ) parameter.DisplayValue = i.Value;
              }

              break;
          }
        }

        // Without an explicit search request and with no parameter defaults, the selection is only
        // reported through OnFinishSearch and focused, without running.
        if( performSearch || (search != null && search.AllParameters.Any( s => !string.IsNullOrEmpty( s.DefaultValue ))))
          DoSearch();
        else
        {
          if( search != null )
          {
            var changed = OnFinishSearch;
            changed?.Invoke( GetFinishSearchEventArgs() );  
            search.IsFocused = true;
          }
        }
      }
    }

    private void SelectSearch( string selectedSearchName )
    {
      SearchTemplateModel search = SearchTemplates.FirstOrDefault( t => string.Equals( t.Name, selectedSearchName, StringComparison.CurrentCulture ));
      if( search != null )
        SelectSearchTemplate( search, true );
    }

    private bool IsChangeViewHandled( ViewActionArg args )
    {
      if( args == null ) return false;
      switch( args.Action )
      {
        // GoIn and GoOut are accepted but do nothing. Every ViewActionArg returns true, so
        // SetState never refreshes for one.
        case ViewAction.GoIn:
        case ViewAction.GoOut:
          break;
        case ViewAction.Refresh:
          // With nothing selected, DoSearchCore falls back to the generic search.
          SelectedSearchTemplate?.SetParameter( "Nav_ForceRefresh", bool.TrueString );
          DoSearch();
          break;
      }

      return true;
    }

    private bool IsContentTypeFiltered( ContentTypeFilterArg args )
    {
      if( args == null ) return false;
      // The refresh rebuilds the template list and resets the selection to the generic template.
      SetContentTypeFilter( args.ContentTypeFilter );
      Refresh();
      return true;
    }

    private void DoSearchCore()
    {
      if( CurrentVault == null ) return;


      SearchTemplateModel template = SelectedSearchTemplate;
      // Selected silently, so no OnSelectionChanged event is raised.
      if( template == null )
      {
        template = GenericSearchTemplate;
        SelectSearchTemplate( template );
      }

      // The template is unfocused while the view is reloaded; the finally block refocuses it even
      // if loading throws.
      template.IsFocused = false;

      try
      {
        IULB_Folder searchResultFolder = CreateSearchResultFolder( template.Name );

        folderDetailsView.HeaderView.ComponentHeader.UpdateButtons( new StateDescriptor { IsModal = IsModal, Folder = searchResultFolder, Vault = CurrentVault } );



        // Dropping Nav_DeltaPage and forcing a refresh makes each run reload rather than reuse a
        // previous page state. The current browse options are saved into the template before the
        // view reads it.
        template.RemoveParameter( "Nav_DeltaPage" );
        template.SetParameter( "Nav_ForceRefresh", bool.TrueString );
        folderDetailsView.SaveUserDefinedBrowseItemsOptions( template );
        folderDetailsView.SetState( CurrentVault, searchResultFolder, template );


      }
      finally
      {
        template.IsFocused = true;
      }
      // Reached only when the search setup did not throw, so a failed search leaves the header
      // hidden.
      FolderDetailsHeader.IsVisible = true;
    }

    private void CreateNewOrEditSearchTemplate( SearchTemplateModel item, Action<SearchTemplateModel> action )
    {
      if( SelectedSearchTemplate == null || CurrentVault == null ) return;

      // The dialog gets (GUID, name) pairs of every template in the list, the generic one
      // included.
      var folders = SearchTemplates.Select( d => new KeyValuePair<string, string>( d.GUID, d.Name ) ).ToList();
      SearchEditDialogViewModel viewModel = new SearchEditDialogViewModel( CurrentVault, item, folders );
      compositionService.SatisfyImportsOnce( viewModel );
      var searchTemplateDialog = new SearchEditDialogView();
      var unmanagedDelphi = GlobalVars.Client?.GetCurrentView();
      // When a native host view exists, its window handle becomes the dialog's owner, so the
      // dialog stays above it.
      if( unmanagedDelphi != null ) new System.Windows.Interop.WindowInteropHelper( searchTemplateDialog ) { Owner = unmanagedDelphi.GetHandle() };
      searchTemplateDialog.DataContext = viewModel;
      if( searchTemplateDialog.ShowDialog() == true )
      {
        // Changes are applied only after OK, and only for the enterprise vault with a search
        // service present; otherwise the dialog's result is dropped.
        if( CurrentVault.GetVaultGUID() == DXPServices.DxpEnterpriseVaultGUID && TryGetSearchService( out IEDMS_SearchTemplatesService _ ))
        {
          if( viewModel.SearchTemplate.IsValid())
          {
            action( viewModel.SearchTemplate );
            SelectedSearchTemplate = viewModel.SearchTemplate;
            DoSearch();
          }
          else
          {
            // An invalid result passes a blank model to the callback, and the generic template is
            // selected without running a search.
            action( new SearchTemplateModel() );
            SelectedSearchTemplate = GenericSearchTemplate;
          }
        }
      }
    }

    #endregion Private methods

    #region Explicit interface implementation

    IFolderDetailsHeaderView IFolderDetailsHeaderViewOwner.HeaderView => folderDetailsView.HeaderView;
    
    #endregion Explicit interface implementation

    private bool HasTemplatePrivilege( string guid, AccessRights access )
    {
      if( access == AccessRights.AC_INVALID ) return false;
      if( !TryGetSearchService( out IEDMS_SearchTemplatesService searchService )) return false;
      int index = Convert.ToInt32( Math.Log( ( int ) access, 2 ));
      // A cached answer is reused when the same GUID and right were checked less than 1000 ticks
      // ago. Math.Abs makes the age test ignore the order of the two tick counts.
      if( string.Equals( guid, lastPermissionRequests[ index ].TemplateGuid, StringComparison.OrdinalIgnoreCase ) && access == lastPermissionRequests[ index ].Access && 1000 > Math.Abs( Environment.TickCount - lastPermissionRequests[ index ].TickCount ))
        return lastPermissionRequests[ index ].HasRights;

      // A right counts as granted only when the service agrees and returns no error message. Every
      // new answer replaces the slot and restarts its one-second window.
      var hasRights = searchService.HasPermissionOnTemplate( guid, ( int ) access, out var errMessage ) && string.IsNullOrEmpty( errMessage );
      lastPermissionRequests[ index ] = new PermissionRequestInfo( guid, access, hasRights );
      Logger.DebugIf( !hasRights && !string.IsNullOrWhiteSpace( errMessage ), errMessage );
      return hasRights;
    }

    private void SelectSearchTemplate( SearchTemplateModel value, bool notifyExternals = false )
    {
      var prev = selectedSearchTemplate;

      // Set reports whether the value changed. Only then does the previous template lose its focus
      // and busy flags.
      var isChanged = Set( ref selectedSearchTemplate, value );
      if( isChanged && prev != null )
      {
        prev.IsFocused = false;
        prev.IsBusy = false;
      }

      // Results and the folder details header are hidden on every call, even when the same
      // template is selected again.
      HideSearchResults( true );
      FolderDetailsHeader.IsVisible = false;
      if( isChanged ) OnPropertyChanged( nameof( SelectedSearchTemplate ));
      if( isChanged && value != null )
      {
        value.IsFocused = true;
        // Parameters load only when a vault is known, and external listeners hear of the change
        // only when asked and the new value is not null.
        if( CurrentVault != null ) value.LoadParameters( CurrentVault, skipParametersDefaultsMonitor.IsBusy );
        if( notifyExternals )
          OnSelectionChanged?.Invoke( GetFinishSearchEventArgs() );
      }
    }

    /// <summary>
    /// Reads the global search template service and shows an error message only when the caller
    /// asks for one.
    /// </summary>
    private bool TryGetSearchService( out IEDMS_SearchTemplatesService service, bool needNotifyUser = false )
    {
      service = DXPServices.SearchTemplateService;
      if( service == null && needNotifyUser )
        userInteractionService.ShowErrorMessage( Resources.SearchTemplateService_not_found_for_current_vault );
      return service != null;
    }

    /// <summary>
    /// One cached permission answer, stamped with Environment.TickCount when it is created.
    /// </summary>
    private struct PermissionRequestInfo
    {
      public PermissionRequestInfo( string templateGuid, AccessRights access, bool hasRights )
      {
        TemplateGuid = templateGuid;
        Access = access;
        TickCount = Environment.TickCount;
        HasRights = hasRights;
      }

      public string TemplateGuid { get; }
      public int TickCount { get; }
      public AccessRights Access { get; }
      public bool HasRights { get; }
    }
  }
}
