/*
 * Loader for a part's lifecycle status. It is built either from a ready result or from a function
 * that returns a task of it, and OnLoaded wraps the status id in a LifecycleStatusViewModel for
 * display.
 */
using System;
using System.Threading.Tasks;
using Melnotro.Edp.Search.Common.Interfaces.Gui;
using Melnotro.Edp.Search.Common.View.ViewModels.Common.Dto;
using Melnotro.SupplyChain.Views.ViewModels;

namespace Melnotro.Edp.Search.Common.View.ViewModels.Common
{
    public class LifecycleStatusLoaderViewModel : LoaderViewModelBase<LifecycleStatusDto>
    {
        private LifecycleStatusViewModel lifecycleStatusView;

        public LifecycleStatusLoaderViewModel(LifecycleStatusDto result)
              : base(result)
        {
        }

        public LifecycleStatusLoaderViewModel(Func<Task<LifecycleStatusDto>> resultTaskFunc)
               : base(resultTaskFunc)
        {
            
        }

        public LifecycleStatusViewModel LifecycleStatusView
        {
            get => lifecycleStatusView;
            set => Set(ref lifecycleStatusView, value);
        }

        protected override void OnLoaded(LifecycleStatusDto result)
        {
            // A null result leaves any earlier view model in place.
            if (result != null)
            {
                LifecycleStatusView = new LifecycleStatusViewModel(result.Id);
            }

            // HasResult follows the view model rather than this result: a null result with no
            // earlier view model gives false.
            HasResult = LifecycleStatusView != null;
        }
    }
}
