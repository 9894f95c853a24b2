/*
 * Code-behind for a control that selects an ActiveBomViewMode, exposing the selected mode and
 * whether the consolidated view may be chosen as dependency properties for the XAML to bind.
 */
using System.Windows.Controls;
using Melnotro.ActiveBOM;
using System.Windows;

namespace Melnotro.BOM.Common.UI.Controls
{
    /// <summary>
    /// Interaction logic for BomViewModeSelector.xaml
    /// </summary>
    public partial class BomViewModeSelector : UserControl
    {
        /// <summary>
        /// Starts at the enum's default value until something sets or binds it.
        /// </summary>
        public static readonly DependencyProperty SelectedModeProperty =
            DependencyProperty.Register("SelectedMode", typeof(ActiveBomViewMode), typeof(BomViewModeSelector),
                new PropertyMetadata(default(ActiveBomViewMode)));

        /// <summary>
        /// Defaults to true, so the consolidated view stays available unless a caller sets this to
        /// false.
        /// </summary>
        public static readonly DependencyProperty IsConsolidatedViewEnabledProperty =
            DependencyProperty.Register("IsConsolidatedViewEnabled", typeof(bool), typeof(BomViewModeSelector),
                new PropertyMetadata(true));

        public ActiveBomViewMode SelectedMode
        {
            get => (ActiveBomViewMode)GetValue(SelectedModeProperty);
            set => SetValue(SelectedModeProperty, value);
        }

        public bool IsConsolidatedViewEnabled
        {
            get => (bool)GetValue(IsConsolidatedViewEnabledProperty);
            set => SetValue(IsConsolidatedViewEnabledProperty, value);
        }
        public BomViewModeSelector()
        {
            InitializeComponent();
        }
    }
}
