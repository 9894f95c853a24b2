/*
 * Turns a grid's column-data event into UnboundDataEventArgs that carry the ComponentViewModel of
 * the affected row, found by its list source index. A sender that is not a Grid, or a row that is
 * not a ComponentViewModel, throws InvalidCastException.
 */
using System;
using System.Windows;
using DevExpress.Mvvm.UI;
using Melnotro.Controls.Wpf;
using DevExpress.Xpf.Grid;
using ComponentSync.Server.ViewModels.Preview;

namespace ComponentSync.Server.Converters
{
    public class GridColumnDataEventArgsConverter : EventArgsConverterBase<GridColumnDataEventArgs>
    {
        protected override object Convert(object sender, GridColumnDataEventArgs args)
        {
            var grid = (Grid)sender;
            return new UnboundDataEventArgs(args, (ComponentViewModel)grid.GetRowByListIndex(args.ListSourceRowIndex));
        }
    }
}
