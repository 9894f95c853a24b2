/*
 * Plain data holder pairing a column object with its caption, visibility and display position.
 */
namespace Melnotro.Controls.ColumnSettings
{
    public class ColumnPresenter
    {
        public bool Visible { get; set; }
        public string Caption { get; set; }
        public int VisibleIndex { get; set; }
        public object Column { get; set; }
    }
}
