/*
 * Code-behind for a symbol comparison control; it only loads its markup.
 */
namespace Melnotro.Edp.Search.Common.View.Views.Details.Compare
{
  using System.Windows.Controls;

  public partial class SymbolsCompare : UserControl
  {
    public SymbolsCompare()
    {
      this.InitializeComponent();
    }
  }
}
