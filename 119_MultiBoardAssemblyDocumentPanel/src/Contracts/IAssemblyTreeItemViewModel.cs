/*
 * Contract for one node of the assembly tree: it exposes the wrapped data object, expansion,
 * selection and visibility flags, a caption, its own and its parent's Guid, and its children as a
 * collection and as an ICollectionView. SetChildren takes children plus a filter flag, and
 * UpdateObjectState takes a state kind or a core data model.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Melnotro.Designer.MultiBoardAssembly.Contracts;
using RT_MBA.Controller;
using RT_MBA.DataModel;

namespace MultiBoardAssembly.DocumentPanel.Contracts
{
    public interface IAssemblyTreeItemViewModel : INotifyPropertyChanged
    {
        IDataObject DataObject { get; }
        bool IsExpanded { get; set; }
        bool IsSelected { get; set; }
        bool IsVisible { get; set; }
        string Caption { get; set; }
        Guid Id { get; }
        Guid ParentId { get; }
        IEnumerable<IAssemblyTreeItemViewModel> ChildrenCollection { get; }
        ICollectionView ChildrenView { get; }
        void SetChildren(IEnumerable<IAssemblyTreeItemViewModel> children, bool isFilter);
        void UpdateObjectState(TMBAObjectStateKind stateKind);
        void UpdateObjectState(IMBA_CoreObjectDataModel source);
        void RaisePropertyChanged(string propertyName);
    }
}
