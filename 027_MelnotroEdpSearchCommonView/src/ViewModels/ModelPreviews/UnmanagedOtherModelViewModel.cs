/*
 * Marks an other-model entry as coming from an unmanaged component; it adds nothing to the base
 * entry.
 */
using Melnotro.Edp.Search.Common.Interfaces.Dto.Component.Previews;

namespace Melnotro.Edp.Search.Common.View.ViewModels.ModelPreviews
{
    public class UnmanagedOtherModelViewModel : OtherModelViewModel
    {
        public UnmanagedOtherModelViewModel(OtherModel preview)
            : base(preview)
        {}
    }
}
