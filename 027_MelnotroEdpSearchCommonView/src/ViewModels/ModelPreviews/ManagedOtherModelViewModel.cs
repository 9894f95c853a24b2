/*
 * Extends the other-model entry with a revision info view model built from the preview's
 * RevisionInfo; the loader uses it for managed components.
 */
using Melnotro.Edp.Search.Common.Interfaces.Dto.Component.Previews;
using Melnotro.Edp.Search.Common.View.ViewModels.Common;

namespace Melnotro.Edp.Search.Common.View.ViewModels.ModelPreviews
{
    public class ManagedOtherModelViewModel : OtherModelViewModel
    {
        public ManagedOtherModelViewModel(OtherModel preview)
            : base(preview)
        {
            RevisionInfo = new RevisionInfoViewModel(preview.RevisionInfo);
        }

        public RevisionInfoViewModel RevisionInfo { get; }
    }
}
