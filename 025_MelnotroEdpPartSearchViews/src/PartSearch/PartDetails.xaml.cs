/*
 * Code-behind for the PartDetails view; it only loads its XAML markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace Melnotro.Edp.PartSearch.Views.PartSearch
{
    public partial class PartDetails : UserControl
    {
        public PartDetails()
        {
            InitializeComponent();
        }
    }
}
