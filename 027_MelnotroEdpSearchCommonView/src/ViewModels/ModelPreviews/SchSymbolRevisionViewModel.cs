/*
 * Adds the revision info of a schematic symbol to the symbol view model; the value is set once and
 * may be null.
 */
using Melnotro.Edp.UI.ViewModels;
using Melnotro.Edp.Search.Common.View.ViewModels.Common;

namespace Melnotro.Edp.Search.Common.View.ViewModels.ModelPreviews
{
    public class SchSymbolRevisionViewModel : SchSymbolViewModel
    {
        public SchSymbolRevisionViewModel(RevisionInfoViewModel revisionInfo)
        {
            RevisionInfo = revisionInfo;
        }

        public RevisionInfoViewModel RevisionInfo { get; }
    }
}
