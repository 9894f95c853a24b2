/*
 * Code-behind for a user control whose constructor loads its markup; the class adds no other
 * logic.
 */
using System.Windows.Controls;
using Melnotro.SupplyChain.Views.Helpers;

namespace Melnotro.Edp.Search.Common.View.Views
{
  /// <summary>
  /// Interaction logic for RevisionHridAndStatus.xaml
  /// </summary>
  public partial class RevisionHridAndStatus : UserControl
  {
    public RevisionHridAndStatus()
    {
      this.InitializeComponent();
    }    
  }
}
