/*
 * Holds a column's sizing mode, which by default allows both stretching and auto-sizing.
 */
using SourceGrid;

namespace MELMELIA.Controls.GridModel
{
    public class ModelGridColumn
    {
        public AutoSizeMode AutoSizeMode { get; set; } = AutoSizeMode.EnableStretch | AutoSizeMode.EnableAutoSize;
    }
}
