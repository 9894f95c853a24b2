/*
 * Pairs a core data model object with its tree item view model as two read-only properties.
 */
using Melnotro.Designer.MultiBoardAssembly.Contracts;
using MultiBoardAssembly.DocumentPanel.Contracts;
using RT_MBA.Controller;
using RT_MBA.DataModel;
using Melnotro.Controls.Wpf;

namespace MultiBoardAssembly.DocumentPanel.ViewModels.MultiboardAssemblyTree
{
    public interface IAssemblyTreeNode
    {
        IMBA_CoreObjectDataModel DataModel { get; }
        IAssemblyTreeItemViewModel ViewModel { get; }
    }
}
