using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;

namespace VaultExplorer.Common.Framework
{
    /// <summary>A revision aspect's view as the explorer drives it.</summary>
    public interface IAspectView
    {
        void SetState(IEDMS_Vault vault, IULB_Item item, IULB_ItemRevision revision);
    }

    /// <summary>How a plug-in declared one of its aspects.</summary>
    public class PluginDescriptor
    {
        public string AspectGUID { get; set; }

        /// <summary>Content types the aspect shows; empty for every type.</summary>
        public IList<string> ContentTypeGUIDs { get; set; } = new List<string>();

        /// <summary>The aspect is a preview of the revision's data (shown inside other aspects).</summary>
        public bool IsPreview { get; set; }
    }

    /// <summary>An aspect made for a caller, with the descriptor it was made from.</summary>
    public class AspectViewInfo
    {
        public AspectViewInfo(PluginDescriptor pluginDescriptor, IAspectView aspectView)
        {
            PluginDescriptor = pluginDescriptor;
            AspectView = aspectView;
        }

        public PluginDescriptor PluginDescriptor { get; }

        public IAspectView AspectView { get; }
    }

    public interface IPluginsManager
    {
        /// <summary>
        /// The host's (native) revision aspects for a content type; each owner (ownerID) gets its own views.
        /// </summary>
        IEnumerable<AspectViewInfo> GetRevisionAspectsDelphi(string contentTypeGUID, string ownerID);

        /// <summary>The folder view plug-ins composed (each gives a pane's folder and revision details).</summary>
        IEnumerable<VaultExplorer.Common.Interfaces.IFolderViewPlugin> FolderViewPlugin { get; }
    }

    /// <summary>
    /// The explorer's plug-ins manager: the host registers its revision aspects, and each owner gets its
    /// own aspect views, made once and kept.
    /// </summary>
    [Export(typeof(IPluginsManager))]
    public class PluginsManager : IPluginsManager
    {
        private readonly List<Tuple<PluginDescriptor, Func<IAspectView>>> revisionAspects = new List<Tuple<PluginDescriptor, Func<IAspectView>>>();
        private readonly Dictionary<string, IAspectView> views = new Dictionary<string, IAspectView>(StringComparer.OrdinalIgnoreCase);

        [ImportMany]
        public IEnumerable<VaultExplorer.Common.Interfaces.IFolderViewPlugin> FolderViewPlugin { get; set; } = new List<VaultExplorer.Common.Interfaces.IFolderViewPlugin>();

        public void RegisterRevisionAspect(PluginDescriptor descriptor, Func<IAspectView> createView)
        {
            revisionAspects.Add(Tuple.Create(descriptor, createView));
        }

        public IEnumerable<AspectViewInfo> GetRevisionAspectsDelphi(string contentTypeGUID, string ownerID)
        {
            foreach (var aspect in revisionAspects.Where(a => a.Item1.ContentTypeGUIDs.Count == 0 || a.Item1.ContentTypeGUIDs.Contains(contentTypeGUID, StringComparer.OrdinalIgnoreCase)))
            {
                var key = ownerID + "|" + aspect.Item1.AspectGUID;
                if (!views.TryGetValue(key, out var view))
                {
                    views[key] = view = aspect.Item2();
                }
                yield return new AspectViewInfo(aspect.Item1, view);
            }
        }
    }
}

namespace VaultExplorer.Common.Managers
{
    using System;

    /// <summary>The vaults the explorer works with: the workspace the host is signed in to.</summary>
    public sealed class VaultManager
    {
        public static VaultManager Instance { get; } = new VaultManager();

        /// <summary>The vault with the GUID, or null when the host is not connected to it.</summary>
        public IEDMS_Vault GetVault(string vaultGUID)
        {
            var vault = DXP.Edms.GetDxpServerManager()?.GetEnterpriseVault();
            return vault != null && string.Equals(vault.GetVaultGUID(), vaultGUID, StringComparison.OrdinalIgnoreCase) ? vault : null;
        }

        /// <summary>The vaults the host is connected to (only the enabled ones when onlyEnabled).</summary>
        public System.Collections.Generic.IList<IEDMS_Vault> GetAllVaults(bool onlyEnabled)
        {
            var vault = DXP.Edms.GetDxpServerManager()?.GetEnterpriseVault();
            var vaults = new System.Collections.Generic.List<IEDMS_Vault>();
            if (vault != null && (!onlyEnabled || vault.GetEnabled()))
            {
                vaults.Add(vault);
            }
            return vaults;
        }
    }
}
