using System.Collections;
using MELMELIA.Common;
using SourceGrid.Cells;

namespace MELMELIA.Controls
{
    /// <summary>
    /// Orders grid cells by their displayed text, numbers within the text by value ("U2" before
    /// "U10"); empty positions (no cell) come first.
    /// </summary>
    public class DisplayStringCellComparer : IComparer
    {
        public int Compare(object x, object y)
        {
            return NumStringComparer.Instance.Compare((x as Cell)?.DisplayText ?? string.Empty, (y as Cell)?.DisplayText ?? string.Empty);
        }
    }
}
