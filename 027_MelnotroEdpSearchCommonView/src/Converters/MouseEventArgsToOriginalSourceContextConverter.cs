/*
 * Wraps sender, args and the DataContext of the element that first received the mouse event in a
 * CommandParameter; a source that is not a FrameworkElement, such as a text Run, gives null.
 */
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm.UI;
using Melnotro.Edp.Search.Common.View.Utils;

namespace Melnotro.Edp.Search.Common.View.Converters
{
    public class MouseEventArgsToOriginalSourceContextConverter : EventArgsConverterBase<MouseEventArgs>
    {
        protected override object Convert(object sender, MouseEventArgs args)
        {
            if (args.OriginalSource is FrameworkElement element)
            {
                return new CommandParameter(sender, args, element.DataContext);
            }

            return null;
        }
    }
}
