/*
 * Exposes the root node of a tree that loads asynchronously.
 */
namespace MELMELIA.Controls
{
	public interface IAsyncTreeViewModel
	{
		IAsyncTreeViewNode Root { get; }
	}
}
