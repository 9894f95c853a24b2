/*
 * Builds the compare context for two footprint previews by wrapping the base class's Item1 and
 * Item2 in a FootprintsCompareViewModel.
 */
using Melnotro.Edp.Search.Common.View.ViewModels.ModelPreviews;

namespace Melnotro.Edp.Search.Common.View.Views.Details.Compare
{
  public class FootprintsCompareDataContextAdapter : CompareDataContextAdapterBase<FootprintsPreviewViewModel>
  {
    protected override object GetCompareContext()
    {
      return new FootprintsCompareViewModel(this.Item1, this.Item2);
    }
  }
}
