/*
 * Fills a TreeView from a sequence of ITreeModel roots and copies the selected node's text on
 * Ctrl+C. Setting Model clears the nodes, keeps a copy of the sequence, and lets a visitor walk
 * each root, adding one MELMELIATreeNode per model it enters.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using MELMELIA.Collections;
using MELMELIA.Controls.TreeModel;
using MELMELIA.WinForms;

namespace MELMELIA.Controls
{
  public class ModelTreeView : TreeView
  {
    IEnumerable<ITreeModel> m_model;

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public IEnumerable<ITreeModel> Model
    {
      get { return m_model; }
      set
      {
        Nodes.Clear();
        if (value != null)
        {
          m_model = new List<ITreeModel>(value);
          m_model.ForEach(e => e.Accept(new ModelTreeViewVisitor(this)));
        }
        else
        {
          // A null value is stored as an empty sequence, so after any set the getter does not
          // return null.
          m_model = Enumerable.Empty<ITreeModel>();
        }
      }
    }

    protected override void OnKeyDown(KeyEventArgs e)
    {
      // Only Ctrl alone with C is handled here, without Shift or Alt, and the key is swallowed
      // even when nothing is selected.
      if (ModifierKeys == Keys.Control && e.KeyCode == Keys.C)
      {
        if (SelectedNode != null)
        {
          ClipboardUtils.TrySetText(this, SelectedNode.Text);
        }
        return;
      }
      base.OnKeyDown(e);
    }

    class ModelTreeViewVisitor : ITreeModelVisitor
    {
      /// <summary>
      /// The top of the stack is the collection the next visited model is added to. VisitEnter
      /// pushes the new node's children and VisitLeave pops them, so the tree's nesting follows the
      /// model's.
      /// </summary>
      readonly Stack<TreeNodeCollection> m_stack = new Stack<TreeNodeCollection>();

      public ModelTreeViewVisitor(ModelTreeView tree)
      {
        m_stack.Push(tree.Nodes);
      }

      public bool VisitEnter(ITreeModel model)
      {
        var node = new MELMELIATreeNode(model.Text);
        node.Tag = model.Tag;
        node.FlagItem = model.Flagged;
        m_stack.Peek().Add(node);
        m_stack.Push(node.Nodes);
        return true;
      }

      public void VisitLeave(ITreeModel model)
      {
        m_stack.Pop();
      }
    }
  }
}
