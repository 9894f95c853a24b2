/*
 * Registers the component search view's services, view models and converters on an
 * IContainerBuilder with three lifetimes: a new instance per resolve (Register), one shared
 * instance (RegisterSingeltone, RegisterInstance) and one instance per lifetime scope for objects
 * tied to a single search panel. Only the search sources provider depends on the panel mode.
 * ServerModelsSearch selects ModelsSearchSourcesProvider, and every other mode, including null,
 * selects SearchSourcesProvider.
 */
using Melnotro.Edp.ComponentSearch.Interfaces;
using Melnotro.Edp.ComponentSearch.View.ViewModels;
using Melnotro.Edp.ComponentSearch.View.ViewModels.Breadcrumps;
using Melnotro.Edp.ComponentSearch.View.Converters;
using Melnotro.Edp.ComponentSearch.View.ViewModels.ComponentDetailsAspects;
using Melnotro.Edp.ComponentSearch.View.ViewModels.ComponentDetailsAspects.Interfaces;
using Melnotro.Edp.Search.Common.View.Services;
using Melnotro.Edp.Search.Common.View.ViewModels;
using Melnotro.Edp.Search.Common.View.ViewModels.Details;
using Melnotro.Edp.Search.Common.Interfaces;
using Melnotro.Edp.Search.Common.Interfaces.Gui;
using Melnotro.Edp.Search.Common.View.Converters;
using System.Windows.Threading;
using Melnotro.Edp.ComponentSearch.View.Utils.DragAndDrop;
using Melnotro.Edp.Search.Common.View.Utils;
using Melnotro.Edp.Search.Common.Interfaces.Benchmark;

namespace Melnotro.Edp.ComponentSearch.View
{
    public sealed class ViewTypeRegistration
    {
        /// <summary>
        /// Registers in container all view types of the component search view
        /// </summary>
        public void Register(IContainerBuilder builder, ComponentsPanelMode? mode)
        {
            // Plain Register gives a new executor and a new dialog service on every resolve, so
            // consumers do not share them.
            builder.Register<SdkRequestExecutor, ISdkRequestExecutor>();
            builder.Register<DialogService, IDialogService>();
            builder.RegisterSingeltone<ComponentSearchTextToIconConverter, ITextToIconConverter>();
            builder.RegisterSingeltone<ComponentDragAndDropManager>();
            builder.RegisterSingeltone<GenericComponentDragAndDropManager>();
            // Singletons live as long as the container, so this search view model is shared by
            // every panel scope. The per-lifetime-scope types below get a fresh instance in each
            // scope.
            builder.RegisterSingeltone<ComponentSearchViewModel>();
            builder.RegisterSingeltone<ComponentTypesSettingsViewModel>();
            builder.RegisterSingeltone<CategoryViewModelFactory>();
            builder.RegisterSingeltone<BenchmarkLogger, IBenchmarkLogger>();
            //We should to have new instance of event manager per every currently resolved component search details panel
            builder.RegisterInstancePerLifetimeScope<EventManager, IEventManager>();
            // One config object is registered as an instance, so every FilterGroupViewModelFactory
            // created per scope receives this same object, with LimitRangeExtremums off.
            var filterGroupConfig = new FilterGroupViewModelFactoryConfig
            {
                LimitRangeExtremums = false
            };
            builder.RegisterInstance(filterGroupConfig);
            builder.RegisterInstancePerLifetimeScope<FilterGroupViewModelFactory>();
            // There should be one instance of category context per lifetime panel scope. 
            // Because it's model for visual representation and a together with the search panel
            // should be disposed all category contexties.
            builder.RegisterInstancePerLifetimeScope<CategoryContextViewModel>();
            builder.RegisterInstancePerLifetimeScope<BreadcrumpsCommandsExecutor>();
            builder.RegisterInstancePerLifetimeScope<SearchContextViewModel>();
            builder.RegisterInstancePerLifetimeScope<ColumnManager>();
            builder.RegisterInstancePerLifetimeScope<SearchResultViewModel>();
            builder.RegisterInstancePerLifetimeScope<ComponentDetailsViewModel>();
            builder.RegisterInstancePerLifetimeScope<SelectedComponentsManager, ISelectedComponentsProvider>();

            // Component details aspects.
            builder.RegisterInstancePerLifetimeScope<SimulationModelPreviewsAspect, IAspect>();
            // Each aspect is registered both as itself and as IAspect within a scope. With
            // Autofac, an IEnumerable<IAspect> dependency receives all of them, while a single
            // IAspect resolves to the last one registered, BriefAspect.
            builder.RegisterInstancePerLifetimeScope<SimulationSymbolPreviewsAspect, IAspect>();
            builder.RegisterInstancePerLifetimeScope<WhereUsedAspect, IAspect>();
            builder.RegisterInstancePerLifetimeScope<ManufacturerPartsAspect, IAspect>();
            builder.RegisterInstancePerLifetimeScope<ReferencesAspect, IAspect>();
            builder.RegisterInstancePerLifetimeScope<SymbolPreviewAspect, IAspect>();
            builder.RegisterInstancePerLifetimeScope<FootprintsPreviewAspect, IAspect>();
            builder.RegisterInstancePerLifetimeScope<ParametersAspect, IAspect>();
            builder.RegisterInstancePerLifetimeScope<ModelPreviewsAspect, IAspect>();
            builder.RegisterInstancePerLifetimeScope<BriefAspect, IAspect>();
            builder.RegisterInstancePerLifetimeScope<SharedAppearanceViewModel>();
            builder.RegisterSingeltone<CategoriesPanelViewModel>();

            // A null mode, as passed by the parameterless ViewContainer constructor, falls through
            // to the default branch.
            switch (mode)
            {
                case ComponentsPanelMode.ServerModelsSearch:
                    builder.RegisterSingeltone<ModelsSearchSourcesProvider, ISearchSourcesProvider>();
                    break;
                default:
                    builder.RegisterSingeltone<SearchSourcesProvider, ISearchSourcesProvider>();
                    break;
            }

            builder.RegisterSingeltone<SearchSourcesViewModel>();
            // Dispatcher.CurrentDispatcher returns the dispatcher of the thread running Register,
            // creating one if that thread has none. Every IUiDispatcher consumer therefore posts
            // work to that thread.
            builder.RegisterInstance<IUiDispatcher>(new UiDispatcher(Dispatcher.CurrentDispatcher));
        }
    }
}
