namespace MELMELIA.Controls.ListViewModel
{
    /// <summary>
    /// A column for use in IListViewModel.
    /// </summary>
    public class ListViewColumn : IListViewColumn
    {
        /// <summary>
        /// Gets the text name of the column.
        /// </summary>
        public string Name { get; }

        /// <summary>
        /// Gets a reference to data associated with this IListViewColumn.
        /// </summary>
        public object Tag { get; }

        /// <summary>
        /// Constructs an instance of the ListViewColumn class.
        /// </summary>
        /// <param name="name">The name of the column</param>
        public ListViewColumn(string name) 
            : this(name, null)
        {
        }


        /// <summary>
        /// Constructs an instance of the ListViewColumn class with associated data.
        /// </summary>
        /// <param name="name">The name of the column.</param>
        /// <param name="tag">The data associated with the column.</param>
        public ListViewColumn(string name, object tag)
        {
            // Neither value is checked. Tag is null when built with the name-only constructor.
            Name = name;
            Tag = tag;
        }
    }
}
