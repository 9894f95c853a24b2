/*
 * Wraps a vault search template as an editable, COM-visible search filter. A template is loaded by
 * deserializing its JSON folder, component-type and parameter fields into lists, and written back
 * by serializing the same lists into a new vault template. Parameters and DynamicParameters are
 * kept apart, but most lookups go through AllParameters, a fresh concatenated list that puts
 * Parameters first. The COM getters, navigation-URL building, equality, cloning and focus handling
 * all read that shared parameter state. LoadParameters starts an asynchronous request that fills
 * autocomplete candidates; IsBusy stays true until its callback finishes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using DXP;

using VaultExplorer.Common.Interfaces.UI;
using Plugins.AdvancedSearch.Wpf.Components;
using Plugins.AdvancedSearch.Wpf.ViewModels;
using Newtonsoft.Json;
using System.ComponentModel;
using VaultExplorer.Common.EventArguments;
using VaultExplorer.Common.Entities.SDK;
using System.Collections.ObjectModel;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace Plugins.AdvancedSearch.Wpf
{

    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    public class SearchTemplateModel: SupportService
        , IEDM_SearchFilter
        , IEDM_AsyncContext
        , IEquatable<IEDM_SearchFilter>
        , ICloneable
        , IFocusable
        , INotifyPropertyChanged
    {
        bool isBusy;

        /// <summary>
        /// Maps a type key found in serialized parameter JSON to the view model type that
        /// ParameterCreator should build. The same key is passed to Create when the ContentType
        /// parameter is rebuilt. The dictionary is static and mutable, so every instance shares it.
        /// </summary>
        public static IDictionary<string, Type> DeserializationParamsTypes { get; } = new Dictionary<string, Type>
        {
            { "4884412E-AAD1-4E69-922A-23C1C75250B1", typeof(SearchTextParameterSelectorViewModel) }
        };

        /// <summary>
        /// Every collection starts non-null and every string starts empty, so Clone and the COM
        /// getters can Add or Count without null checks.
        /// </summary>
        public SearchTemplateModel()
        {
            Head = new SearchTemplateHeadModel();

            GUID = string.Empty;
            Name = string.Empty;
            ShortCut = string.Empty;
            Folders = new List<SearchFolder>();
            Parameters = new List<ParameterViewModelBase>();
            DynamicParameters = new List<ParameterViewModelBase>();
            ComponentTypes = new List<string>();
            SearchFilter = string.Empty;
            IsBusy = false;
            Template = null;
        }

        /// <summary>
        /// parentSearchTemplate must not be null, because only its GUID is read. A template field
        /// that is null or whitespace leaves the matching empty list from the default constructor
        /// in place.
        /// </summary>
        public SearchTemplateModel(IEDMS_SearchTemplate template, SearchTemplateModel parentSearchTemplate) : this()
        {
            Head = new SearchTemplateHeadModel(IEDMS_SearchTemplateHelper.GetHead(template));

            ParentGUID = parentSearchTemplate.GUID;

            GUID = template.GetGUID();
            Name = template.GetHRID();
            CreatedByGUID = template.GetCreatedByGUID();
            ShortCut = template.GetShortcut();
            AccessType = template.GetAccessType();

            string v;
            if (!string.IsNullOrWhiteSpace(v = template.GetComponentTypes()))
            {
                ComponentTypes = JsonConvert.DeserializeObject<List<string>>(v);
            }

            if (!string.IsNullOrWhiteSpace(v = template.GetFolders()))
            {
                Folders = JsonConvert.DeserializeObject<List<SearchFolder>>(v);
            }

            if (!string.IsNullOrWhiteSpace(v = template.GetParameters()))
            {
                // ContentType is read from the loaded parameters before they are stored.
                // ToVaultSearchTemplate rebuilds that same parameter from the ContentType
                // property, so the value survives a save and reload.
                var parameters = new ParameterCreator<SearchTextParameterSelectorViewModel>(DeserializationParamsTypes).Deserialize(v).ToList();
                PrepareContentTypeParameterFromVault(parameters);
                Parameters = parameters;
            }

            if (!string.IsNullOrWhiteSpace(v = template.GetDynamicParameters()))
            {
                DynamicParameters = new ParameterCreator<SearchTextParameterSelectorViewModel>(DeserializationParamsTypes).Deserialize(v).ToList();
            }

            Template = template;
        }

        private void PrepareContentTypeParameterFromVault(IList<ParameterViewModelBase> parameters)
        {
            // Only a parameter named exactly "ContentType" whose runtime type is
            // SearchTextParameterSelectorViewModel is used. Otherwise ContentType keeps its
            // current value.
            if (!(parameters?.FirstOrDefault(x => x.Name == "ContentType") is SearchTextParameterSelectorViewModel parameter)) return;

            ContentType = parameter.Value;
        }

        public bool IsValid()
        {
            // A model with no attached Template only needs a non-blank GUID. When a Template is
            // attached, its own GUID must be non-blank as well.
            return !string.IsNullOrWhiteSpace(GUID) && (Template == null || !string.IsNullOrWhiteSpace(Template.GetGUID()));
        }

        public int AccessType { get; set; }

        /// <summary>
        /// Parameters whose IsAllowOverride is set. These drive autocomplete loading, equality,
        /// focus and the Ordered variants.
        /// </summary>
        public IEnumerable<ParameterViewModelBase> AllowedParameters => AllParameters.Where(d => d.IsAllowOverride);

        public IList<string> ComponentTypes { get; protected internal set; }

        public string CreatedByGUID { get; set; }

        public IList<SearchFolder> Folders { get; protected internal set; }

        public string GUID { get; set; }

        public SearchTemplateHeadModel Head { get; set; }

        public bool IsBusy
        {
            get => isBusy; set => SetProperty(ref isBusy, value);
        }

        public string Name { get; set; }

        public IEnumerable<ParameterViewModelBase> OrderedParameters => AllParameters.OrderBy(d => d.Order);

        public IEnumerable<ParameterViewModelBase> OrderedAllowOverrideParameters => AllowedParameters.OrderBy(d => d.Order);

        public IList<ParameterViewModelBase> Parameters { get; protected internal set; }
        public IList<ParameterViewModelBase> DynamicParameters { get; protected internal set; }

        /// <summary>
        /// Builds a new list on every access, Parameters first and then DynamicParameters. Removing
        /// from the result does not change either source list, and indices used by the COM getters
        /// follow this order.
        /// </summary>
        public IList<ParameterViewModelBase> AllParameters => Parameters.Concat(DynamicParameters).ToList();

        public string ParentGUID { get; set; }

        string searchFilter;
        public string SearchFilter
        {
            get => searchFilter; set => SetProperty(ref searchFilter, value);
        }

        bool isFocused;
        public bool IsFocused
        {
            get => isFocused;
            // The setter goes through SetFocused, which may move focus to a child parameter
            // instead of changing this flag.
            set => SetFocused(value);
        }

        public string ShortCut { get; set; }

        public IEDMS_SearchTemplate Template { get; set; }

        public string ContentType { get; set; }

        [DispId(1663)]
        public void Clear()
        {
            // Empties the existing lists in place rather than replacing them, so any other holder
            // of these list references sees the change.
            Parameters.Clear();
            DynamicParameters.Clear();
        }

        /// <summary>
        /// Scalar fields are copied and Head is cloned. The Template reference is shared unless
        /// skipTemplate is true. Parameters are serialized to JSON and deserialized again, so the
        /// clone gets parameter objects separate from this model's.
        /// </summary>
        public SearchTemplateModel Clone(bool skipTemplate = false)
        {
            var clone = new SearchTemplateModel()
            {
                GUID = GUID,
                Name = Name,
                ContentType = ContentType,
                ShortCut = ShortCut,
                SearchFilter = SearchFilter,
                AccessType = AccessType,
                ParentGUID = ParentGUID,
                CreatedByGUID = CreatedByGUID,
                Head = Head.Clone()
            };
            if (!skipTemplate)
            {
                clone.Template = Template;
            }

            foreach (var folder in Folders)
            {
                // Adds to the clone's own list from the default constructor, so later edits to
                // either list do not affect the other.
                clone.Folders.Add(folder);
            }

            foreach (var ct in ComponentTypes)
            {
                clone.ComponentTypes.Add(ct);
            }

            clone.Parameters = new ParameterCreator<SearchTextParameterSelectorViewModel>(DeserializationParamsTypes)
                .Deserialize(JsonConvert.SerializeObject(Parameters))
                .ToList();

            clone.DynamicParameters = new ParameterCreator<SearchTextParameterSelectorViewModel>(DeserializationParamsTypes)
                .Deserialize(JsonConvert.SerializeObject(DynamicParameters))
                .ToList();

            return clone;
        }

        /// <summary>
        /// Both name and type name must match with ordinal, case-sensitive comparison. The first
        /// match in AllParameters order wins.
        /// </summary>
        public ParameterViewModelBase FindParameter(string paramName, string paramType)
        {
            return AllParameters.FirstOrDefault(x => string.Equals(paramName, x.Name, StringComparison.Ordinal)
                                                     && string.Equals(paramType, x.TypeName, StringComparison.Ordinal));
        }

        #region IEDM_AsyncContext

        [DispId(3810)]
        public int GetComponentTypeCount()
        {
            return ComponentTypes.Count;
        }

        [DispId(3811)]
        public string GetComponentTypeGUID(int argIndex)
        {
            return ComponentTypes[argIndex];
        }

        [DispId(3975)]
        public int GetFacetParameterCount()
        {
            // No facet parameters are exposed: the count is zero and the facet getters return
            // empty or null.
            return 0;
        }

        [DispId(3976)]
        public string GetFacetParameterName(int argIndex)
        {
            return string.Empty;
        }

        [DispId(3977)]
        public string GetFacetParameterType(int argIndex)
        {
            return string.Empty;
        }

        [DispId(3233)]
        public int GetFolderCount()
        {
            return Folders.Count;
        }

        [DispId(3234)]
        public string GetFolderGUID(int argIndex)
        {
            // Folders is indexed directly, so an index outside 0 to Count-1 throws. The parameter
            // getters below return defaults instead.
            return Folders[argIndex].GUID;
        }

        [DispId(3235)]
        public string GetFolderPath(int argIndex)
        {
            return Folders[argIndex].Path;
        }

        #endregion

        #region IEDM_SearchFilter

        [DispId(3240)]
        public string GetFullTextSearchString()
        {
            return SearchFilter;
        }

        [DispId(4016)]
        public string GetGUID()
        {
            return GUID;
        }

        [DispId(1658)]
        public string GetParameter(string argName, string argDefaultValue)
        {
            var param = GetParameter(argName);
            // A missing name gives argDefaultValue; a name that is found gives its DisplayValue,
            // even if that is null or empty.
            return param == null ? argDefaultValue : param.DisplayValue;
        }

        [DispId(3996)]
        public bool GetParameterColumnShow(int argIndex)
        {
            // Out-of-range indices give null from GetParameter, so this getter and the ones below
            // fall back to false, 0 or null.
            return GetParameter(argIndex)?.ColumnVisible ?? false;
        }

        [DispId(3236)]
        public int GetParameterCount()
        {
            return AllParameters.Count;
        }

        [DispId(1660)]
        public object GetParameterIntf(string argName)
        {
            // Interface-based parameter access is not provided; callers must use the string-based
            // members.
            throw new NotSupportedException();
        }

        [DispId(1657)]
        public object GetParameterIntfAtIndex(int argIndex)
        {
            throw new NotSupportedException();
        }

        [DispId(4100)]
        public bool GetParameterMaxInclude(int argIndex)
        {
            return GetParameter(argIndex)?.GetMaxInclude() ?? false;
        }

        [DispId(3813)]
        public double GetParameterMaxValue(int argIndex)
        {
            return GetParameter(argIndex)?.GetMaxValue() ?? 0;
        }

        [DispId(4099)]
        public bool GetParameterMinInclude(int argIndex)
        {
            return GetParameter(argIndex)?.GetMinInclude() ?? false;
        }

        [DispId(3812)]
        public double GetParameterMinValue(int argIndex)
        {
            return GetParameter(argIndex)?.GetMinValue() ?? 0;
        }

        [DispId(3237)]
        public string GetParameterName(int argIndex)
        {
            return GetParameter(argIndex)?.Name;
        }

        [DispId(1655)]
        public string GetParameterNameAtIndex(int argIndex)
        {
            return GetParameter(argIndex)?.Name;
        }

        [DispId(3809)]
        public string GetParameterType(int argIndex)
        {
            return GetParameter(argIndex)?.TypeName;
        }

        [DispId(3238)]
        public string GetParameterValue(int argIndex)
        {
            return GetParameter(argIndex)?.DisplayValue;
        }

        [DispId(1656)]
        public string GetParameterValueAtIndex(int argIndex)
        {
            return GetParameter(argIndex)?.DisplayValue;
        }

        [DispId(3239)]
        public string GetParameterValues(int argIndex)
        {
            return GetParameter(argIndex)?.DisplayValue;
        }

        [DispId(3978)]
        public RT_CommonInterfaces.IStrings GetFacetParameterValues(int argIndex)
        {
            return null;
        }

        [DispId(1662)]
        public void RemoveParameter(string argName)
        {
            var param = GetParameter(argName);
            if (param != null)
            {
                // The parameter may belong to either list. DynamicParameters is tried only when
                // removal from Parameters fails.
                if (!Parameters.Remove(param))
                {
                    DynamicParameters.Remove(param);
                }
            }
        }

        [DispId(1659)]
        public void SetParameter(string argName, string argValue)
        {
            var param = GetParameter(argName);
            if (param != null)
            {
                param.DisplayValue = argValue;
            }
            else
            {
                // A name that is not found is added to Parameters, never to DynamicParameters, as
                // a plain text parameter with no type name set here.
                Parameters.Add(new GenericTextParameterViewModel() { Name = argName, DisplayValue = argValue });
            }
        }

        [DispId(1661)]
        public void SetParameterIntf(string argName, object argIntf)
        {
            throw new NotSupportedException();
        }

        #endregion

        #region Extension methods

        /// <summary>
        /// Produces an ampersand-joined key=value string; the vault part is left out when vaultGuid
        /// is null or empty. Only Parameters are written, not DynamicParameters.
        /// </summary>
        public string ToNavigateParameters(string vaultGuid)
        {
            var hasVaultGuid = !string.IsNullOrEmpty(vaultGuid);

            // Буфер: Plugin=Search VaultGUID={GUID} SavedSearchGUID={GUID} GenericFilter={filter} И 70~ символов на 1 параметр
            var builder = new StringBuilder(13 + (hasVaultGuid ? (1 + 9 + 1 + 36) : 0) + (1 + 15 + 1 + 36) + 20 + 70 * Parameters.Count);
            builder.Append("Plugin=Search");

            if (!string.IsNullOrEmpty(vaultGuid)) builder.Append("&").Append("VaultGUID").Append("=").Append(vaultGuid);

            // Идентификатор шаблона поиска
            builder.Append("&").Append("SavedSearchGUID").Append("=").Append(GUID);

            // Фильтр быстрого поиска
            builder.Append("&").Append("GenericFilter").Append("=").Append(SearchFilter);

            // Выбранные параметры
            foreach (var param in Parameters)
            {
                // A parameter is skipped only when it is not overridable and its value is empty.
                // An overridable parameter is written even with an empty value.
                if (!param.IsAllowOverride && string.IsNullOrEmpty(param.DisplayValue)) continue;
                // Names with this prefix are left out regardless of case.
                if (param.Name.StartsWith("__PRIVATE__", StringComparison.OrdinalIgnoreCase)) continue;

                // Each parameter is written as Name:TypeName=DisplayValue; values are appended as
                // they are, without escaping.
                builder.Append("&").Append(param.Name).Append(":").Append(param.TypeName).Append("=").Append(param.DisplayValue);
            }

            return builder.ToString();
        }

        public string ToSearchUrl(string vaultGuid)
        {
            var searchUrl = "DXP://VaultExplorer:Navigate_URL?" + ToNavigateParameters(vaultGuid);
            return searchUrl;
        }

        public IEDMS_SearchTemplate ToVaultSearchTemplate(IEDMS_SearchTemplatesService service)
        {
            var searchTemplateHead = IEDMS_SearchTemplatesServiceHelper.CreateSearchTemplateHead(service);
            searchTemplateHead.SetIsDynamicParametersSupported(Head.GetIsDynamicParametersSupported());

            // This replaces the ContentType entry in this model's own Parameters list before it is
            // serialized, so the change stays after the call.
            PrepareContentTypeParameterForVault(Parameters);

            var searchTemplate = IEDMS_SearchTemplatesServiceHelper.CreateSearchTemplate(service);
            searchTemplate.SetGUID(GUID);
            searchTemplate.SetHRID(Name);
            searchTemplate.SetShortcut(ShortCut);
            searchTemplate.SetAccessType(AccessType);

            searchTemplate.SetFolders(JsonConvert.SerializeObject(Folders));
            searchTemplate.SetComponentTypes(JsonConvert.SerializeObject(ComponentTypes));
            searchTemplate.SetParameters(JsonConvert.SerializeObject(Parameters));
            searchTemplate.SetDynamicParameters(JsonConvert.SerializeObject(DynamicParameters));

            searchTemplate.SetHead(searchTemplateHead);

            return searchTemplate;
        }

        /// <summary>
        /// Any existing "ContentType" entry is removed and a fresh one is appended at the end,
        /// holding the current ContentType in both Value and DisplayValue. The cast throws if the
        /// existing entry has another type.
        /// </summary>
        private void PrepareContentTypeParameterForVault(IList<ParameterViewModelBase> parameters)
        {
            var parameter = (SearchTextParameterSelectorViewModel)parameters.FirstOrDefault(x => x.Name == "ContentType");
            if (parameter != null)
            {
                parameters.Remove(parameter);
            }

            var creator = new ParameterCreator<SearchTextParameterSelectorViewModel>(DeserializationParamsTypes);
            parameter = (SearchTextParameterSelectorViewModel)creator.Create("4884412E-AAD1-4E69-922A-23C1C75250B1", "ContentType");
            parameter.Value = ContentType;
            parameter.DisplayValue = ContentType;

            parameters.Add(parameter);
        }

        #endregion


        #region Support raw search values for auto complete

        /// <summary>
        /// Returns at once, without setting IsBusy, when there are no overridable parameters.
        /// Otherwise each one is requested as "Name=TypeName", and DisplayValue is reset to
        /// DefaultValue unless skipDefaultValue is true.
        /// </summary>
        internal void LoadParameters(IEDMS_Vault currentVault, bool skipDefaultValue = false)
        {
            if (!OrderedAllowOverrideParameters.Any()) return;

            var search = new ADStrings();

            foreach (var param in OrderedAllowOverrideParameters.OfType<ParameterViewModelBase>())
            {
                if (!skipDefaultValue)
                {
                    param.DisplayValue = param.DefaultValue;
                }

                search.Add($"{param.Name}={param.TypeName}");
            }

            var callback = new AsyncCallbackDXP();
            callback.OnRecieveResult += OnReceiveRawSearchValuesForTypedParametersResult;

            // Set before the asynchronous call is started. The callback clears it in a finally
            // block, so it goes back to false even if processing the result throws.
            IsBusy = true;

            var rawSearchBaseOptions = SearchHelper.BuildRawSearchBaseOptions(this, currentVault, true, true);
            IEDMS_VaultHelper.RawSearchValuesForTypedParameters(currentVault, rawSearchBaseOptions, search, new TEDMS_VaultFlagSet(), callback);
        }

        private void OnReceiveRawSearchValuesForTypedParametersResult(object sender, AsyncCallbackEventArgs e)
        {
            try
            {
                // A result of an unexpected type is passed on as null, which leaves all candidates
                // unchanged.
                var asyncResult = e.Result as IEDM_AsyncRawSearchValuesForTypedParametersResult;
                PrecessReceiveRawSearchValuesForTypedParametersResult(asyncResult != null ? IEDM_AsyncRawSearchValuesForTypedParametersResultHelper.GetResult(asyncResult) : null);
            }
            finally
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// Only SearchTextParameterSelectorViewModel parameters receive candidates. One that is
        /// overridable but gets no values from the vault is given an empty collection, replacing
        /// any earlier candidates.
        /// </summary>
        private void PrecessReceiveRawSearchValuesForTypedParametersResult(IEDM_RawSearchValuesForTypedParametersResult parametersResult)
        {
            if (parametersResult == null) return;

            foreach (var param in OrderedAllowOverrideParameters.OfType<SearchTextParameterSelectorViewModel>())
            {
                var values = new ObservableCollection<string>();
                var result = parametersResult.GetValues(param.Name, param.TypeName);
                if (result != null)
                {
                    // A parameter counts as numeric when it is not a text type and has a type
                    // name. An untyped parameter is handled as text.
                    var isFloatType = !param.IsTextType && !string.IsNullOrEmpty(param.TypeName);
                    foreach (var val in Enumerable.Range(0, result.GetCount()).Select(result.GetItem))
                    {
                        var candidate = string.Empty;
                        if (isFloatType)
                        {
                            double d;
                            // A numeric value is parsed with the current culture and reformatted
                            // for its type. If parsing or formatting fails, the raw string is
                            // kept.
                            if (!double.TryParse(val, out d) || !Validate.TryGetDisplayValue(d, param.TypeName, out candidate))
                            {
                                candidate = val;
                            }
                        }
                        else if (!string.IsNullOrEmpty(val))
                        {
                            // An empty text value leaves candidate as an empty string, so at most
                            // one empty entry can appear. For example, text values "A", "", "A"
                            // give ["A", ""].
                            candidate = val;
                        }

                        // Keeps the order of first appearance and drops exact duplicates.
                        if (!values.Contains(candidate))
                        {
                            values.Add(candidate);
                        }
                    }
                }

                param.CandidateValues = values;
            }
        }

        #endregion

        #region Support service

        protected override bool SupportsServiceImpl(string argServiceName)
        {
            // Adds the two search service names to those the base class already reports.
            return base.SupportsServiceImpl(argServiceName)
                || argServiceName == "EDM_SearchFilter"
                || argServiceName == "EDM_AsyncContext";
        }

        #endregion

        #region Gets parameters

        /// <summary>
        /// Returns null for any index outside the combined list, instead of throwing.
        /// </summary>
        private ParameterViewModelBase GetParameter(int argIndex)
        {
            if (AllParameters == null) return null;
            if (argIndex < 0 || argIndex >= AllParameters.Count) return null;

            return AllParameters[argIndex];
        }

        private ParameterViewModelBase GetParameter(string name)
        {
            var parameters = AllParameters;
            // Exact, case-sensitive name match. If a name appears in both lists, the entry from
            // Parameters wins.
            return parameters?.FirstOrDefault(p => p.Name == name);
        }

        #endregion


        #region Implementation IEquatable<IEDM_SearchFilter>

        /// <summary>
        /// Only another SearchTemplateModel can be equal. Folders and component types must match in
        /// order, and only overridable parameters are compared by name and DisplayValue. GUID, name
        /// and non-overridable parameters are ignored. Any exception is logged and treated as not
        /// equal.
        /// </summary>
        bool IEquatable<IEDM_SearchFilter>.Equals(IEDM_SearchFilter other)
        {
            var searchModel = other as SearchTemplateModel;
            if (searchModel == null) return false;
            try
            {
                if (!Folders.SequenceEqual(searchModel.Folders)) return false;
                if (!ComponentTypes.SequenceEqual(searchModel.ComponentTypes)) return false;

                var searchParameters = GetSearchParametersMap(this);
                var otherParameters = GetSearchParametersMap(searchModel);
                // The counts must match so that a parameter present only in the other model also
                // makes the result false.
                if (searchParameters.Count != otherParameters.Count) return false;

                string otherValue = null;
                foreach (var kvp in searchParameters)
                {
                    if (!otherParameters.TryGetValue(kvp.Key, out otherValue) || !string.Equals(kvp.Value, otherValue, StringComparison.CurrentCulture))
                    {
                        return false;
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                VaultExplorer.Common.Managers.Logger.Debug(ex);
                VaultExplorer.Common.Managers.Logger.Debug("SearchTemplateModel.Equals(other) failed: " + ex.Message);
                return false;
            }
        }

        private IDictionary<string, string> GetSearchParametersMap(SearchTemplateModel model)
        {
            // Keys use a current-culture comparer. If two parameters share a name, the one later
            // in Order overwrites the earlier one.
            var parameters = new Dictionary<string, string>(model.AllParameters.Count, StringComparer.CurrentCulture);
            {
                foreach (var param in model.OrderedAllowOverrideParameters)
                {
                    parameters[param.Name] = param.DisplayValue;
                }
            }
            return parameters;
        }

        #endregion

        #region Implementation ICloneable

        object ICloneable.Clone()
        {
            // Calls Clone with skipTemplate false, so the copy shares the Template reference.
            return Clone();
        }

        #endregion

        #region Implementation IFocusable

        /// <summary>
        /// When unfocusing, all focused overridable parameters are cleared and the model's flag is
        /// set to false. When focusing, the parameter that already has focus, or else the first
        /// overridable one, is focused, and the model's own flag is left unchanged. The flag is set
        /// to true only when no focusable parameter exists.
        /// </summary>
        private void SetFocused(bool value, bool skipChildren = false)
        {
            var focused = false;
            var focusableParameters = AllowedParameters.OfType<IFocusable>();
            if (!value)
            {
                // Снимаем фокус сразу с нескольких параметров
                foreach (var param in focusableParameters.Where(p => p.IsFocused).ToArray())
                {
                    param.IsFocused = false;
                }
            }
            else
            {
                // Сохраняем фокус в параметре, который был в фокусе
                var lastFocused = focusableParameters.FirstOrDefault(p => p.IsFocused) ?? focusableParameters.FirstOrDefault();
                if (lastFocused != null)
                {
                    lastFocused.IsFocused = true;
                    focused = true;
                }
            }
            if (!focused)
            {
                SetProperty(ref isFocused, value); // Закрыть редактирование, если все параметры потеряли фокус
            }
        }

        #endregion

        #region Implementation Property Changed

        /// <summary>
        /// Starts with an empty handler so SetProperty can raise the event without a null check.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };

        private bool SetProperty<T>(ref T field, T value, [CallerMemberName] string name = null)
        {
            // The event is raised only when the value actually changes, and the return value tells
            // the caller whether it did.
            var isEqual = EqualityComparer<T>.Default.Equals(field, value);
            if (!isEqual)
            {
                field = value;
                PropertyChanged(this, new PropertyChangedEventArgs(name));
            }

            return !isEqual;
        }

        #endregion
    }
}
