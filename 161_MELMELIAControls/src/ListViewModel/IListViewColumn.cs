/*
 * A list view column with a name and an arbitrary tag object.
 */
namespace MELMELIA.Controls.ListViewModel
{
	public interface IListViewColumn
	{
		string Name { get; }
		object Tag { get; }
	}
}
