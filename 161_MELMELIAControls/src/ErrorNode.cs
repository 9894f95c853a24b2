/*
 * Leaf node model with fixed text that always reports IsError and no children, so AsyncTreeView
 * draws it red with no placeholder.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace MELMELIA.Controls
{
    public class ErrorNode : IAsyncTreeViewNode
    {
        public string Text { get; }
        public bool IsError => true;
        public bool HasChildren => false;

        public Task<IEnumerable<IAsyncTreeViewNode>> GetChildrenAsync(CancellationToken token)
        {
            return Task.FromResult(Enumerable.Empty<IAsyncTreeViewNode>());
        }

        public ErrorNode(string text)
        {
            Text = text;
        }
    }
}
