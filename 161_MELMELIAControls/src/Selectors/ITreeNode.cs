using System.Collections.Generic;

namespace MELMELIA.Controls.Selectors
{
    /// <summary>
    /// Represents a node in a Tree structure.
    /// </summary>
    public interface ITreeNode
    {
        string Name { get; set; }

        bool Selected { get; set; }

        bool IsExpanded { get; }

        /// <summary>
        /// Returns the node's own list of children.
        /// </summary>
        List<ITreeNode> SubNodes { get; }

        /// <summary>
        /// Implementors should return null if no tag used.
        /// </summary>
        object Tag { get; set; }

        /// <summary>
        /// Appends the given nodes as children of this node.
        /// </summary>
        void AddSubNodes(List<ITreeNode> subNodesToAdd);

        void AddSubNode(ITreeNode subNode);

        void ClearAllSubNodes();

        void ExpandNode();

        ITreeNode GetSubNodeByName(string name);
    }
}
