/*
 * Gets vault objects through a vault manager that the native EDMSInterface.dll exports. From that
 * manager it resolves vaults and item revisions by GUID, and it asks the design-data server module
 * to show a revision in the vault explorer. Each method builds on the previous one: manager, then
 * vault, then revision. Every intermediate COM object is released after use, and the final result
 * goes back to the caller.
 */
using System;
using System.Runtime.InteropServices;
using Melnotro.Edp.Classes.Utils;
using Melnotro.Edp.Interfaces.DataHelpers;
using DXP;
using Rt_EDesignData;
using Rt_EDMS;

namespace Melnotro.Edp.Classes.DataHelpers
{
    public partial class VaultHelperService : IVaultHelperService
    {
        /// <summary>
        /// Caches the module handle per instance, so a given instance loads the library at most
        /// once after the first successful load.
        /// </summary>
        private IntPtr edmsInterfaceLibraryHandle;
        /// <summary>
        /// Matches the native export, which writes the manager pointer to its out parameter and
        /// returns 0 on success.
        /// </summary>
        private delegate int EDMS_InterfaceEntry(out IntPtr ptr);

        private IEDesignDataInterface GetDesignDataServer()
        {
            return GlobalVars.Client.GetServerModuleByName("EDesignData") as IEDesignDataInterface;
        }

        /// <summary>
        /// Returns null if the DLL cannot be loaded or the export returns a nonzero code; otherwise
        /// it wraps the returned IUnknown as a managed COM object.
        /// </summary>
        public IEDMS_VaultManager GetVaultManager()
        {
            IEDMS_VaultManager edmsVaultManager = null;
            if (edmsInterfaceLibraryHandle == IntPtr.Zero)
            {
                edmsInterfaceLibraryHandle = WindowsAPI.LoadLibrary(DXP.Utils.MelnotroSystemPath + "EDMSInterface.dll");
            }
            if (edmsInterfaceLibraryHandle != IntPtr.Zero)
            {
                var entry =
                    (EDMS_InterfaceEntry) WindowsAPI.GetFunctionAddress(edmsInterfaceLibraryHandle,
                        "API_GetEDMS_VaultManager", typeof(EDMS_InterfaceEntry));
                IntPtr ptrVaultManager;
                var res = entry(out ptrVaultManager);
                if (res == 0)
                {
                    // The as cast gives null if the object does not implement IEDMS_VaultManager.
                    edmsVaultManager = Marshal.GetObjectForIUnknown(ptrVaultManager) as IEDMS_VaultManager;
                }
            }

            return edmsVaultManager;
        }

        public IEDMS_Vault GetVaultByGUID(string vaultGuid)
        {
            var vaultManager = GetVaultManager();
            if (vaultManager == null)
            {
                return null;
            }

            // The manager is released after the lookup; the vault it returns stays with the
            // caller.
            using (new ComObjectReleaser(vaultManager))
            {
                return vaultManager.GetInstalledVaultByGUID(vaultGuid);
            }
        }

        public IULB_ItemRevision GetItemRevisionByGuid(string vaultGuid, string revisionGuid)
        {
            var vault = GetVaultByGUID(vaultGuid);
            // A missing vault or a disabled one both return null without any revision lookup.
            if (vault == null || !vault.GetEnabled())
            {
                return null;
            }

            using (new ComObjectReleaser(vault))
            {
                return vault.ItemRevisionByGUID(revisionGuid);
            }
        }

        /// <summary>
        /// Does nothing if the design-data server, the revision or the release manager cannot be
        /// obtained. The nested using blocks release the objects in reverse order of acquisition.
        /// </summary>
        public void ShowInVaultExplorer(string vaultGuid, string itemGuid, string revisionGuid)
        {
            var designDataServer = GetDesignDataServer();
            if (designDataServer == null)
            {
                return;
            }

            using (new ComObjectReleaser(designDataServer))
            {
                var itemReleaser = GetItemRevisionByGuid(vaultGuid, revisionGuid);
                if (itemReleaser == null)
                {
                    return;
                }

                using (new ComObjectReleaser(itemReleaser))
                {
                    var releaseManager = designDataServer.GetState_ReleaseManager();
                    if (releaseManager == null)
                    {
                        return;
                    }

                    using (new ComObjectReleaser(releaseManager))
                    {
                        // The folder GUID is taken from the resolved revision; the other GUIDs are
                        // the caller's arguments.
                        releaseManager.ShowInVaultExplorer(vaultGuid, itemReleaser.GetFolderGUID(), itemGuid,
                            revisionGuid);
                    }
                }
            }
        }
    }
}
