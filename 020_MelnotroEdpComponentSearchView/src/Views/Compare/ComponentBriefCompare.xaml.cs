/*
 * Code-behind for a compare view user control that does nothing beyond loading the layout and
 * bindings defined in its XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace Melnotro.Edp.ComponentSearch.View.Views.Compare
{
    /// <summary>
    /// Interaction logic for ComponentBriefCompare.xaml
    /// </summary>
    public partial class ComponentBriefCompare : UserControl
    {
        public ComponentBriefCompare()
        {
            InitializeComponent();
        }
    }
}
