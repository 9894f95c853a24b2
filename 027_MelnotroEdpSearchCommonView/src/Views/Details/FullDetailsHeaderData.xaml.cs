/*
 * Code-behind for the full-details header control; the constructor loads its markup and adds no
 * other behavior.
 */
using System.Windows.Controls;

namespace Melnotro.Edp.Search.Common.View.Views.Details
{
  /// <summary>
  /// Interaction logic for FullDetailsHeaderData.xaml
  /// </summary>
  public partial class FullDetailsHeaderData : UserControl
  {
    public FullDetailsHeaderData()
    {
      this.InitializeComponent();            
    }
  }
}
