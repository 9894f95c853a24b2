using System;
using System.Collections.Generic;
using VaultExplorer.Common.Interfaces.DynamicButtons;

namespace VaultExplorer.Common.Interfaces.DynamicButtons
{
    /// <summary>What a header button is shown for: the vault, the folder or revision selected, and whether the explorer is modal.</summary>
    public interface IStateDescriptor
    {
        bool IsModal { get; }
        IEDMS_Vault Vault { get; }
        IULB_Folder Folder { get; }
        IULB_ItemRevision Revision { get; }
    }

    public class StateDescriptor : IStateDescriptor
    {
        public bool IsModal { get; set; }
        public IEDMS_Vault Vault { get; set; }
        public IULB_Folder Folder { get; set; }
        public IULB_ItemRevision Revision { get; set; }
    }

    /// <summary>A button a plug-in puts into a pane header; it shows for the states its handler accepts.</summary>
    public interface IButtonDescriptor
    {
        Func<IStateDescriptor, bool> IsVisibleHandler { get; set; }
    }
}

// The plug-ins name the header interfaces through VaultExplorer.Common.Interfaces(.DynamicButtons) (parts143).
namespace VaultExplorer.Common.Interfaces.DynamicButtons
{
    /// <summary>The button row of a pane header.</summary>
    public interface IComponentHeader
    {
        void ClearButtons();
        void AddButton(IButtonDescriptor button);
        /// <summary>Shows the buttons whose handlers accept the state and hides the others.</summary>
        void UpdateButtons(IStateDescriptor state);
    }
}

namespace VaultExplorer.Common.Interfaces
{
    public interface IFolderDetailsHeaderView
    {
        IComponentHeader ComponentHeader { get; }
    }

    /// <summary>A plug-in that owns (shows) a folder details header.</summary>
    public interface IFolderDetailsHeaderViewOwner
    {
        IFolderDetailsHeaderView HeaderView { get; }
    }
}

namespace VaultExplorer.Common.Interfaces.UI
{
    /// <summary>The header's buttons and which of them the last state shows.</summary>
    public class ComponentHeader : IComponentHeader, IFolderDetailsHeaderView
    {
        private readonly List<IButtonDescriptor> buttons = new List<IButtonDescriptor>();
        private IStateDescriptor state;

        public IReadOnlyList<IButtonDescriptor> Buttons => buttons;

        public IList<IButtonDescriptor> VisibleButtons { get; } = new List<IButtonDescriptor>();

        IComponentHeader IFolderDetailsHeaderView.ComponentHeader => this;

        public void ClearButtons()
        {
            buttons.Clear();
            VisibleButtons.Clear();
        }

        public void AddButton(IButtonDescriptor button)
        {
            buttons.Add(button);
            if (state != null && IsVisible(button, state))
            {
                VisibleButtons.Add(button);
            }
        }

        public void UpdateButtons(IStateDescriptor argState)
        {
            state = argState;
            VisibleButtons.Clear();
            foreach (var button in buttons)
            {
                if (IsVisible(button, argState))
                {
                    VisibleButtons.Add(button);
                }
            }
        }

        private static bool IsVisible(IButtonDescriptor button, IStateDescriptor argState) => button.IsVisibleHandler == null || button.IsVisibleHandler(argState);
    }
}
