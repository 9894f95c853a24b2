/*
 * Code-behind for a compact component brief control. Its only logic is the ShowComponentPhoto
 * dependency property, which defaults to true unless it is set or bound otherwise.
 */
using System.Windows;
using System.Windows.Controls;
using Melnotro.SupplyChain.Views.Services;

namespace Melnotro.Edp.PartSearch.Views.PartSearch
{
    public partial class ComponentBriefCompact : UserControl
    {
        public static readonly DependencyProperty ShowComponentPhotoProperty =
            DependencyProperty.Register("ShowComponentPhoto", typeof(bool), typeof(ComponentBriefCompact), new PropertyMetadata(true));

        public bool ShowComponentPhoto
        {
            get { return (bool)GetValue(ShowComponentPhotoProperty); }
            set { SetValue(ShowComponentPhotoProperty, value); }
        }

        public ComponentBriefCompact()
        {
            InitializeComponent();
        }
    }
}
