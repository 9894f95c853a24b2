/*
 * Models a row header cell with no settings beyond the header base.
 */
namespace MELMELIA.Controls.GridModel
{
    public class GridCellRowHeader : GridHeaderBase
    {
        public override void Accept(IGridVisitor visitor) => visitor.Visit(this);
    }
}
