/*
 * Resolves the data row behind a mouse event. Args that implement IDataRowEventArgs give their Row
 * directly. Otherwise a row converter looked up for the args supplies it, wrapped with sender and
 * args in a CommandParameter. Callers therefore receive either a raw row or a CommandParameter, or
 * null.
 */
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm.Native;
using DevExpress.Mvvm.UI;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Core.Native;
using Melnotro.Edp.Search.Common.View.Utils;

namespace Melnotro.Edp.Search.Common.View.Converters
{
	public class MouseEventArgsToDataRowConverter : EventArgsConverterBase<MouseEventArgs>
	{
		protected override object Convert(object sender, MouseEventArgs args)
		{
			var dataRow = MayBe.With(args as IDataRowEventArgs, x => x.Row);
			if (dataRow != null)
			{
				return dataRow;
			}

			var converter = EventArgsConverterHelper.GetSpecificConverter<IDataRowEventArgsConverter>(args);
			if (converter == null)
			{
				return null;
			}

			RoutedEventArgs routedArgs = args;
			if (routedArgs == null)
			{
				return null;
			}

			return new CommandParameter(sender, args, converter.GetDataRow(routedArgs));
		}
	}
}
