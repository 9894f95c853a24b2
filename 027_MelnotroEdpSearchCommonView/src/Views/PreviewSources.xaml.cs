/*
 * Code-behind for a user control that only loads its markup.
 */
using System.Windows.Controls;

namespace Melnotro.Edp.Search.Common.View.Views
{
  public partial class PreviewSources : UserControl
  {
    public PreviewSources()
    {
      InitializeComponent();
    }
  }
}
