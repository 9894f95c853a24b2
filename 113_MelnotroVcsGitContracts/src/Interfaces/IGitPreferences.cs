/*
 * Design vault list reached by index or address, where an overload also applies a filter; vaults
 * can be added, counted and cleared.
 */
using System;
using DXP;

namespace Melnotro.Vcs.Git.Contracts.Interfaces
{
    public interface IGitPreferences
    {
        IVcsDesignVault AddDesignVault();
        void SaveToIni();
        IVcsDesignVault GetDesignVault(int index);
        IVcsDesignVault GetDesignVaultByAddress(string address);
        IVcsDesignVault GetDesignVaultByAddress(string address,Func<IVcsDesignVault, bool> filter);
        int DesignVaultCount();
        void ClearDesignVaults();
    }
}
