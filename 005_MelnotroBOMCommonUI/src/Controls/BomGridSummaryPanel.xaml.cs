/*
 * Code-behind for a summary panel that exposes the visible item count, the total item count and a
 * variant comment as string dependency properties for its XAML to bind. The counts are strings
 * rather than numbers, so whoever sets them does the formatting, and all three start as null.
 */
using System.Windows.Controls;
using System.Windows;

namespace Melnotro.BOM.Common.UI.Controls
{
    /// <summary>
    /// Interaction logic for BOMGridSummaryPanel.xaml
    /// </summary>
    public partial class BomGridSummaryPanel : UserControl
    {
        /// <summary>
        /// Registered with a null default; the CLR wrapper below only forwards to GetValue and
        /// SetValue, so bindings and styles that set the property never pass through the wrapper.
        /// </summary>
        public static readonly DependencyProperty VisibleItemsCountProperty =
            DependencyProperty.Register("VisibleItemsCount", typeof(string), typeof(BomGridSummaryPanel),
                new PropertyMetadata(null));

        public static readonly DependencyProperty TotalItemsCountProperty =
            DependencyProperty.Register("TotalItemsCount", typeof(string), typeof(BomGridSummaryPanel),
                new PropertyMetadata(null));

        public static readonly DependencyProperty VariantCommentProperty =
            DependencyProperty.Register("VariantComment", typeof(string), typeof(BomGridSummaryPanel),
                new PropertyMetadata(null));

        public BomGridSummaryPanel()
        {
            this.InitializeComponent();
        }

        public string VisibleItemsCount
        {
            get => (string)GetValue(VisibleItemsCountProperty);
            set => SetValue(VisibleItemsCountProperty, value);
        }

        public string TotalItemsCount
        {
            get => (string)GetValue(TotalItemsCountProperty);
            set => SetValue(TotalItemsCountProperty, value);
        }

        public string VariantComment
        {
            get => (string)GetValue(VariantCommentProperty);
            set => SetValue(VariantCommentProperty, value);
        }
    }
}
