/*
 * Holds the Git provider's list of design vaults and loads and saves it through the client's
 * options manager under the VersionControl server name and the Git provider id. New vaults come
 * from the injected factory. Callers can look up the first activated Git vault whose repository
 * address is a case-insensitive prefix of a given address.
 */
using System;
using Melnotro.Vcs.Common.Classes;
using Melnotro.Vcs.Git.Contracts.Interfaces;
using Melnotro.Vcs.Git.Properties;
using DXP;

namespace Melnotro.Vcs.Git.Implementation
{
    public class GitPreferences : AbstractVcsPreferences, IGitPreferences
    {
        private const string ProviderTypeId = "Git";
        private const string ServerName = "VersionControl";

        private readonly IGitDesignVaultFactory vaultFactory;

        /// <summary>
        /// The factory is assigned before LoadFromIni runs, so it is already set if loading creates
        /// vaults.
        /// </summary>
        public GitPreferences(IGitDesignVaultFactory vaultFactory)
        {
            this.vaultFactory = vaultFactory;
            LoadFromIni();
        }


        public IVcsDesignVault GetDesignVaultByAddress(string address){
            return GetDesignVaultByAddress(address, null);
        }

        /// <summary>
        /// Vaults are scanned in index order and the first activated Git vault whose address
        /// prefixes the argument and passes the optional filter wins. For example, a vault at
        /// srv/repos matches srv/repos/board.git. A vault rejected by the filter does not stop the
        /// scan. A null or empty address returns null.
        /// </summary>
        public IVcsDesignVault GetDesignVaultByAddress(string address, Func<IVcsDesignVault, bool> filter)
        {
            if (!string.IsNullOrEmpty(address))
            {
                var vaultsCount = this.DesignVaultCount();
                for (var i = 0; i < vaultsCount; ++i)
                {
                    var vault = this.DesignVault[i];

                    if (vault.GetActivated() && (vault.Internal_GetProviderType() == TProviderType.eGitLibProviderType) &&
                        address.StartsWith(vault.GetRepositoryAddress(), StringComparison.OrdinalIgnoreCase))

                    {
                        if(filter == null || filter(vault))
                        {
                            return vault;
                        }
                    }
                }
            }

            return null;
        }

        public override void LoadFromIni()
        {
            base.LoadFromIni(IOptionsManagerHelper.GetOptionsReader(IClientHelper.GetOptionsManager(GlobalVars.Client), ServerName, string.Empty),
                             ProviderTypeId);
        }

        public override void SaveToIni()
        {
            base.SaveToIni(IOptionsManagerHelper.GetOptionsWriter(IClientHelper.GetOptionsManager(GlobalVars.Client), ServerName), ProviderTypeId);
        }

        protected override IVcsDesignVault CreateDesignVault()
        {
            return vaultFactory.Create();
        }

        /// <summary>
        /// These explicit interface members only forward to the base implementations.
        /// </summary>
        IVcsDesignVault IGitPreferences.AddDesignVault()
        {
            return base.AddDesignVault();
        }

        IVcsDesignVault IGitPreferences.GetDesignVault(int index)
        {
            return base.GetDesignVault(index);
        }

        int IGitPreferences.DesignVaultCount()
        {
            return base.DesignVaultCount();
        }

        void IGitPreferences.ClearDesignVaults()
        {
            base.ClearDesignVaults();
        }
    }
}
