namespace MELMELIA.Controls.GridModel
{
    /// <summary>A cell of a <see cref="ModelGridModel"/>: what the grid shows, independent of SourceGrid.</summary>
    public interface IGridCell
    {
        int MinimalWidth { get; set; }

        int RowSpan { get; set; }

        int ColumnSpan { get; set; }

        DevAge.Drawing.ContentAlignment TextAlignment { get; set; }

        object Tag { get; set; }

        void Accept(IGridVisitor visitor);
    }

    /// <summary>Visits each kind of model cell (for example to build the grid cell that shows it).</summary>
    public interface IGridVisitor
    {
        void Visit(GridCellButton cell);

        void Visit(GridCellCheckBox cell);

        void Visit<T>(GridCellComboBox<T> cell);

        void Visit(GridCellFileSelector cell);

        void Visit(GridCellIntegerTextBox cell);

        void Visit(GridCellLink cell);

        void Visit(GridCellTextBox cell);

        void Visit(GridCellColumnHeader cell);

        void Visit(GridCellRowHeader cell);
    }
}
