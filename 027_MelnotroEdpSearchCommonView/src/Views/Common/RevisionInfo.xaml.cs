using System.Windows.Controls;

namespace Melnotro.Edp.Search.Common.View.Views.Common
{
  /// <summary>
  /// Interaction logic for RevisionInfo.xaml
  /// </summary>
  public partial class RevisionInfo : UserControl
  {
    /// <summary>
    /// Only loads the XAML; revision details are supplied through bindings.
    /// </summary>
    public RevisionInfo()
    {      
      this.InitializeComponent();            
    }    
  }
}
