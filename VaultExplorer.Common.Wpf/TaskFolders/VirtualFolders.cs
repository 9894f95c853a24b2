using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Drawing;
using System.Windows.Controls;
using Melnotro.Controls.Wpf;
using VaultExplorer.Common.Interfaces;
using VaultExplorer.Common.Interfaces.DynamicButtons;
using VaultExplorer.Common.Interfaces.Services;
using VaultExplorer.Common.Wpf.ViewModels;

namespace VaultExplorer.Common.VirtualFolders
{
    /// <summary>
    /// A tree node of the explorer not backed by a vault folder (part requests); the explorer
    /// composes the plug-ins with MEF and shows the visible ones by priority.
    /// </summary>
    public interface IPluginVirtualFolder
    {
        string DisplayNameDetailedView { get; }

        int DisplayPriority { get; }

        bool IsVisible { get; }

        /// <summary>Shows the folder for the vault (arg: how, e.g. "ResetHeaderButtons").</summary>
        void SetState(IEDMS_Vault vault, object arg);
    }
}

namespace VaultExplorer.Common.Wpf.ViewModels
{
    /// <summary>
    /// A virtual folder plug-in: its view model (the folder's content), view and header are made
    /// on first use.
    /// </summary>
    public abstract class AbstractVirtualFolderPlugin : VirtualFolders.IPluginVirtualFolder
    {
        private AbstractVirtualFolderViewModel requestManager;
        private IView headerView;
        private UserControl view;
        private ReadOnlyCollection<IButtonDescriptor> headerButtons;

        [Import(AllowDefault = true)]
        public IComponentCompositionService CompositionService { get; set; }

        public abstract string DisplayNameDetailedView { get; }

        public abstract int DisplayPriority { get; }

        protected abstract string TreeNodeDisplayName { get; }

        public bool IsVisible => RequestManager.IsVisible;

        /// <summary>The folder's view model, with its imports satisfied by the explorer's container.</summary>
        public AbstractVirtualFolderViewModel RequestManager
        {
            get
            {
                if (requestManager == null)
                {
                    requestManager = CreateViewModel();
                    CompositionService?.SatisfyImportsOnce(requestManager);
                }
                return requestManager;
            }
        }

        public IView HeaderView => headerView ?? (headerView = CreateHeaderView());

        public ReadOnlyCollection<IButtonDescriptor> HeaderButtons => headerButtons ?? (headerButtons = CreateHeaderButtons());

        public UserControl View
        {
            get
            {
                if (view == null)
                {
                    view = CreateView();
                    view.DataContext = RequestManager;
                }
                return view;
            }
        }

        public void SetState(IEDMS_Vault vault, object arg)
        {
            RequestManager.Initialize(vault, arg);
            RequestManager.SetState(vault, arg);
        }

        protected abstract Bitmap GetImageTreeNode();

        protected abstract Bitmap GetImageDetailedView();

        protected abstract UserControl CreateView();

        protected abstract AbstractVirtualFolderViewModel CreateViewModel();

        protected abstract IView CreateHeaderView();

        protected abstract ReadOnlyCollection<IButtonDescriptor> CreateHeaderButtons();
    }

    /// <summary>The content of a virtual folder, for one vault at a time.</summary>
    public abstract class AbstractVirtualFolderViewModel : NotifyPropertyChangedBase
    {
        private IEDMS_Vault vault;

        protected AbstractVirtualFolderViewModel(string pluginId)
        {
            PluginId = pluginId;
        }

        /// <summary>Raised when the content changed (onlyNotification: nothing was read again).</summary>
        public event Action<bool, bool> Updated;

        public string PluginId { get; }

        public IEDMS_Vault Vault
        {
            get => vault;
            set
            {
                if (!ReferenceEquals(vault, value))
                {
                    vault = value;
                    OnPropertyChanged("Vault");
                }
            }
        }

        public List<IButtonDescriptor> HeaderButtons { get; } = new List<IButtonDescriptor>();

        public abstract bool IsVisible { get; }

        public abstract bool IsAvailable { get; }

        public abstract void Initialize(IEDMS_Vault vault, object arg);

        public abstract void Execute(object arg);

        public abstract void Refresh(bool isPaging = false);

        public abstract void ShowCreateForm(object sender);

        public void SetState(IEDMS_Vault vault, object arg)
        {
            Vault = vault;
            SetStateImpl(vault, arg);
        }

        protected abstract void SetStateImpl(IEDMS_Vault vault, object arg);

        protected void OnUpdated(bool onlyNotification, bool selectVirtualFolder)
        {
            Updated?.Invoke(onlyNotification, selectVirtualFolder);
        }
    }
}
