/*
 * Drives the details panel for the components selected in a component search grid. Selection
 * changes arrive through the SelectedComponents collection. SelectedChanged pushes them back to
 * the selection provider, recomputes the HasContent, IsCompareMode and IsSingleSelected flags,
 * notifies the search view model and calls UpdateDetails. UpdateDetails loads stored panel
 * settings once, then starts an aspect refresh through a DeferredTaskRunner, which decides per
 * aspect whether it applies to the current source and panel mode. BeginContextUpdate and
 * EndContextUpdate bracket a source switch so selection events are ignored until the new selection
 * is copied in. A nested settings manager moves layout and per-aspect expand state between the
 * shared appearance view model and the options manager.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Melnotro.Controls.Wpf;
using Melnotro.Edp.ComponentSearch.Interfaces;
using Melnotro.Edp.ComponentSearch.Interfaces.SearchSources;
using Melnotro.Edp.ComponentSearch.View.Messages;
using Melnotro.Edp.ComponentSearch.View.Utils;
using Melnotro.Edp.ComponentSearch.View.Utils.HelperObjects;
using Melnotro.Edp.ComponentSearch.View.ViewModels.ComponentDetailsAspects;
using Melnotro.Edp.ComponentSearch.View.ViewModels.ComponentDetailsAspects.Base;
using Melnotro.Edp.ComponentSearch.View.ViewModels.ComponentDetailsAspects.Interfaces;
using Melnotro.Edp.Search.Common.View.Utils;
using Melnotro.Edp.Search.Common.View.ViewModels.Details;
using DevExpress.Mvvm;

namespace Melnotro.Edp.ComponentSearch.View.ViewModels
{
    public sealed class ComponentDetailsViewModel : NotifyPropertyChangedBase
    {
        /// <summary>
        /// Delay in milliseconds given to the DeferredTaskRunner that wraps UpdateAspectsAsync.
        /// </summary>
        private const int DetailsUpdateDelayMs = 300;

        private readonly ComponentSearchViewModel componentSearchViewModel;
        private readonly ISelectedComponentsProvider selectedComponentsProvider;
        /// <summary>
        /// UpdateDetails starts aspect refreshes through this runner rather than calling
        /// UpdateAspectsAsync directly, so the configured delay applies to them.
        /// </summary>
        private readonly DeferredTaskRunner longRunningDetailsUpdater;
        private readonly ComponentDetailsSettingsManager settingsManager;

        private bool hasContent;
        private bool isCompareMode;
        private bool isSingleSelected;
        private bool isLocalLib;
        private bool isPcbLib;

        public ObservableCollectionEx<IAspect> Aspects { get; private set; }

        public bool HasContent
        {
            get { return hasContent; }
            set { Set(ref hasContent, value); }
        }

        public bool IsCompareMode
        {
            get { return isCompareMode; }
            set { Set(ref isCompareMode, value); }
        }

        public bool IsSingleSelected
        {
            get { return isSingleSelected; }
            set { Set(ref isSingleSelected, value); }
        }

        public bool IsLocalLib
        {
            get { return isLocalLib; }
            set { Set(ref isLocalLib, value); }
        }

        public bool IsPcbLib
        {
            get { return isPcbLib; }
            set { Set(ref isPcbLib, value); }
        }

        public ComponentViewModel CurrentComponent => selectedComponentsProvider.GetSelectedComponent();
        public ObservableCollectionEx<IGridRow> SelectedComponents { get; }
        /// <summary>
        /// The grid collection can hold a trailing row flagged IsLastRow, which is excluded here.
        /// The remaining rows are cast with as, so a row that is not a ComponentViewModel yields
        /// null rather than throwing. The query is lazy, so each call re-reads SelectedComponents.
        /// </summary>
        public IEnumerable<ComponentViewModel> RealSelectedItems => SelectedComponents.Where(c => !c.IsLastRow).Select(c => c as ComponentViewModel);

        private bool IsA365ProAvailable
        {
            // True only when a client exists, returns product info, and that info supports the
            // feature; a null anywhere in the chain gives false. IsApplicableAspect uses this to
            // hide WhereUsedAspect in Circuit Studio.
            get { return DXP.GlobalVars.Client?.ProductInfo()?.SupportsUIFeature("A365Pro", false) == true; }
        }

        public ComponentDetailsViewModel(ComponentSearchViewModel componentSearchViewModel, ISelectedComponentsProvider selectedComponentsProvider,
            IEnumerable<IAspect> aspects, IComponentSearchOptionsManager optionsManager, SharedAppearanceViewModel viewSettings)
        {
            this.componentSearchViewModel = componentSearchViewModel;
            this.selectedComponentsProvider = selectedComponentsProvider;
            longRunningDetailsUpdater = new DeferredTaskRunner(UpdateAspectsAsync, DetailsUpdateDelayMs);

            Aspects = new ObservableCollectionEx<IAspect>(aspects);
            SelectedComponents = new ObservableCollectionEx<IGridRow>();
            // From here on every change to SelectedComponents reaches SelectedChanged, which
            // returns early while SupressSelectedChanged is set.
            SelectedComponents.CollectionChanged += SelectedChanged;

            settingsManager = new ComponentDetailsSettingsManager(this, optionsManager);

            this.ViewSettings = viewSettings;

            // Compact mode matters to UpdateDetails, which starts the references view only outside
            // compact mode, so a mode change triggers a fresh update.
            Messenger.Default.Register<CompactModeChangedMessage>(this, CompactModeChanged);
        }

        internal SharedAppearanceViewModel ViewSettings { get; }

        public bool SupressSelectedChanged { get; set; }

        /// <summary>
        /// Sets the suppression flag. EndContextUpdate is the only method here that clears it, so
        /// the two must be called as a pair.
        /// </summary>
        public void BeginContextUpdate()
        {
            SupressSelectedChanged = true;
        }

        public void EndContextUpdate()
        {
            var currentCategoryContext = componentSearchViewModel.SearchSourcesViewModel.GetCurrentSourceContext();
            // Returning here leaves SupressSelectedChanged set, so selection changes stay ignored
            // until a later EndContextUpdate finds a context.
            if (currentCategoryContext == null)
            {
                return;
            }

            var sourceType = currentCategoryContext.SearchSource.Type;

            // Every source type other than Search counts as a local library, so IsPcbLib true
            // always comes with IsLocalLib true.
            IsLocalLib = sourceType != SearchSourceType.Search;
            IsPcbLib = sourceType == SearchSourceType.PcbLibrary;
            // This runs while suppression is still set, so any CollectionChanged it raises is
            // ignored by SelectedChanged. Copying the provider's selection is therefore not pushed
            // back to the provider; the flag is cleared only afterwards.
            SelectedComponents.ReplaceAll(this.selectedComponentsProvider.SelectedComponents);
            SupressSelectedChanged = false;
        }

        public bool InCompactMode
        {
            get { return componentSearchViewModel.InCompactMode; }
        }

        private void SelectedChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs notifyCollectionChangedEventArgs)
        {
            if (SupressSelectedChanged)
            {
                return;
            }

            // Passes the grid selection to the provider with suppressChangeEvents set.
            this.selectedComponentsProvider.ChangeSelection(RealSelectedItems, suppressChangeEvents: true);

            // Example: rows [A, B, last row] give count 2, so HasContent and IsCompareMode are
            // true and IsSingleSelected is false. Only the last row gives count 0, and all three
            // flags are false.
            int count = RealSelectedItems.Count();
            HasContent = count > 0;
            IsCompareMode = count > 1;
            IsSingleSelected = count == 1;

            componentSearchViewModel.NotifySelectedComponentsChanged(RealSelectedItems);

            UpdateDetails();
        }

        private void CompactModeChanged(CompactModeChangedMessage obj)
        {
            UpdateDetails();
        }

        public void UpdateDetails()
        {
            // With nothing selected, settings are not loaded and no aspect is refreshed, so
            // aspects keep their previous contents.
            if (!HasContent)
            {
                return;
            }

            // The references view is started only for a single selection outside compact mode. The
            // component is initialized before its ReferencesView is started.
            if (!InCompactMode && IsSingleSelected && CurrentComponent != null)
            {
                CurrentComponent.EnsureInitialized();
                CurrentComponent.ReferencesView.Start();
            }

            LoadSettings();

            // The runner, not UpdateAspectsAsync itself, is invoked so that the configured delay
            // applies; the name passed labels the operation.
            ExecuteTaskAsync((System.Func<System.Threading.Tasks.Task>)(() => longRunningDetailsUpdater.ExecuteAsync()), nameof(UpdateAspectsAsync));
        }

        private Task UpdateAspectsAsync()
        {
            // Starts UpdateAspectAsync for every aspect at once and completes when all have
            // finished; a fault in any one faults the combined task.
            return Task.WhenAll(Aspects.Select(UpdateAspectAsync));
        }

        public void UpdateModelPreviews()
        {
            ExecuteTaskAsync((System.Func<System.Threading.Tasks.Task>)UpdateModelPreviewsAspectAsync, nameof(UpdateModelPreviewsAspectAsync));
        }

        private Task UpdateModelPreviewsAspectAsync()
        {
            // First throws InvalidOperationException if no ModelPreviewsAspect was passed to the
            // constructor.
            IAspect modelPreviewsAspect = Aspects.First(a => a is ModelPreviewsAspect);
            return UpdateAspectAsync(modelPreviewsAspect);
        }

        private Task UpdateAspectAsync(IAspect aspect)
        {
            // Applicability is recomputed on every update because it depends on the current source
            // and panel mode.
            aspect.IsApplicable = IsApplicableAspect(aspect);

            // In server-models search mode the model previews aspect is forced open on each
            // update, overriding any restored expand state.
            if (componentSearchViewModel.Mode == ComponentsPanelMode.ServerModelsSearch && aspect is ModelPreviewsAspect modelPreviewsAspect)
            {
                modelPreviewsAspect.IsExpanded = true;
            }

            return aspect.UpdateAsync();
        }

        /// <summary>
        /// Rules are checked in order and the first match wins. Example: in ServerModelsSearch mode
        /// with a non-simulation source, DatasheetsAspect gives false and BriefAspect gives true.
        /// </summary>
        private bool IsApplicableAspect(IAspect aspect)
        {
            if (ShellState.IsCircuitStudio && !this.IsA365ProAvailable && aspect is WhereUsedAspect)
            {
                return false;
            }

            // A simulation library source allows only four aspect types: brief, parameters and the
            // two simulation previews.
            if (componentSearchViewModel.CurrentCategoryContext?.SearchContextViewModel?.SearchSource is ILocalLibrarySearchSource localLibrarySearchSource && localLibrarySearchSource.IsSimulationLibrarySource)
            {
                if(aspect is BriefAspect || aspect is ParametersAspect || aspect is SimulationSymbolPreviewsAspect || aspect is SimulationModelPreviewsAspect)
                {
                    return true;
                }
                return false;
            }

            // Outside simulation library sources, both simulation preview aspects are hidden.
            if (aspect is SimulationSymbolPreviewsAspect || aspect is SimulationModelPreviewsAspect)
            {
                return false;
            }

            if (componentSearchViewModel.Mode == ComponentsPanelMode.ServerModelsSearch)
            {
                if (aspect is DatasheetsAspect || aspect is ReferencesAspect || aspect is ManufacturerPartsAspect || aspect is WhereUsedAspect)
                {
                    return false;
                }

                return true;
            }

            // With a server-models source outside server-models search mode, only references and
            // manufacturer parts are hidden; every other aspect falls through to true.
            if (componentSearchViewModel.CurrentCategoryContext?.SearchContextViewModel?.IsServerModelsSource == true)
            {
                if (aspect is ReferencesAspect || aspect is ManufacturerPartsAspect)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Clears the loaded flag first, so the options are read again even after an earlier load.
        /// </summary>
        public void ReloadSettings()
        {
            settingsManager.ReloadSettings();
        }

        public void SaveComponentDetailsSettings()
        {
            settingsManager.SaveSettings();
        }

        public void ChangeSelection(IEnumerable<ComponentViewModel> newSelection, bool suppressChangeEvents)
        {
            if (suppressChangeEvents)
            {
                // Uses the collection's event-suppressing replace. ReplaceAll in the else branch
                // lets SelectedChanged run the full refresh.
                SelectedComponents.ReplaceAllSuppressChangeEvents(newSelection);
            }
            else
            {
                SelectedComponents.ReplaceAll(newSelection);
            }
        }

        private void LoadSettings()
        {
            settingsManager.LoadSettings();
        }

        public IList<GridItemSelectionInfo> GetSelectedItemsInfo()
        {
            // Looks up the item's position among the grid items of the current category context.
            Func<ComponentViewModel, int> indexOfItem = (i) => componentSearchViewModel.CurrentCategoryContext.SearchContextViewModel.SearchResultViewModel.GridItemsSource.IndexOf(i);

            // Each entry pairs a key, built from the component and the current search source, with
            // its grid position, in the order of RealSelectedItems.
            return RealSelectedItems.Select(i => new GridItemSelectionInfo(ComponentKeyBuilder.BuildComponentUniqueKey(i.Component, componentSearchViewModel.CurrentCategoryContext.SearchSource), indexOfItem.Invoke(i))).ToList();
        }

        /// <summary>
        /// Loads at most once until ReloadSettings clears isLoaded. SaveSettings always writes the
        /// current state.
        /// </summary>
        private class ComponentDetailsSettingsManager
        {
            private readonly IComponentSearchOptionsManager optionsManager;
            private readonly ComponentDetailsViewModel componentDetails;

            /// <summary>
            /// Set only after a complete load. A null result from the options manager leaves it
            /// false, so the next UpdateDetails tries again.
            /// </summary>
            private bool isLoaded;

            public ComponentDetailsSettingsManager(ComponentDetailsViewModel componentDetails, IComponentSearchOptionsManager optionsManager)
            {
                this.componentDetails = componentDetails;
                this.optionsManager = optionsManager;
            }

            public void ReloadSettings()
            {
                isLoaded = false;
                LoadSettings();
            }

            public void LoadSettings()
            {
                if (isLoaded)
                {
                    return;
                }

                var componentDetailsSettings = optionsManager.LoadComponentDetailsSettings();
                if (componentDetailsSettings == null)
                {
                    return;
                }

                componentDetails.ViewSettings.ParametersExpanded = componentDetailsSettings.ComponentParametersViewExpanded;
                // Stored favorites are applied only when the shared view settings have none, so
                // favorites already set in this session win. A null stored dictionary becomes an
                // empty one.
                if (componentDetails.ViewSettings.FavoriteParameters == null || !componentDetails.ViewSettings.FavoriteParameters.Any())
                {
                    componentDetails.ViewSettings.FavoriteParameters = componentDetailsSettings.FavoriteParameters ?? new Dictionary<string, bool>();
                }

                componentDetails.ViewSettings.ShowSymbol = componentDetailsSettings.ShowSymbol;
                componentDetails.ViewSettings.ShowFootprints = componentDetailsSettings.ShowFootprints;
                // A NaN stored height keeps the current height.
                if (!double.IsNaN(componentDetailsSettings.SymbolHostHeight))
                {
                    componentDetails.ViewSettings.SymbolHostHeight = componentDetailsSettings.SymbolHostHeight;
                }
                if (!double.IsNaN(componentDetailsSettings.FootprintHostHeight))
                {
                    componentDetails.ViewSettings.FootprintHostHeight = componentDetailsSettings.FootprintHostHeight;
                }

                if (componentDetailsSettings.AspectExpandSettings != null)
                {
                    CollectOrApplyAspectsSettings(isCollectOperation: false, aspectsExpandInfo: componentDetailsSettings.AspectExpandSettings);
                }

                isLoaded = true;
            }

            public void SaveSettings()
            {
                // AspectExpandSettings starts empty and is filled by the collect pass below before
                // saving.
                var componentDetailsSettings = new ComponentDetailsSettings
                {
                    ComponentParametersViewExpanded = componentDetails.ViewSettings.ParametersExpanded,
                    FavoriteParameters = componentDetails.ViewSettings.FavoriteParameters,
                    AspectExpandSettings = new Dictionary<string, bool>(),
                    ShowSymbol = componentDetails.ViewSettings.ShowSymbol,
                    ShowFootprints = componentDetails.ViewSettings.ShowFootprints,
                    SymbolHostHeight = componentDetails.ViewSettings.SymbolHostHeight,
                    FootprintHostHeight = componentDetails.ViewSettings.FootprintHostHeight
                };

                CollectOrApplyAspectsSettings(isCollectOperation: true, aspectsExpandInfo: componentDetailsSettings.AspectExpandSettings);

                optionsManager.SaveComponentDetailsSettings(componentDetailsSettings);
            }

            /// <summary>
            /// One loop serves both saving and loading. Keys come from GetAspectTypeName of each
            /// expandable aspect, and other aspects are skipped.
            /// </summary>
            private void CollectOrApplyAspectsSettings(bool isCollectOperation, Dictionary<string, bool> aspectsExpandInfo)
            {
                void CollectExpandedValue(Dictionary<string, bool> dictionary, string key, ExpandableAspectBase expandableAspect)
                {
                    // When two aspects share a type name, the state of the first one in Aspects is
                    // kept.
                    if (!dictionary.ContainsKey(key))
                    {
                        dictionary[key] = expandableAspect.IsExpanded;
                    }
                }

                void ApplyExpandedValue(Dictionary<string, bool> dictionary, string key, ExpandableAspectBase expandableAspect)
                {
                    // An aspect whose key is absent keeps its current state; aspects that share a
                    // key all receive the same value.
                    if (dictionary.ContainsKey(key))
                    {
                        expandableAspect.IsExpanded = dictionary[key];
                    }
                }

                foreach (var viewModel in componentDetails.Aspects)
                {
                    if (viewModel is ExpandableAspectBase expandableAspect)
                    {
                        var key = expandableAspect.GetAspectTypeName();
                        if (isCollectOperation)
                        {
                            CollectExpandedValue(dictionary: aspectsExpandInfo, key: key, expandableAspect: expandableAspect);
                        }
                        else
                        {
                            ApplyExpandedValue(dictionary: aspectsExpandInfo, key: key, expandableAspect: expandableAspect);
                        }
                    }
                }
            }
        }
    }
}
