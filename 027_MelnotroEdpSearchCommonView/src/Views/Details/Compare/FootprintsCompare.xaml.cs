/*
 * Code-behind for a footprint comparison control; it only loads its markup.
 */
namespace Melnotro.Edp.Search.Common.View.Views.Details.Compare
{
  using System.Windows.Controls;

  public partial class FootprintsCompare : UserControl
  {
    public FootprintsCompare()
    {
      this.InitializeComponent();
    }
  }
}
