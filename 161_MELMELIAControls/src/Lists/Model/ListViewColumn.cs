/*
 * Describes a list view column by an immutable name and an optional tag, which is null unless
 * given.
 */
namespace MELMELIA.Controls.Lists.Model
{
    public class ListViewColumn : IListViewColumn
    {
        public string Name { get; }
        public object Tag { get; }

        public ListViewColumn(string name)
            : this(name, null)
        {
            return;
        }

        public ListViewColumn(string name, object tag)
        {
            Name = name;
            Tag = tag;
            return;
        }
    }
}
