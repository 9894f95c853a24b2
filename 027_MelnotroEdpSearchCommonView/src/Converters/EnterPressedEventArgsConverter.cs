/*
 * Event-args converter that yields the key event's Source when Return is pressed and null for any
 * other key.
 */
using System.Windows.Input;
using DevExpress.Mvvm.UI;

namespace Melnotro.Edp.Search.Common.View.Converters
{
	public class EnterPressedEventArgsConverter : EventArgsConverterBase<KeyEventArgs>
	{
		protected override object Convert(object sender, KeyEventArgs args)
		{
			if (args.Key != Key.Return && args.Key != Key.Return)
			{
				return null;
			}

			return args.Source;
		}
	}
}
