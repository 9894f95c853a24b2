/*
 * Base for the component-details aspects. UpdateAsync does nothing while the aspect is
 * unavailable. Otherwise it refreshes the selection from the provider and then calls the
 * subclass's UpdateInternalAsync, so subclasses can rely on SelectedComponent and
 * SelectedComponents being current. When more than one component is selected, the first and last
 * become the compared pair; otherwise both are cleared. The property setters go through Set.
 */
using System.Collections.Generic;
using Melnotro.Controls.Wpf;
using System.Linq;
using System.Threading.Tasks;
using Melnotro.Edp.ComponentSearch.View.ViewModels;
using Melnotro.Edp.Search.Common.View.ViewModels;
using Melnotro.Edp.ComponentSearch.View.ViewModels.ComponentDetailsAspects.Interfaces;

namespace Melnotro.Edp.ComponentSearch.View.ViewModels.ComponentDetailsAspects.Base
{
    public abstract class AspectBase : NotifyPropertyChangedBase, IAspect
    {
        private readonly ISelectedComponentsProvider provider;
        private bool isAvailable = true;
        private ComponentViewModel selectedComponent;
        private ComponentViewModel comparedItem1;
        private ComponentViewModel comparedItem2;
        /// <summary>
        /// A single collection instance that is refilled on each update rather than reassigned, so
        /// bindings to it stay attached.
        /// </summary>
        public ObservableCollectionEx<ComponentViewModel> SelectedComponents { get; } = new ObservableCollectionEx<ComponentViewModel>();
        private bool isApplicable = true;

        public bool IsApplicable
        {
            get { return isApplicable; }
            set { Set(ref isApplicable, value); }
        }

        /// <summary>
        /// May be null, because the derived aspects that take no mode pass null.
        /// </summary>
        public ModeSelectionViewModel Mode { get; }

        protected AspectBase(ISelectedComponentsProvider provider, ModeSelectionViewModel mode)
        {
            this.provider = provider;
            Mode = mode;
        }

        protected IEnumerable<ComponentViewModel> GetSelectedComponents()
        {
            return provider.GetSelectedComponents();
        }

        protected ComponentViewModel GetSelectedComponent()
        {
            return provider.GetSelectedComponent();
        }

        public ComponentViewModel SelectedComponent
        {
            get { return selectedComponent; }
            set { Set(ref selectedComponent, value); }
        }

        public ComponentViewModel ComparedItem1
        {
            get { return comparedItem1; }
            set { Set(ref comparedItem1, value); }
        }

        public ComponentViewModel ComparedItem2
        {
            get { return comparedItem2; }
            set { Set(ref comparedItem2, value); }
        }

        public virtual Task UpdateAsync()
        {
            // When unavailable, the selection is not refreshed either, and a completed task is
            // returned.
            if (!IsAvailable) return Task.FromResult(false);

            // The selection must be refreshed first, because UpdateInternalAsync implementations
            // read SelectedComponent.
            UpdateSelection();
            return UpdateInternalAsync();
        }

        public bool IsAvailable
        {
            get { return isAvailable; }
            set { Set(ref isAvailable, value); }
        }

        protected void UpdateSelection()
        {
            // The single selected component comes from its own provider call, separately from the
            // list.
            SelectedComponent = GetSelectedComponent();
            SelectedComponents.ReplaceAllSuppressChangeEvents(GetSelectedComponents());

            // Example: with A, B and C selected, A and C are compared and B is not. With one or no
            // selection, both compared items become null.
            if (SelectedComponents.Count > 1)
            {
                ComparedItem1 = SelectedComponents.First();
                ComparedItem2 = SelectedComponents.Last();
            }
            else
            {
                ComparedItem1 = null;
                ComparedItem2 = null;
            }
        }

        protected abstract Task UpdateInternalAsync();
    }
}
