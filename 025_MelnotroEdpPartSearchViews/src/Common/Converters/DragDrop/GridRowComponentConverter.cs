/*
 * Turns a mouse event on a grid row into drag data. If the event args already carry a row, that
 * row object is returned as is. Otherwise the row is found through the grid's data-row converter.
 * When that row is a FoundPartViewModel with a selected component, it is wrapped in a
 * ComponentDragDropInfo together with the mouse button args. Any missing piece yields null.
 */
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using Melnotro.Edp.PartSearch.Engine.Interfaces;
using Melnotro.Edp.PartSearch.Views.Common.DragDrop;
using Melnotro.Edp.PartSearch.Views.PartSearch.ViewModels.FoundPartsGrid;
using DevExpress.Mvvm.Native;
using DevExpress.Mvvm.UI;
using DevExpress.Xpf.Core;

namespace Melnotro.Edp.PartSearch.Views.Common.Converters.DragDrop
{
    [ValueConversion(typeof(object), typeof(ComponentDragDropInfo))]
    public sealed class GridRowComponentConverter : EventArgsConverterBase<MouseEventArgs>
    {
        protected override object Convert(object sender, MouseEventArgs args)
        {
            var result = (args as DevExpress.Xpf.Core.Native.IDataRowEventArgs).With(x => x.Row);
            if (result != null)
            {
                return result;
            }

            var dependencyProperty = EventArgsConverterHelper.GetSpecificConverter<DevExpress.Xpf.Core.Native.IDataRowEventArgsConverter>(args);
            var mouseButtonArgs = args as MouseButtonEventArgs;
            // Only mouse button events can be carried in the drag info, so other mouse events
            // return null here.
            if (dependencyProperty == null || mouseButtonArgs == null)
            {
                return null;
            }

            var model = dependencyProperty.GetDataRow(mouseButtonArgs) as FoundPartViewModel;
            if (model == null)
            {
                return null;
            }

            var componentPlacement = model.GetSelectedComponent();
            if (componentPlacement == null)
            {
                return null;
            }

            return new ComponentDragDropInfo
            {
                EventArgs = mouseButtonArgs,
                Source = new ComponentDragDropSource(model.BusyIndicator, null, componentPlacement)
            };
        }
    }
}
