/*
 * XAML markup extension that returns the boolean given to its constructor on every ProvideValue
 * call and ignores the service provider.
 */
namespace Melnotro.ActiveBOM.Server.Common
{
    using System.ComponentModel.DataAnnotations;
    using System.Windows.Markup;

    public class BooleanValueExtension : MarkupExtension
    {
        private readonly bool value;

        public BooleanValueExtension(bool value)
        {
            this.value = value;
        }

        public override object ProvideValue(System.IServiceProvider serviceProvider)
        {
            return this.value;
        }
    }
}
