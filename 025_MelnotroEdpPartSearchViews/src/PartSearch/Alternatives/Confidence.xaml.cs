/*
 * Code-behind whose only work is building the control's XAML-defined visual tree through
 * InitializeComponent when it is constructed.
 */
using System.Windows;
using System.Windows.Controls;

namespace Melnotro.Edp.PartSearch.Views.PartSearch.Alternatives
{
    /// <summary>
    ///     Interaction logic for Confidence.xaml
    /// </summary>
    public partial class Confidence
    {
        public Confidence()
        {
            InitializeComponent();
        }
    }
}
