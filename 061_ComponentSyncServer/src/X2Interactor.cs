/*
 * Connects the sync UI to the host's enterprise server and design-data module. GetServerInfo
 * builds a DestinationServerInfo from the current vault and user, with the password encrypted. The
 * two Choose methods open host browse dialogs and turn the choice into a component type path or a
 * folder path. They return null when browsing returns false or a service is unavailable. The
 * locator is kept so folder naming schemes can be checked through its ServerDataProvider.
 */
using ComponentSync.Core;
using ComponentSync.Core.Configuration;
using ComponentSync.Server.Resources;
using DXP;
using Rt_EDMS;
using System.Linq;
using System.Text;
using Melnotro.Controls.Wpf;
using ComponentSync.Server.ViewModels;
using ComponentSync.Server.Views;
using Rt_EDesignData;

namespace ComponentSync.Server
{
    public partial class X2Interactor : IX2Interactor
    {
        private readonly ServiceLocator serviceLocator;

        public X2Interactor(ServiceLocator serviceLocator)
        {
            this.serviceLocator = serviceLocator;
        }

        public IEDMS_DXPServerManager DxpServerManager => EDP.Utils.GetDXPServerManager();

        /// <summary>
        /// Returns null when there is no enterprise vault. Otherwise the two flags come from the
        /// vault's feature support and the user's strict feature permission.
        /// </summary>
        public DestinationServerInfo GetServerInfo()
        {
            IEDMS_Vault vault = DxpServerManager.GetEnterpriseVault();
            if (vault == null)
            {
                return null;
            }

            var serverId = vault.GetHRID();
            var serverName = DxpServerManager.GetServersSettings().GetLastLoggedServer().GetHostName();
            bool isWorkspace = GlobalVars.GetDXPAFSManager()?.IsWorkspace(vault) ?? false;

            IEDMS_DXPServerUserInfo user = DxpServerManager.GetUserInfo();
            var username = user.GetUserName();
            var password = user.GetPassword();
            // When the stored password is a global session id, the portal password is used in its
            // place before encryption.
            if (PasswordUtility.IsGlobalSessionId(password))
            {
                password = GlobalVars.Client.GetDXPMelnotroPortal().Password();
            }
            var securePassword = PasswordUtility.Encrypt(password);

            var serverDescription = vault.GetDescription();

            return new DestinationServerInfo(
                new ServerInfo(serverName, serverId, serverDescription, isWorkspace, username, securePassword, true),
                vault.IsFeatureSupported("DBLibSyncSupport"),
                user.StrictFeatureAllowed("Melnotro_AFS_PLM_Integration_Library"));
        }

        public string ChooseComponentTypeFromServer()
        {
            IEDesignDataInterface designDataInterface = this.GetDesignDataInterface();
            if (designDataInterface == null)
            {
                return null;
            }

            IEDMS_Vault vault = DxpServerManager.GetEnterpriseVault();
            string componentTypeGuid = string.Empty;
            // componentTypeGuid is filled by reference with the chosen type's GUID.
            var dialogResult = designDataInterface.GetGUIActions().BrowseComponentType(vault, string.Empty, ref componentTypeGuid);
            if (!dialogResult)
            {
                return null;
            }

            var componentTypePathBuilder = new StringBuilder();
            // Walks from the chosen type up through its parents, putting each HRID in front, until
            // a type has no parent GUID. Example: a type B whose parent A has no parent gives A\B.
            do
            {
                // get component type full path from root to itself, and build component type string
                var componentType = vault.TagByGUID(componentTypeGuid);
                // An unknown GUID stops the walk, and the path built so far is returned, possibly
                // empty.
                if (componentType == null)
                {
                    // Let's be defensive here, since this object should exist at this server. But, who knows...
                    break;
                }
                if (componentTypePathBuilder.Length > 0)
                {
                    // add delimiter between levels
                    componentTypePathBuilder.Insert(0, '\\');
                }
                componentTypePathBuilder.Insert(0, componentType.GetHRID());
                componentTypeGuid = componentType.GetParentTagGUID();
            } while (!string.IsNullOrEmpty(componentTypeGuid));

            return componentTypePathBuilder.ToString();
        }

        public string ChooseFolderPathFromServer()
        {
            IEDesignData_GUIActions guiActions = this.GetDesignDataInterface()?.GetGUIActions();
            if (guiActions == null)
            {
                return null;
            }

            string selectedFolder = null;
            IULB_Folder warehouse = null;
            // BrowseFolders fills warehouse and selectedFolder by reference. The result is used
            // only when the call returns true and a folder object came back.
            if (guiActions.BrowseFolders(this.DxpServerManager.GetEnterpriseVault(), string.Empty, string.Empty, null, ref warehouse, ref selectedFolder, string.Empty) && warehouse != null)
            {
                var namingScheme = this.serviceLocator.ServerDataProvider.GetItemNamingScheme(warehouse, true, out LibraryMigrator.Contracts.DataSource dataSource);
                // A folder without an item naming scheme shows an error and reopens the browser
                // recursively. So only a folder that has a scheme is returned, or null once
                // browsing returns false.
                if (string.IsNullOrEmpty(namingScheme))
                {
                    MessageBox.ShowError(string.Format(LocalizedStrings.Error_Folder0DoesntHaveNamingScheme, selectedFolder), "Error");
                    return this.ChooseFolderPathFromServer();
                }
                return selectedFolder;
            }
            return null;
        }

        public void ExecuteSynchronization(SynchronizationConfiguration configuration, string configurationName)
        {
            // Blocks until the synchronization window closes.
            var window = new SynchronizationWindow { DataContext = new SynchronizationViewModel(configuration, configurationName) };
            window.ShowDialog();
        }

        private IEDesignDataInterface GetDesignDataInterface()
        {
            // The as cast gives null when the module found is not an IEDesignDataInterface; both
            // callers then return null.
            return DXP.GlobalVars.Client.GetServerModuleByName("EDesignData") as IEDesignDataInterface;
        }
    }
}
