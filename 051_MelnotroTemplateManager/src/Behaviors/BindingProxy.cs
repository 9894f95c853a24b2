/*
 * Holds one arbitrary object in the Data dependency property, null by default; being a Freezable
 * lets it pass a bound value along where a plain object could not, and CreateInstanceCore supplies
 * the fresh instance Freezable cloning needs.
 */
using System.Windows;

namespace Melnotro.TemplateManager.Behaviors
{
    /// <summary>
    /// A class that acts as a proxy for binding purposes.
    /// </summary>
    public class BindingProxy : Freezable
    {
        protected override Freezable CreateInstanceCore()
        {
            return new BindingProxy();
        }

        public object Data
        {
            get { return GetValue(DataProperty); }
            set { SetValue(DataProperty, value); }
        }

        public static readonly DependencyProperty DataProperty =
            DependencyProperty.Register("Data", typeof(object), typeof(BindingProxy), new UIPropertyMetadata(null));
    }
}
