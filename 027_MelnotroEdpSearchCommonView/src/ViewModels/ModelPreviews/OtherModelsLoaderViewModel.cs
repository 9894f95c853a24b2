/*
 * Turns a loaded list of other models into entries for display. When the list arrives in OnLoaded,
 * each model is wrapped as a managed or unmanaged entry according to the flag given at
 * construction. HasResult is set when at least one entry exists.
 */
using Melnotro.Controls.Wpf;
using Melnotro.Edp.Search.Common.Interfaces.Dto.Component.Previews;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Melnotro.Edp.Search.Common.View.ViewModels.ModelPreviews
{
    public class OtherModelsLoaderViewModel : LoaderViewModelBase<IList<OtherModel>>
    {
        private readonly bool isManagedComponent;

        public OtherModelsLoaderViewModel(Lazy<Task<IList<OtherModel>>> lazyResultTask, bool isManagedComponent)
            : base(lazyResultTask)
        {
            this.isManagedComponent = isManagedComponent;
        }

        protected override void OnLoaded(IList<OtherModel> result)
        {
            // A null result leaves Previews empty and HasResult untouched.
            if (result == null)
            {
                return;
            }
            // Adds every wrapped model with change events suppressed; the cast gives both branches
            // of the conditional their common base type.
            Previews.AddRangeSuppressChangeEvents(result.Select(preview => isManagedComponent ? (OtherModelViewModel)new ManagedOtherModelViewModel(preview) : new UnmanagedOtherModelViewModel(preview)));
            HasResult = Previews.Any();

        }

        public ObservableCollectionEx<OtherModelViewModel> Previews { get; } = new ObservableCollectionEx<OtherModelViewModel>();
    }
}
