using System.Collections.ObjectModel;
using System.Linq;

using Melnotro.Controls.Wpf;

namespace ComponentSync.Server.ViewModels.DataSources
{
  /// <summary>
  /// Node in the Data Source list.
  /// </summary>
  public class DataSourcesEditorNodeViewModel : NotifyPropertyChangedBase
  {
    /// <summary>
    /// The backing variable for IsExpanded
    /// </summary>
    private bool isExpanded;

    /// <summary>
    /// The backing variable for IsSelected
    /// </summary>
    private bool isSelected;

    /// <summary>
    /// The backing variable for ErrorText
    /// </summary>
    private string errorText = string.Empty;

    /// <summary>
    /// Initializes a new instance of the <see cref="DataSourcesEditorNodeViewModel"/> class.
    /// </summary>
    /// <param name="dataSourcesEditorViewModel">The container view model.</param>
    /// <param name="parent">The parent node view model, or null.</param>
    /// <param name="name">The node name.</param>
    /// <param name="context">The node context object.</param>
    /// <param name="nodeType">Type of the node.</param>
    public DataSourcesEditorNodeViewModel(DataSourcesEditorViewModel dataSourcesEditorViewModel, DataSourcesEditorNodeViewModel parent, string name, object context, DataSourcesEditorNodeType nodeType)
    {
      // The constructor only stores references. Attaching the node to its parent's Nodes or the
      // editor's root list is left to the caller; Remove later detaches it from whichever of the
      // two applies.
      Name = name;
      Context = context;
      NodeType = nodeType;
      Nodes = new ObservableCollection<DataSourcesEditorNodeViewModel>();
      DataSourcesEditorViewModel = dataSourcesEditorViewModel;
      ParentNode = parent;
    }

    /// <summary>
    /// Gets the name.
    /// </summary>
    public string Name { get; }

    /// <summary>
    /// Gets the context.
    /// </summary>
    public object Context { get; }

    /// <summary>
    /// Gets or sets a value indicating whether this instance is expanded.
    /// </summary>
    /// <value>
    /// <c>true</c> if this instance is expanded; otherwise, <c>false</c>.
    /// </value>
    public bool IsExpanded
    {
      get => isExpanded;
      set => this.Set(ref isExpanded, value);
    }

    /// <summary>
    /// Gets or sets a value indicating whether this instance is selected.
    /// </summary>
    /// <value>
    /// <c>true</c> if this instance is selected; otherwise, <c>false</c>.
    /// </value>
    public bool IsSelected
    {
      get => isSelected;
      // SetAndRun keeps the editor's SelectedNodes in step with this flag, so tree selection and
      // the editor's selection list stay consistent.
      set => SetAndRun(ref isSelected, value, () =>
                                              {
                                                // After Remove the editor reference is null, so
                                                // toggling selection on a detached node never
                                                // touches the editor's selection list.
                                                if (DataSourcesEditorViewModel == null)
                                                {
                                                  return;
                                                }

                                                if (value)
                                                {
                                                  DataSourcesEditorViewModel.SelectedNodes.Add(this);
                                                }
                                                else
                                                {
                                                  DataSourcesEditorViewModel.SelectedNodes.Remove(this);
                                                }
                                              });
    }

    /// <summary>
    /// Gets or sets the text for the Error label.
    /// </summary>
    /// <value>
    /// The error text.
    /// </value>
    public string ErrorText
    {
      get => errorText;
      // Null is stored as an empty string, so bindings and callers never see a null error text.
      set => Set(ref errorText, value ?? string.Empty);
    }

    /// <summary>
    /// Gets the type of the node.
    /// </summary>
    /// <value>
    /// The type of the node.
    /// </value>
    public DataSourcesEditorNodeType NodeType { get; }

    /// <summary>
    /// Gets the parent node, if any.
    /// </summary>
    /// <value>
    /// The parent node, or null if there is none.
    /// </value>
    public DataSourcesEditorNodeViewModel ParentNode { get; private set; }

    /// <summary>
    /// Gets the sub-nodes, if any.
    /// </summary>
    /// <value>
    /// The sub-nodes.
    /// </value>
    public ObservableCollection<DataSourcesEditorNodeViewModel> Nodes { get; }

    /// <summary>
    /// Gets the data sources editor view model containing this node.
    /// </summary>
    public DataSourcesEditorViewModel DataSourcesEditorViewModel { get; private set; }

    /// <summary>
    /// Removes this node and all of its sub-nodes from their containers.
    /// </summary>
    public void Remove()
    {
      // Remove all of the nodes.
      foreach (var node in Nodes.ToArray())
      {
        // Nodes is copied with ToArray first because each child's Remove takes itself out of this
        // collection, which would otherwise change the collection during the enumeration. Children
        // go first so the whole subtree leaves the selection list.
        node.Remove();
      }

      // Remove this node from its container.
      if (ParentNode != null)
      {
        // A node with a parent lives in that parent's Nodes; a node without one is a root entry in
        // the editor's Nodes.
        ParentNode?.Nodes.Remove(this);
      }
      else
      {
        DataSourcesEditorViewModel?.Nodes.Remove(this);
      }

      // A removed node must not stay in the selection, even if IsSelected is still true.
      DataSourcesEditorViewModel?.SelectedNodes.Remove(this);

      // The references are cleared last because the removals above need them. Once cleared, a
      // second Remove call or a later IsSelected change does nothing to the editor.
      DataSourcesEditorViewModel = null;
      ParentNode = null;
    }
  }
}
