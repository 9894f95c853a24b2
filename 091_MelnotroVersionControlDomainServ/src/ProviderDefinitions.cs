/*
 * Builds one ProviderMetadata entry per TProviderType value by combining the shared Consts tables
 * with the three static tables below, and answers lookups by type, by id or by DLL file name. The
 * id and file-name lookups fall back to the native provider entry instead of returning null.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using Melnotro.VersionControl.Contracts.Interfaces;
using Melnotro.VersionControl.Contracts.Models;
using RT_VcsInterfaces;

namespace Melnotro.VersionControl.DomainServices
{
    public class ProviderDefinitions : IProviderDefinitions
    {
        /// <summary>
        /// Filled once in the constructor, with one entry per enum value in the order
        /// Enum.GetValues returns them.
        /// </summary>
        public IList<ProviderMetadata> ProvidersMetadata { get; private set; } = new List<ProviderMetadata>();
        public ProviderDefinitions()
        {
            // Each enum value must be a key in all six tables; if a value is missing from any of
            // them, the indexer throws KeyNotFoundException and the constructor fails.
            foreach (TProviderType type in Enum.GetValues(typeof(TProviderType)))
            {
                ProviderMetadata providerMetadata;
                providerMetadata = new ProviderMetadata(type, Consts.cVCSProviderTypeIDs[type], Consts.cVCSProviderTypeCaptions[type],
                    Consts.cVCSProviderTypeDefaultEnabled[type], CVCSProviderTypeFileNames[type], CVCSProviderTypeFolders[type], CVCSProviderTypeStoreOption[type]);
                ProvidersMetadata.Add(providerMetadata);
            }
        }

        public ProviderMetadata GetProviderByType(TProviderType type)
        {
            return ProvidersMetadata.FirstOrDefault(x => x.ProviderType == type);
        }

        public ProviderMetadata GetProviderByName(string name)
        {
            // Ids are compared ignoring case. An unknown or null name falls back to the native
            // entry, and First throws only if that entry is absent.
            var result = ProvidersMetadata.FirstOrDefault(x => string.Equals(x.Id, name, StringComparison.OrdinalIgnoreCase));
            if (result == null)
            {
                //Return builtIn provider
                result = ProvidersMetadata.First(x => x.ProviderType == TProviderType.ptNativeProvider);
            }
            return result;
        }

        public ProviderMetadata GetProviderByFileName(string name)
        {
            // Only the file part is compared, so a full path such as C:\Tools\Vcs_Git.dll matches
            // the ptGitRepository entry through its default name Vcs_Git.dll.
            string shortName = Path.GetFileName(name);
            var result = ProvidersMetadata.FirstOrDefault(x => string.Equals(x.DefaultFileName, shortName, StringComparison.OrdinalIgnoreCase));
            if (result == null)
            {
                //Return builtIn provider
                result = ProvidersMetadata.First(x => x.ProviderType == TProviderType.ptNativeProvider);
            }
            return result;
        }

        /// <summary>
        /// DLL name per type, used by GetProviderByFileName; types without their own DLL map to an
        /// empty name.
        /// </summary>
        public static readonly IReadOnlyDictionary<TProviderType, string> CVCSProviderTypeFileNames = new ReadOnlyDictionary<TProviderType, string>(
        new Dictionary<TProviderType, String>()
        {
                { TProviderType.ptNativeProvider , "" },
                { TProviderType.ptLANNative , "" },
                { TProviderType.ptSVNRepository , "Vcs_SVN_Unicode.dll"},
                { TProviderType.ptSVNControl , "" },
                { TProviderType.ptSVNWorkingCopy , ""},
                { TProviderType.ptGitRepository , "Vcs_Git.dll" },
                { TProviderType.ptCVS , "" }
        });

        /// <summary>
        /// Folder name per type; empty where the type has none.
        /// </summary>
        public static readonly IReadOnlyDictionary<TProviderType, string> CVCSProviderTypeFolders = new ReadOnlyDictionary<TProviderType, string>(
        new Dictionary<TProviderType, String>()
        {
                { TProviderType.ptNativeProvider , "" },
                { TProviderType.ptLANNative , "" },
                { TProviderType.ptSVNRepository , ".svn"},
                { TProviderType.ptSVNControl , "" },
                { TProviderType.ptSVNWorkingCopy , ""},
                { TProviderType.ptGitRepository , ".git"},
                { TProviderType.ptCVS , "" }
        });

        /// <summary>
        /// Option-name prefix per type. ProviderLoader appends an index to it, so Git entries are
        /// read from gitRepoName0, gitRepoName1 and so on.
        /// </summary>
        public static readonly IReadOnlyDictionary<TProviderType, string> CVCSProviderTypeStoreOption = new ReadOnlyDictionary<TProviderType, string>(
        new Dictionary<TProviderType, String>()
        {
                { TProviderType.ptNativeProvider , "" },
                { TProviderType.ptLANNative , "" },
                { TProviderType.ptSVNRepository , "SVNRepoName"},
                { TProviderType.ptSVNControl , "" },
                { TProviderType.ptSVNWorkingCopy , ""},
                { TProviderType.ptGitRepository , "gitRepoName"},
                { TProviderType.ptCVS , "" }
        });

    }
}
