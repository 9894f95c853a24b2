/*
 * Models a column header cell with a flag for automatic sorting.
 */
namespace MELMELIA.Controls.GridModel
{
    public class GridCellColumnHeader : GridHeaderBase
    {
        public bool AutomaticSortEnabled { get; set; }

        public override void Accept(IGridVisitor visitor) => visitor.Visit(this);
    }
}
