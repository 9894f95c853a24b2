using System.Windows;

namespace Melnotro.Designer.SystemDesign.Interfaces.Editing
{
    /// <summary>
    /// Point hit testing on the item's shape.
    /// </summary>
    public interface IHitTestable
    {
        /// <summary>
        /// Check if point fits figure created by IHitTestable item.
        /// </summary>
        bool HitTest(Point point);
    }
}
