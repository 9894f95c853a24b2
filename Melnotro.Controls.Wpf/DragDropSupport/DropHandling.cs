using System;
using System.Collections;
using System.Linq;
using System.Windows;

namespace Melnotro.Controls.Wpf.DragDropSupport
{
    [Flags]
    public enum RelativeInsertPosition
    {
        None = 0,
        BeforeTargetItem = 1,
        AfterTargetItem = 2,
        TargetItemCenter = 4,
    }

    /// <summary>What is being dragged.</summary>
    public interface IDragInfo
    {
        object Data { get; }

        object SourceItem { get; }

        IEnumerable SourceCollection { get; }

        DragDropEffects Effects { get; set; }
    }

    /// <summary>Where the dragged data is over or dropped.</summary>
    public interface IDropInfo
    {
        object Data { get; }

        IDragInfo DragInfo { get; }

        object TargetItem { get; }

        IEnumerable TargetCollection { get; }

        UIElement VisualTarget { get; }

        UIElement VisualTargetItem { get; }

        int InsertIndex { get; }

        RelativeInsertPosition InsertPosition { get; }

        DragDropEffects Effects { get; set; }
    }

    public interface IDropTarget
    {
        void DragOver(IDropInfo dropInfo);

        void Drop(IDropInfo dropInfo);
    }

    /// <summary>
    /// Moves (or, between collections, copies) the dragged items into the target collection at the
    /// insert position.
    /// </summary>
    public class DefaultDropHandler : IDropTarget
    {
        public virtual void DragOver(IDropInfo dropInfo)
        {
            dropInfo.Effects = CanAcceptData(dropInfo)
                ? (ReferenceEquals(dropInfo.DragInfo?.SourceCollection, dropInfo.TargetCollection) ? DragDropEffects.Move : DragDropEffects.Copy)
                : DragDropEffects.None;
        }

        public virtual void Drop(IDropInfo dropInfo)
        {
            if (!(dropInfo?.TargetCollection is IList target) || target.IsReadOnly)
                return;
            var items = ExtractData(dropInfo.Data).Cast<object>().ToList();
            var insertIndex = Math.Max(0, Math.Min(dropInfo.InsertIndex, target.Count));
            if (ReferenceEquals(dropInfo.DragInfo?.SourceCollection, target))
            {
                foreach (var item in items)
                {
                    var index = target.IndexOf(item);
                    if (index < 0)
                        continue;
                    if (index < insertIndex)
                        insertIndex--;
                    target.RemoveAt(index);
                }
            }
            foreach (var item in items)
                target.Insert(insertIndex++, item);
        }

        /// <summary>The dropped items; a single object is one item.</summary>
        public virtual IEnumerable ExtractData(object data)
        {
            return data is IEnumerable enumerable && !(data is string) ? enumerable : Enumerable.Repeat(data, 1);
        }

        protected virtual bool CanAcceptData(IDropInfo dropInfo)
        {
            return dropInfo?.TargetCollection is IList list && !list.IsReadOnly && dropInfo.Data != null;
        }
    }
}
