/*
 * A tree node with text and error and has-children flags, whose children are fetched
 * asynchronously with a cancellation token.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace MELMELIA.Controls
{
    public interface IAsyncTreeViewNode
    {
        string Text { get; }
        bool IsError { get; }
        bool HasChildren { get; }

        Task<IEnumerable<IAsyncTreeViewNode>> GetChildrenAsync(CancellationToken token);
    }
}
