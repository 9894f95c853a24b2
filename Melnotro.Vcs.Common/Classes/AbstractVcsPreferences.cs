using System.Collections.Generic;
using RT_ClientServerInterface;
using RT_VcsInterfaces;

namespace Melnotro.Vcs.Common.Classes
{
    /// <summary>
    /// The design vaults a provider keeps in the host's options: section = provider id, one
    /// numbered group of keys per vault (e.g. gitRepoName0, gitRepoAddress0 for "Git").
    /// </summary>
    public abstract class AbstractVcsPreferences
    {
        protected readonly List<IVcsDesignVault> DesignVault = new List<IVcsDesignVault>();

        public abstract void LoadFromIni();

        public abstract void SaveToIni();

        protected abstract IVcsDesignVault CreateDesignVault();

        public IVcsDesignVault AddDesignVault()
        {
            var vault = CreateDesignVault();
            DesignVault.Add(vault);
            return vault;
        }

        public IVcsDesignVault GetDesignVault(int index) => DesignVault[index];

        public int DesignVaultCount() => DesignVault.Count;

        public void ClearDesignVaults() => DesignVault.Clear();

        private static string KeyPrefix(string providerTypeId)
        {
            return string.IsNullOrEmpty(providerTypeId) ? "repo" : char.ToLowerInvariant(providerTypeId[0]) + providerTypeId.Substring(1) + "Repo";
        }

        /// <summary>Reads vault number index into the vault; false when there is none of that number.</summary>
        public static bool LoadDesignVault(IOptionsReader reader, string providerTypeId, string index, IVcsDesignVault vault)
        {
            var prefix = KeyPrefix(providerTypeId);
            var name = reader.ReadString(providerTypeId, prefix + "Name" + index, string.Empty);
            if (string.IsNullOrEmpty(name))
            {
                return false;
            }

            vault.SetName(name);
            if (vault is AbstractVcsDesignVault stored)
            {
                stored.RepositoryAddress = reader.ReadString(providerTypeId, prefix + "Address" + index, string.Empty);
                var workingCopy = reader.ReadString(providerTypeId, prefix + "WorkingCopy" + index, string.Empty);
                if (!string.IsNullOrEmpty(workingCopy))
                {
                    stored.SetDefaultWorkingCopy(workingCopy);
                }
                stored.CreateKind = (TCreateKind)reader.ReadInteger(providerTypeId, prefix + "Kind" + index, 0);
                stored.Activated = reader.ReadBoolean(providerTypeId, prefix + "Activated" + index, true);
            }
            return true;
        }

        public static void SaveDesignVault(IOptionsWriter writer, string providerTypeId, string index, IVcsDesignVault vault)
        {
            var prefix = KeyPrefix(providerTypeId);
            writer.WriteString(providerTypeId, prefix + "Name" + index, vault.GetName());
            writer.WriteString(providerTypeId, prefix + "Address" + index, vault.GetRepositoryAddress());
            writer.WriteString(providerTypeId, prefix + "WorkingCopy" + index, vault.GetDefaultWorkingCopy());
            writer.WriteInteger(providerTypeId, prefix + "Kind" + index, (int)vault.GetCreateKindKind());
            writer.WriteBoolean(providerTypeId, prefix + "Activated" + index, vault.GetActivated());
        }

        protected void LoadFromIni(IOptionsReader reader, string providerTypeId)
        {
            DesignVault.Clear();
            for (var i = 0; reader != null; i++)
            {
                var vault = CreateDesignVault();
                if (!LoadDesignVault(reader, providerTypeId, i.ToString(), vault))
                {
                    return;
                }
                DesignVault.Add(vault);
            }
        }

        protected void SaveToIni(IOptionsWriter writer, string providerTypeId)
        {
            writer.EraseSection(providerTypeId);
            for (var i = 0; i < DesignVault.Count; i++)
            {
                SaveDesignVault(writer, providerTypeId, i.ToString(), DesignVault[i]);
            }
        }
    }
}
