/*
 * Reads feature flags from the server user info and exposes them as bindable flags. The lifecycle
 * flag sets LifecycleFeatureSupported. The where-used flag sets IsWhereUsedAspectAvailable, whose
 * setter passes UpdateWhereUsedAvailability to SetAndRun so the value reaches the WhereUsedAspect
 * of the current category context's component details.
 */
using System.Linq;
using System.Threading.Tasks;
using Melnotro.Controls.Wpf;
using Melnotro.Edp.ComponentSearch.View.ViewModels.ComponentDetailsAspects;
using Melnotro.Edp.Search.Common.Interfaces;

namespace Melnotro.Edp.ComponentSearch.View.ViewModels
{
    public class ComponentSearchFeatureSupportViewModel : NotifyPropertyChangedBase
    {
        private readonly ComponentSearchViewModel componentSearchViewModel;
        private bool lifecycleFeatureSupported;
        private bool isWhereUsedAspectAvailable;

        public bool LifecycleFeatureSupported
        {
            get => lifecycleFeatureSupported;
            set => Set(ref lifecycleFeatureSupported, value);
        }

        public bool IsWhereUsedAspectAvailable
        {
            get => isWhereUsedAspectAvailable;
            set => SetAndRun(ref isWhereUsedAspectAvailable, value, UpdateWhereUsedAvailability);
        }

        public ComponentSearchFeatureSupportViewModel(ComponentSearchViewModel componentSearchViewModel)
        {
            this.componentSearchViewModel = componentSearchViewModel;
        }

        /// <summary>
        /// Declared async void, so callers cannot await it or observe its exceptions; a null user
        /// info and a false flag both leave LifecycleFeatureSupported false.
        /// </summary>
        public async void UpdateFeatureInfo()
        {
            var userInfo = await Task.FromResult(EDP.Utils.GetDXPServerManager().GetUserInfo()).ConfigureAwait(true);
            var availableLifecycleFeature = await Task.FromResult(userInfo?.FeatureAllowed("Melnotro_AFS_Lifecycle")).ConfigureAwait(true);
            LifecycleFeatureSupported = availableLifecycleFeature == true;
        }

        public void UpdateAspectsAvailability(ILogger log)
        {
            // Any null along the chain compares unequal to true, so a missing server manager or
            // user info counts as unavailable.
            var isWhereUsedAvailable = EDP.Utils.GetDXPServerManager()?.GetUserInfo()?.StrictFeatureAllowed("Melnotro_AFS_Component_WhereUsed") == true;
            if (isWhereUsedAvailable)
            {
                log.Info("'Melnotro_AFS_Component_WhereUsed' feature is available.");
                IsWhereUsedAspectAvailable = true;
            }
            else
            {
                log.Info("'Melnotro_AFS_Component_WhereUsed' feature is not available.");
                IsWhereUsedAspectAvailable = false;
            }
        }

        public void UpdateWhereUsedAvailability()
        {
            // Nothing changes when there is no owner, no current category context or no
            // WhereUsedAspect; past the category context, the remaining links must be non-null.
            var whereUsedAspect = componentSearchViewModel?.CurrentCategoryContext?.SearchContextViewModel.ComponentDetailsViewModel.Aspects.OfType<WhereUsedAspect>().FirstOrDefault();
            if (whereUsedAspect != null)
            {
                whereUsedAspect.IsAvailable = IsWhereUsedAspectAvailable;
            }
        }
    }
}
