/*
 * Code-behind for the PartDetailsCompact view; it only loads its XAML markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace Melnotro.Edp.PartSearch.Views.PartSearch
{
    public partial class PartDetailsCompact : UserControl
    {
        public PartDetailsCompact()
        {
            InitializeComponent();
        }
    }
}
