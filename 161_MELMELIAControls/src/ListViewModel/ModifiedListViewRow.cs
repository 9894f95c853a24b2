/*
 * Pairs a row's name with the row that replaces it; this is the payload of RowsModifiedEventArgs.
 */
namespace MELMELIA.Controls.ListViewModel
{
    public class ModifiedListViewRow
    {
        public string Name { get; private set; }
        public IListViewRow NewRow { get; private set; }

        public ModifiedListViewRow(string name, IListViewRow newRow)
        {
            Name = name;
            NewRow = newRow;
        }
    }
}
