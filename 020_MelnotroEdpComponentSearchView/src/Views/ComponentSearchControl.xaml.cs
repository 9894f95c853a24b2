/*
 * Code-behind for the component search user control; it only loads the content defined in its
 * XAML.
 */
using Melnotro.Edp.ComponentSearch.View.ViewModels;
using Melnotro.Edp.UI;

using System.Windows.Controls;

namespace Melnotro.Edp.ComponentSearch.View.Views
{
    /// <summary>
    /// Interaction logic for ComponentSearchControl.xaml
    /// </summary>
    public partial class ComponentSearchControl : UserControl
    {
        public ComponentSearchControl()
        {
            InitializeComponent();
        }
    }
}
