using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls.Primitives;
using Melnotro.Controls.Wpf;

namespace Melnotro.Edp.Search.Common.View.Controls
{
    /// <summary>
    /// Represents a button with 2 states. Unlike the WPF's ToggleButton, this also adds an 
    /// IsCheckedActual property which allows to show visually that the button is checked but
    /// still allow click.
    /// </summary>
    public class PopupToggleButton : Melnotro.Controls.Wpf.ToggleButton
    {
        public static readonly DependencyProperty IsCheckedActualProperty =
            DependencyProperty.Register("IsCheckedActual", typeof (bool), typeof (PopupToggleButton),
                new PropertyMetadata(false, IsCheckedActualChanged));

        /// <summary>
        /// Keeps IsCheckedActual equal to IsChecked, treating the indeterminate state (null) as
        /// false.
        /// </summary>
        static PopupToggleButton()
        {
            System.Windows.Controls.Primitives.ToggleButton.IsCheckedProperty.OverrideMetadata(typeof (PopupToggleButton),
                new FrameworkPropertyMetadata(IsCheckedChanged));
        }

        [SuppressMessage("StyleCop.CSharp.NamingRules", "SA1313:ParameterNamesMustBeginWithLowerCaseLetter",
             Justification = "Reviewed. Suppression is OK here.")]
        private static void IsCheckedChanged(DependencyObject dependencyObject,
            DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
        {
            var popupToggleButton = (PopupToggleButton) dependencyObject;
            popupToggleButton.IsCheckedActual = popupToggleButton.IsChecked ?? false;
        }

        /// <summary>
        /// Copies IsCheckedActual back into IsChecked only while the button is enabled. A disabled
        /// button therefore keeps its visible state while the actual value changes.
        /// </summary>
        [SuppressMessage("StyleCop.CSharp.NamingRules", "SA1313:ParameterNamesMustBeginWithLowerCaseLetter",
             Justification = "Reviewed. Suppression is OK here.")]
        private static void IsCheckedActualChanged(DependencyObject dependencyObject,
            DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
        {
            var popupToggleButton = (PopupToggleButton) dependencyObject;
            if (popupToggleButton.IsEnabled)
            {
                popupToggleButton.IsChecked = popupToggleButton.IsCheckedActual;
            }
        }

        /// <summary>
        /// The actual 2-state value of the button. When the state is unchecked but this value is true,
        /// the visuals of the button show it as checked unless the mouse moves over it.
        /// </summary>
        public bool IsCheckedActual
        {
            get { return (bool) GetValue(IsCheckedActualProperty); }
            set { SetValue(IsCheckedActualProperty, value); }
        }
    }
}
