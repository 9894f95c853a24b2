/*
 * Builds a document tree whose nodes carry an id, name, designator, title and child list. Traverse
 * visits nodes depth-first, handing each node its parent. FindNode uses the same order and returns
 * the first match together with its parent. GetName composes a display label.
 */
using System;
using System.Collections.Generic;

namespace CSharpPlugin
{
	public class DocumentTreeNode
	{
        #region Instance properties

        public string DataModelUniqueId { get; }

        /// <summary>
        /// Traverse and FindNode iterate this list directly, so it must not be set to null.
        /// </summary>
        public List<DocumentTreeNode> Children { get; set; } = new List<DocumentTreeNode>();

        public string Name { get; }

        public string Designator { get; set; }

        public string Title { get; set; }

        #endregion

        public DocumentTreeNode(string dataModelUniqueId, string name, string designator, string title)
        {
            DataModelUniqueId = dataModelUniqueId;
            Name = name;
            Designator = designator;
            Title = title;
        }

        public void AddChild(DocumentTreeNode childNode)
        {
            Children.Add(childNode);
        }

        public bool RemoveChild(DocumentTreeNode node)
        {
            return Children.Remove(node);
        }

        public void Traverse(Action<DocumentTreeNode, DocumentTreeNode> action, DocumentTreeNode parent = null)
        {
            // The action runs on a node before its children. The starting node receives whatever
            // parent was passed in, which is null by default.
            action(this, parent);
            foreach (var child in Children)
            {
                child.Traverse(action, this);
            }
        }

        public Tuple<DocumentTreeNode, DocumentTreeNode> FindNode(Func<DocumentTreeNode, bool> pred, DocumentTreeNode parent = null)
        {
            // This is a pre-order, depth-first search in which the first match wins. Item2 is the
            // match's parent and is null when the starting node itself matches. The method returns
            // null when nothing matches.
            if (pred(this))
                return new Tuple<DocumentTreeNode, DocumentTreeNode>(this, parent);
            foreach (var child in Children)
            {
                var result = child.FindNode(pred, this);
                if (result != null)
                    return result;
            }
            return null;
        }

        /// <summary>
        /// Blank or whitespace-only parts are skipped. For example, designator "R1", title "Res"
        /// and name "n" give "R1 - Res (n)"; a title alone gives "Res (n)"; and neither gives just
        /// "n".
        /// </summary>
        public string GetName()
        {
            var result = String.Empty;
            if (!string.IsNullOrWhiteSpace(Designator))
                result += Designator;
            if (!string.IsNullOrWhiteSpace(Title))
            {
                if (!string.IsNullOrEmpty(result))
                    result += " - ";
                result += Title;
            }
            if (!string.IsNullOrEmpty(result))
                result += " (" + Name + ")";
            else
                result = Name;
            return result;
        }
    }
}
