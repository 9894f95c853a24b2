using System.Windows.Controls;

namespace Melnotro.Edp.Search.Common.View.Views.Common
{
  /// <summary>
  /// Interaction logic for SupplierStockAndPrice.xaml
  /// </summary>
  public partial class SupplierStockAndPrice : UserControl
  {
    /// <summary>
    /// Only loads the XAML; stock and price come through the data context.
    /// </summary>
    public SupplierStockAndPrice()
    {
      this.InitializeComponent();      
    }
  }
}
