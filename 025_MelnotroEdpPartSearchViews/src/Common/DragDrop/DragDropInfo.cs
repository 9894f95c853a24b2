/*
 * Pairs a typed drag source with the mouse-down event that began the gesture. The explicit
 * interface member exposes the source as the base type, so DragDropManager can read it without
 * knowing the concrete kind. The four subclasses fix that kind.
 */
using System.Windows.Input;

namespace Melnotro.Edp.PartSearch.Views.Common.DragDrop
{
    internal abstract class DragDropInfo<TSource> : IDragDropInfo where TSource : DragDropSourceBase
    {
        public TSource Source { get; set; }
        public MouseButtonEventArgs EventArgs { get; set; }

        DragDropSourceBase IDragDropInfo.Source => Source;
    }

    internal class ComponentDragDropInfo : DragDropInfo<ComponentDragDropSource>
    {
    }

    internal class ParametersDragDropInfo : DragDropInfo<ParametersDragDropSource>
    {
    }

    internal class SupplierLinksDragDropInfo : DragDropInfo<SupplierLinksDragDropSource>
    {
    }

    internal class DatasheetsDragDropInfo : DragDropInfo<DatasheetsDragDropSource>
    {
    }

}
