/*
 * Builds the compare context for two symbol previews by wrapping the base class's Item1 and Item2
 * in a SymbolsCompareViewModel.
 */
using Melnotro.Edp.Search.Common.View.ViewModels.ModelPreviews;

namespace Melnotro.Edp.Search.Common.View.Views.Details.Compare
{
  public class SymbolsCompareDataContextAdapter : CompareDataContextAdapterBase<SymbolPreviewViewModel>
  {
    protected override object GetCompareContext()
    {
      return new SymbolsCompareViewModel(this.Item1, this.Item2);
    }
  }
}
