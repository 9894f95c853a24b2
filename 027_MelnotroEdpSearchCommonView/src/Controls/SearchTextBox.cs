/*
 * A templated control with no behavior of its own. Its look comes from a theme style keyed by its
 * type.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Melnotro.Edp.Search.Common.View.Controls
{
    public class SearchTextBox : Control
    {
        /// <summary>
        /// Holds a DataTemplate for the control template to use; nothing in the class itself reads
        /// it.
        /// </summary>
        public static readonly DependencyProperty PopupContentTemplateProperty =
            DependencyProperty.Register("PopupContentTemplate", typeof (DataTemplate), typeof (SearchTextBox), new PropertyMetadata(null));

        public DataTemplate PopupContentTemplate
        {
            get { return (DataTemplate) GetValue(PopupContentTemplateProperty); }
            set { SetValue(PopupContentTemplateProperty, value); }
        }

        static SearchTextBox()
        {
            // Without this override, the control would fall back to the Control style and have no
            // template of its own.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SearchTextBox), new FrameworkPropertyMetadata(typeof(SearchTextBox)));
        }
    }
}
