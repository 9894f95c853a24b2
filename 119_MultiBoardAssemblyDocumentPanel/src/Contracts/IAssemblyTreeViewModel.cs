/*
 * Contract for the whole tree: it is given a server document, exposes root items and filter text,
 * finds items by Guid, and updates the hierarchy and context-menu commands.
 */
using System;
using Melnotro.Controls.Wpf;
using RT_MBA;

namespace MultiBoardAssembly.DocumentPanel.Contracts
{
    public interface IAssemblyTreeViewModel
    {
        void SetServerDocument(IMBA_ServerDocument serverDocument);
        ObservableItemsCollection<IAssemblyTreeItemViewModel> RootItems { get; }
        string Filter { get; }
        IAssemblyTreeItemViewModel FindItem(Guid itemId);
        void UpdateHierarchy(bool isFilter);
        void UpdateContextMenuCommands();
    }
}
