/*
 * Code-behind for the compact compare view user control; its constructor only loads the layout and
 * bindings defined in its XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace Melnotro.Edp.ComponentSearch.View.Views.Compare
{
    /// <summary>
    /// Interaction logic for ComponentBriefCompareCompact.xaml
    /// </summary>
    public partial class ComponentBriefCompareCompact : UserControl
    {
        public ComponentBriefCompareCompact()
        {
            InitializeComponent();
        }
    }
}
