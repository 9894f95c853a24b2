/*
 * Registers the element it is attached to with TextBoxKeyListener and links it by name to the text
 * box named in AffectedTextBoxName, so typing on the element is forwarded there. When the element
 * is itself a text box, it is registered as a forwarding target.
 */
using System.Windows;
using DevExpress.Mvvm.UI.Interactivity;

namespace Melnotro.Edp.Search.Common.View
{
    public class TextBoxKeyDownForwadBehavior : Behavior<FrameworkElement>
    {
        public static readonly DependencyProperty AffectedTextBoxNameProperty = DependencyProperty.Register("AffectedTextBoxName", typeof(string), typeof(TextBoxKeyDownForwadBehavior), new FrameworkPropertyMetadata(string.Empty, FrameworkPropertyMetadataOptions.None, DependencyPropertyChangedCallback));

        public FrameworkElement ThisElement => this.AssociatedObject;

        private static void DependencyPropertyChangedCallback(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
        {
        }

        public string AffectedTextBoxName
        {
            get
            {
                return (string)this.GetValue(AffectedTextBoxNameProperty);
            }
            set
            {
                this.SetValue(AffectedTextBoxNameProperty, value);
            }
        }

        protected override void OnAttached()
        {
            base.OnAttached();
            // The target name is read only here, so it must be set before the behavior attaches;
            // changing it later has no effect.
            TextBoxKeyListener.AddNewElementForListening(this.ThisElement, this.AffectedTextBoxName);
        }

        protected override void OnDetaching()
        {
            base.OnDetaching();
        }
    }
}
