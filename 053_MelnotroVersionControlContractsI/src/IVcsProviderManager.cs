using System;
using System.Collections.Generic;
using Melnotro.VersionControl.Contracts.Models;
using RT_VcsInterfaces;

namespace Melnotro.VersionControl.Contracts.Interfaces
{
    /// <summary>
    /// Loads version control providers and finds design vaults.
    /// </summary>
    public interface IVcsProviderManager
    {
        /// <summary>
        /// Gets the provider informations.
        /// </summary>
        IEnumerable<NativeProvider> Providers { get; }
        /// <summary>
        /// Providers lists descriptors, while LoadedProviders holds only the instances that
        /// actually loaded.
        /// </summary>
        IEnumerable<IVcsProvider> LoadedProviders { get; }
        int Count { get; }

        /// <summary>
        /// Re-reads options, which can change which providers are enabled.
        /// </summary>
        void ReloadOptions();
        /// <summary>
        /// May return no provider when the type is not loaded.
        /// </summary>
        IVcsProvider GetProviderByType(TProviderType type);

        /// <summary>
        /// Gets the design vault for specified folder.
        /// </summary>
        /// <param name="folderPath">The folder path.</param>
        /// <returns>Design vault where the folder would be saved</returns>
        IVcsDesignVault DesignVaultForFolder(string folderPath);

        /// <summary>
        /// Retrieves the design vault matching the criteria.
        /// </summary>
        /// <param name="criteria">The criteria to test against the design vault (item returned on true).</param>
        /// <returns>The matching design vault</returns>
        IVcsDesignVault GetDesignVault(Func<IVcsDesignVault, bool> criteria);
    }
}
