/*
 * Flags for hit tests. None is zero, and PagesOnly sets bit value 2.
 */
using System;

namespace Melnotro.Designer.SystemDesign.Interfaces.UI
{
    [Flags]
    public enum DrawingHitTestOptions
    {
        None = 0,
        PagesOnly = 2
    }
}
