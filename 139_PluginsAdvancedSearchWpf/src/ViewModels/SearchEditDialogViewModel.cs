/*
 * Backs the dialog that creates or edits a saved search template. The constructor works on a clone
 * of the edited template, or on a fresh one under the generic search, then loads the vault's
 * content types and queries the vault for searchable parameters, merging each with the settings
 * already stored in the template. Name, ShortCut, AccessType and SelectedContentType write
 * straight into that working copy. Add and Save both go through AddOrSaveActionCore, which splits
 * the parameters into regular and dynamic lists, converts the template to the vault form, calls
 * the matching service callback and closes the window with its outcome.
 */
namespace Plugins.AdvancedSearch.Wpf.ViewModels
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.ComponentModel.Composition;
    using System.Linq;
    using System.Windows;
    using System.Windows.Input;
    using Melnotro.Controls.Wpf;
    using Components;
    using DXP;
    using VaultExplorer.Common.Entities.SDK;
    using VaultExplorer.Common.Wpf.Extensions;
    using VaultExplorer.Common.Managers;
    using VaultExplorer.Common.Utils;
    using Properties;
    using Utils;
    using VaultExplorer.Common.Interfaces.Services;
    using Window = System.Windows.Window;

    public class SearchEditDialogViewModel : NotifyPropertyChangedBase, IDataErrorInfo
    {
        #region Fields

        /// <summary>
        /// Pairs of template GUID and search name used for duplicate-name checks; may be null,
        /// which IsSameSearchExist treats as empty.
        /// </summary>
        private readonly IEnumerable<KeyValuePair<string, string>> existingSearches;

        /// <summary>
        /// The working copy that every edit goes into. Only the vault constructor sets it, and
        /// properties such as Name dereference it without a null check.
        /// </summary>
        private readonly SearchTemplateModel searchTemplate;

        private IList<ParameterViewModelBase> parameters;

        private bool isNewSearch;

        /// <summary>
        /// Set only when GetParameters catches an exception; it blocks Save.
        /// </summary>
        private bool parametersLoadFailed;

        private ParameterViewModelBase selectedParameter;

        /// <summary>
        /// Filled by MEF composition, so it stays null unless the instance is composed.
        /// </summary>
        [Import]
        private IUserInteractionService userInteractionService;

        private ContentTypeItem selectedContentType;

        /// <summary>
        /// Matched case-insensitively against each content type's GUID in LoadContentTypes;
        /// matching types are left out of ContentTypes.
        /// </summary>
        private readonly HashSet<string> excludedContentTypeGuids = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "5DBCBABD-C8B7-4158-850A-F7E10F815E3C", //// Update Package
            "BB0D7CB8-985E-46F4-A23E-3532D0FC84D6", //// File Trace
            "B953ABBB-897D-493B-96D2-85DABE1896C4", //// Where Used
            "AD75DD65-069C-47F2-9848-971879EFD47E", //// Variable Configurations
            "96F318B3-A31E-4A3C-B4B6-B4CCD3715E03", //// Variable Configurations Set
            "1AFDCE34-5370-42BD-9B0A-E6CBD4991FC7"  //// BOM
        };

        #endregion

        #region Public constructors

        public SearchEditDialogViewModel()
        {
            // Add and Save are disabled while another search already uses the entered name. Save is
            // also disabled when the parameters failed to load, so they are not saved as none.
            this.SaveCommand = new RelayCommand<Window>(
                this.SaveAction,
                _ => !this.parametersLoadFailed && !this.IsSameSearchExist(this.Name));

            this.AddCommand = new RelayCommand<Window>(
                this.AddAction,
                _ => !this.IsSameSearchExist(this.Name));

            this.CloseCommand = new RelayCommand<Window>(this.CloseAction);
        }

        /// <summary>
        /// The order matters: the template must exist before LoadContentTypes reads its
        /// ContentType, and CurrentVault must be set before either load runs. existingSearches is
        /// assigned last and is not needed while loading.
        /// </summary>
        public SearchEditDialogViewModel(IEDMS_Vault currentVault, SearchTemplateModel searchTemplateItem, IEnumerable<KeyValuePair<string, string>> existingSearches = null) : this()
        {
            this.searchTemplate = searchTemplateItem;
            // A null template or the generic template itself starts a new search. It gets a fresh
            // upper-case GUID and the generic template as parent; any other template is edited
            // through a clone.
            this.IsNewSearch = this.searchTemplate == null || this.searchTemplate == GenericSearchViewModel.GenericSearchTemplate;
            this.searchTemplate = this.IsNewSearch
                ? new SearchTemplateModel
                {
                    Name = Resources.SearchEditDialogViewModel_NewParameterName,
                    GUID = Helpers.NewGuidUpperString(),
                    ParentGUID = GenericSearchViewModel.GenericSearchTemplate.GUID
                }
                : this.searchTemplate.Clone(false);

            this.Title = this.IsNewSearch
                ? Resources.New_Search_Window_Title
                : string.Format(Resources.Edit_Search_Window_Title, this.searchTemplate.Name);

            this.CurrentVault = currentVault;

            this.LoadContentTypes();
            this.Parameters = this.GetParameters();
            this.existingSearches = existingSearches;
        }

        #endregion

        #region Public properties

        /// <summary>
        /// Reads 0 and ignores writes while there is no template.
        /// </summary>
        public int AccessType
        {
            get
            {
                return this.searchTemplate?.AccessType ?? 0;
            }
            set
            {
                if (this.searchTemplate != null)
                {
                    this.searchTemplate.AccessType = value;
                    this.OnPropertyChanged(nameof(this.AccessType));
                }
            }
        }

        public IEnumerable<ContentTypeItem> ContentTypes { get; private set; }

        public ICommand AddCommand { get; }

        public ICommand SaveCommand { get; }

        public ICommand CloseCommand { get; }

        public bool CanClose { get; internal set; }

        public IEDMS_Vault CurrentVault { get; }

        /// <summary>
        /// Never assigned, so it is always null and no object-level error is reported.
        /// </summary>
        public string Error { get; }

        public bool IsNewSearch
        {
            get
            {
                return this.isNewSearch;
            }
            set
            {
                //// ReSharper disable once ExplicitCallerInfoArgument
                this.Set(ref this.isNewSearch, value, nameof(this.IsNewSearch));
            }
        }

        public string Name
        {
            get
            {
                return this.searchTemplate.Name;
            }
            set
            {
                this.searchTemplate.Name = value;
                this.OnPropertyChanged(nameof(this.Name));
            }
        }

        public IList<ParameterViewModelBase> Parameters
        {
            get
            {
                return this.parameters;
            }
            private set
            {
                //// ReSharper disable once ExplicitCallerInfoArgument
                this.SetAndNotifyChangedProperties(ref this.parameters, value, nameof(this.Parameters));
            }
        }

        public SearchTemplateModel SearchTemplate
        {
            get
            {
                return this.searchTemplate;
            }
        }

        public ParameterViewModelBase SelectedParameter
        {
            get
            {
                return this.selectedParameter;
            }
            set
            {
                this.Set(ref this.selectedParameter, value, nameof(this.SelectedParameter));
            }
        }

        public ContentTypeItem SelectedContentType
        {
            get
            {
                return this.selectedContentType;
            }
            set
            {
                // Only when Set returns true is the chosen item's Value, or null when cleared,
                // copied into the template's ContentType.
                if (this.Set(ref this.selectedContentType, value, nameof(this.SelectedContentType)))
                {
                    this.searchTemplate.ContentType = value?.Value;
                }
            }
        }

        public string ShortCut
        {
            get
            {
                return this.searchTemplate.ShortCut;
            }
            set
            {
                this.searchTemplate.ShortCut = value;
                this.OnPropertyChanged(nameof(this.ShortCut));
            }
        }

        #endregion

        #region Explicit interface properties

        public string Title { get; }

        /// <summary>
        /// Only Name is validated. It reports a clash when another search already uses the entered
        /// name.
        /// </summary>
        string IDataErrorInfo.this[string columnName]
        {
            get
            {
                if (columnName == nameof(this.Name) && this.IsSameSearchExist(this.Name))
                {
                    return string.Format(Resources.SearchEditDialogViewModel_this_NameSearchIsExist, this.Name);
                }

                return string.Empty;
            }
        }

        #endregion

        #region Private methods

        private void AddAction(Window window)
        {
            this.AddOrSaveActionCore(this.AddSearch, Resources.FailedToCreateNewSearch, window);
        }

        /// <summary>
        /// Shared by Add and Save, which differ only in the callback and the fallback message.
        /// Without a search template service it shows an error and returns, leaving the window
        /// open.
        /// </summary>
        private void AddOrSaveActionCore(AddOrSaveDelegate callback, string actionFailedMessage, Window window)
        {
            var service = DXPServices.SearchTemplateService;

            if (service == null)
            {
                this.userInteractionService.ShowErrorMessage(Resources.SearchTemplateService_not_found_for_current_vault);
                return;
            }

            //// Divide to regular and dynamic parameters to filter levels
            this.SearchTemplate.Parameters = this.Parameters.Where(p => !p.IsDynamicParameter)
                                                            .OrderBy(d => d.Order)
                                                            .ToList();

            // Both lists are sorted by Order, which GetParameters renumbered 1..n, so the saved
            // order follows the list shown in the dialog.
            this.SearchTemplate.DynamicParameters = this.Parameters.Where(p =>p.IsDynamicParameter)
                                                            .OrderBy(d => d.Order)
                                                            .ToList();
            
            //// need to use \"Value\" because this value serializes to search tamplate
            foreach (var parameter in this.SearchTemplate.AllParameters)
            {
                // Setting DisplayValue also runs each subclass hook, so the typed Value follows.
                // For example, DefaultValue "True" sets a bool parameter's Value to true, while a
                // null default leaves a bool's previous Value unchanged.
                parameter.DisplayValue = parameter.DefaultValue;
            }
            
            var errorMessage = string.Empty;
            var template = this.SearchTemplate.ToVaultSearchTemplate(service);
            Logger.Trace("Update Search Template: " + template.ConvertVaultTemplateToString());
            // The callback's result is read back to choose the error text: the service's message
            // when it is non-empty, otherwise the action-specific message.
            window.DialogResult = callback(service, template, out errorMessage);

            if (window.DialogResult == false)
            {
                this.userInteractionService.ShowErrorMessage(!string.IsNullOrEmpty(errorMessage) ? errorMessage : actionFailedMessage);
            }

            window.Close();
        }

        /// <summary>
        /// Cancels without touching the template or the service.
        /// </summary>
        private void CloseAction(Window window)
        {
            window.DialogResult = false;
            //// Close window
            window.Close();
        }

        /// <summary>
        /// Fills ContentTypes from the vault's descriptions, which serve as both value and sort
        /// key. If the vault returns nothing, ContentTypes stays null and no selection is made.
        /// </summary>
        private void LoadContentTypes()
        {
            var ctx = new AsyncCallbackDXP();
            var contentTypesResult = CurrentVault.GetAllContentTypes(new TEDMS_VaultFlagSet(new[] { default(TEDMS_VaultFlag) }), ctx, null);
            if (contentTypesResult == null)
            {
                return;
            }

            var contentTypesResultTypes = contentTypesResult.GetContentTypes();
            var items = new List<ContentTypeItem>();
            for (var i = 0; i < contentTypesResultTypes.GetCount(); i++)
            {
                var item = contentTypesResultTypes.Get(i) as IULB_ContentType;
                if (item != null && !this.excludedContentTypeGuids.Contains(item.GetGUID()))
                {
                    var value = item.GetDescription();
                    items.Add(new ContentTypeItem(value, value));
                }
            }

            // OrderBy is deferred, so the sort runs again each time ContentTypes is enumerated,
            // including the FirstOrDefault below.
            this.ContentTypes = items.OrderBy(x => x.Hrid);
            this.RaisePropertyChanged(nameof(this.ContentTypes));

            // The template's saved content type is matched by exact description; an excluded or
            // unknown type leaves the selection null.
            this.SelectedContentType = this.ContentTypes.FirstOrDefault(x => x.Value == this.searchTemplate.ContentType);
        }

        /// <summary>
        /// Builds view models for one parameter list from the vault result. Each entry is read by
        /// index, empties are dropped, the name is decoded and split into a name and type pair,
        /// names not visible to the user are filtered out, and the merge with saved settings is
        /// applied. The sequence is lazy, so it runs, and can throw, only when GetParameters
        /// materializes it.
        /// </summary>
        private IEnumerable<ParameterViewModelBase> GetNonOrderedParameters(IEDM_RawSearchParametersResult parametersResult, bool isDynamicParameter)
        {
            var parameterCreator = new ParameterCreator<SearchTextParameterSelectorViewModel>(SearchTemplateModel.DeserializationParamsTypes);

            var parametersCount = 0;
            Func<int, string> getParameter = null;
            // Dynamic and regular parameters come from separate counts and getters on the same
            // result.
            if (isDynamicParameter)
            {
                parametersCount = parametersResult.GetDynamicItemsCount();
                getParameter = parametersResult.GetDynamicItems;
            }
            else
            {
                parametersCount = parametersResult.GetItemsCount();
                getParameter = parametersResult.GetItems;
            }

            // ComponentLink names are dropped when they end in Description or URL. For example,
            // ComponentLinkURL is removed and ComponentLinkName is kept.
            var result = Enumerable.Range(0, parametersCount)
                                   .Select(getParameter)
                                   .Where(paramName => !string.IsNullOrEmpty(paramName))
                                   .Select(EncodingUtils.DecodeVaultParameterName)
                                   .Select(Helpers.ParseParameter)
                                   .Where(paramName => ColumnVisibilityHelper.IsVisibleForUser(
                                              ParameterNameConverter.ConvertParameterToColumnName(paramName.Key)))
                                   .Where(param => !param.Key.StartsWith("ComponentLink") ||
                                                   (!param.Key.EndsWith("Description") && !param.Key.EndsWith("URL")))
                                   .Select(param =>
                                   {
                                       // The suffix is what IsDynamicParameter checks later to
                                       // split the two lists on save.
                                       var name = isDynamicParameter ? param.Key + "D^n@m1c" : param.Key;

                                       // When the template already holds this name and type, the
                                       // fresh instance copies its saved settings. DisplayValue is
                                       // copied after DefaultValue so the subclass hook parses the
                                       // saved display text. A null from the creator is dropped by
                                       // SkipNull.
                                       ParameterViewModelBase parameter = this.searchTemplate.FindParameter(name, param.Value);
                                       var defaultParameter = parameterCreator.Create(param.Value, name);
                                       if (parameter != null && defaultParameter != null)
                                       {
                                           defaultParameter.IsAllowOverride = parameter.IsAllowOverride;
                                           defaultParameter.DefaultValue = parameter.DefaultValue;
                                           defaultParameter.DisplayValue = parameter.DisplayValue;
                                           defaultParameter.ColumnVisible = parameter.ColumnVisible;
                                           defaultParameter.Order = parameter.Order;
                                       }

                                       return defaultParameter;
                                   })
                                   .SkipNull();

            return result;
        }

        /// <summary>
        /// Regular and dynamic parameters are materialized together. A new search is sorted by
        /// display name, and an existing one by saved Order and then display name. Orders are then
        /// renumbered from 1; for example, saved orders 3, 7, 7 become 1, 2, 3, with the tie broken
        /// by display name. Any exception is logged, marks the load as failed and yields an empty
        /// list.
        /// </summary>
        private IList<ParameterViewModelBase> GetParameters()
        {
            try
            {
                var rawSearchOptions = SearchHelper.BuildRawSearchBaseOptions(this.searchTemplate, this.CurrentVault, true, false);
                var parameterResponse = this.CurrentVault.RawSearchParametersVault(rawSearchOptions, new TEDMS_VaultFlagSet(TEDMS_VaultFlag.CONSTRUCTOR_CAN_THROW_EXCEPTIONS), null, this.CurrentVault.CreateAsyncContext());
                parameterResponse.WaitUntilDone(180);

                var parametersResult = parameterResponse.GetResult();
                
                var parameters = this.GetNonOrderedParameters(parametersResult, isDynamicParameter: false);
                var dynamicParameters = this.GetNonOrderedParameters(parametersResult, isDynamicParameter: true);
                  
                var resultParameters = parameters.Concat(dynamicParameters);

                var resultValue = this.IsNewSearch
                                      ? resultParameters.OrderBy(p => p.DisplayName).ToList()
                                      : resultParameters.OrderBy(x => x.Order).ThenBy(x => x.DisplayName).ToList();

                var itemNumber = 0;
                foreach (var item in resultValue)
                {
                    item.Order = ++itemNumber;
                }

                return resultValue;
            }
            catch (Exception ex)
            {
                Logger.Debug(ex);
                this.parametersLoadFailed = true;
            }

            return Enumerable.Empty<ParameterViewModelBase>().ToList();
        }

        /// <summary>
        /// When editing, the template's own GUID is excluded so keeping its current name is not a
        /// clash. For a new search, any entry with the same name clashes. For example, editing G1
        /// named "A": (G1, "A") passes but (G2, "A") clashes. Names are compared case-sensitively.
        /// </summary>
        private bool IsSameSearchExist(string name)
        {
            //// Exlude own GUID search template from search. 
            //// Needed if exists search template with other GUID and same name found
            return this.existingSearches.EmptyIfNull().Any(d => (d.Key != this.searchTemplate.GUID || this.IsNewSearch) && d.Value == name);
        }

        private void SaveAction(Window window)
        {
            this.AddOrSaveActionCore(this.UpdateSearch, Resources.FailedToSaveSearch, window);
        }

        /// <summary>
        /// Succeeds only if the service reports success and returns a non-empty GUID. The stored
        /// template is then fetched by that GUID and its shortcut is registered. On success,
        /// errorMessage comes from the lookup call, not from the add.
        /// </summary>
        private bool AddSearch(IEDMS_SearchTemplatesService service, IEDMS_SearchTemplate template, out string errorMessage)
        {
            var createdGuid = string.Empty;
            var result = service.AddSearchTemplate(template, out createdGuid, out errorMessage) && !string.IsNullOrEmpty(createdGuid);
            if (result)
            {
                this.SearchTemplate.Template = service.GetSearchTemplateByGUID(createdGuid, out errorMessage);
                this.SearchTemplate.GUID = createdGuid;
                this.SearchTemplate.ParentGUID = GenericSearchViewModel.GenericSearchTemplate.GUID;
                SearchHelper.RegisterShortcut(this.SearchTemplate, this.CurrentVault);
            }

            return result;
        }

        /// <summary>
        /// The shortcut is unregistered and registered again so that a changed ShortCut takes
        /// effect.
        /// </summary>
        private bool UpdateSearch(IEDMS_SearchTemplatesService service, IEDMS_SearchTemplate template, out string errorMessage)
        {
            var result = service.UpdateSearchTemplate(template, out errorMessage);
            if (result)
            {
                SearchHelper.UnRegisterShortcut(this.SearchTemplate);
                SearchHelper.RegisterShortcut(this.SearchTemplate, this.CurrentVault);
            }

            return result;
        }

        #endregion

        private delegate bool AddOrSaveDelegate(IEDMS_SearchTemplatesService service, IEDMS_SearchTemplate template, out string error);

        /// <summary>
        /// In this dialog both Value and Hrid hold the content type's description.
        /// </summary>
        public class ContentTypeItem
        {
            public ContentTypeItem(string value, string hrid)
            {
                this.Value = value;
                this.Hrid = hrid;
            }

            public string Value { get; }

            public string Hrid { get; }
        }
    }
}
