using System;
using System.Linq;
using Melnotro.Dxp.Classes.Wpf;
using Melnotro.VersionControl.Contracts.Models;
using Melnotro.VersionControl.Contracts.Models.Dialogs;

namespace Melnotro.VersionControl.Wpf.ViewModels
{
    public partial class ImportToVcsViewModel
    {
        /// <summary>The activated design vaults of the loaded providers; the first is selected when none is.</summary>
        private void FillDesignVaults()
        {
            DesignVaults.Clear();
            foreach (var provider in vcsProviderManager.LoadedProviders)
            {
                for (var i = 0; i < provider.RegisteredDesignVaultCount(); i++)
                {
                    var vault = provider.GetRegisteredDesignVault(i);
                    if (vault.GetActivated())
                    {
                        DesignVaults.Add(new Repository(vault));
                    }
                }
            }

            if (SelectedDesignVault == null || !DesignVaults.Any(r => r.IsEqual(SelectedDesignVault.GetNativeRepository())))
            {
                SelectedDesignVault = DesignVaults.FirstOrDefault();
            }
        }
    }

    public partial class AddProjectToVcsViewModel
    {
        /// <summary>Outdated files for an update, changed files for a commit, all files to add.</summary>
        private FilesProvider GetFilesProvider()
        {
            switch (DialogType)
            {
                case DialogType.Update:
                    return vcsFileService.GetOutdatedFiles;
                case DialogType.Commit:
                    return vcsFileService.GetChangedFiles;
                default:
                    return vcsFileService.GetFiles;
            }
        }
    }
}

namespace Melnotro.VersionControl.Wpf.Views
{
    /// <summary>The Storage Manager panel's visibility handler: runs the update while the panel is shown.</summary>
    public class NotificationPanelVisibilityHandler : DefaultPanelVisibilityHandler, Melnotro.VersionControl.Contracts.Interfaces.Views.INotificationVisibilityHandler
    {
        public NotificationPanelVisibilityHandler(Action action, bool isVisible) : base(action, isVisible, false)
        {
        }

        /// <summary>Notifications are only held while the panel is hidden.</summary>
        public bool IsSuspended => !IsVisible;
    }
}

namespace Melnotro.VersionControl.Wpf.Behaviors
{
    public partial class ShowEditorBehavior
    {
        /// <summary>True while the grid's cell editor is to be open.</summary>
        public bool IsInEditMode
        {
            get => (bool)GetValue(IsInEditModeProperty);
            set => SetValue(IsInEditModeProperty, value);
        }
    }
}
