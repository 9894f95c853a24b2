/*
 * Code-behind for a storage explorer frame view; it only loads its XAML.
 */
using Melnotro.VersionControl.Wpf.CustomControls;

namespace Melnotro.VersionControl.Wpf.Views
{
    public partial class CombinedHistoryView : StorageExplorerFrameBase
    {
        public CombinedHistoryView()
        {
            InitializeComponent();
        }
    }
}
