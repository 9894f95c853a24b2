/*
 * Holds one control point's index, location, and hidden and active flags as a mutable value type.
 */
using System.Windows;

namespace Melnotro.Designer.SystemDesign.Interfaces.Rendering
{
    public struct ControlPointData
    {
        public int Index { get; set; }
        public Point Location { get; set; }
        public bool IsHidden { get; set; }
        public bool Active { get; set; }
    }
}
