// Stand-in for DevExpress.Xpf.Grid (tree list nodes; DevExpress.Xpf.Grid.TreeList iterator).
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace DevExpress.Xpf.Grid
{
    public class TreeListNode
    {
        public TreeListNode(object content) { Content = content; }

        public object Content { get; set; }
        public TreeListNodeCollection Nodes { get; } = new TreeListNodeCollection();
        public int RowHandle { get; set; }
        public bool IsExpanded { get; set; }
        public bool HasChildren => Nodes.Count > 0;
    }

    public class TreeListNodeCollection : ObservableCollection<TreeListNode>
    {
    }
}

namespace DevExpress.Xpf.Grid.TreeList
{
    /// <summary>Walks nodes depth first; with <c>visibleOnly</c> it does not descend into collapsed nodes.</summary>
    public class TreeListNodeIterator : IEnumerable<TreeListNode>
    {
        private readonly IEnumerable<TreeListNode> nodes;
        private readonly bool visibleOnly;

        public TreeListNodeIterator(TreeListNodeCollection nodes, bool visibleOnly)
        {
            this.nodes = nodes;
            this.visibleOnly = visibleOnly;
        }

        public IEnumerator<TreeListNode> GetEnumerator()
        {
            var stack = new Stack<TreeListNode>();
            foreach (var node in Reverse(nodes)) stack.Push(node);
            while (stack.Count > 0)
            {
                var node = stack.Pop();
                yield return node;
                if (!visibleOnly || node.IsExpanded)
                    foreach (var child in Reverse(node.Nodes)) stack.Push(child);
            }
        }

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        private static IEnumerable<TreeListNode> Reverse(IEnumerable<TreeListNode> items) => items.Reverse();
    }
}
