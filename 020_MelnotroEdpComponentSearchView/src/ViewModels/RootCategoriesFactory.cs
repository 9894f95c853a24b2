/*
 * Turns search sources into root CategoryValue entries for a category tree, one per source. The
 * public overloads pick the display name and whether the root ignores search. Unmanaged sources
 * keep their own name and take part in search. Managed ones ignore search and show either their
 * own name (offline server sources) or the shared "All" resource text. The private builder adds a
 * file-name prefix and flags whether a local library belongs to the focused project, using a
 * case-insensitive set of document paths that the batch overload gathers once and shares across
 * sources.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Melnotro.Edp.ComponentSearch.Interfaces;
using Melnotro.Edp.ComponentSearch.Interfaces.SearchSources;
using Melnotro.Edp.ComponentSearch.View.Utils;
using Melnotro.Edp.Search.Common.Interfaces.Dto.Filters;
using DXP;
using RT_ClientServerInterface;
using CategoryValue = Melnotro.Edp.Search.Common.Interfaces.Dto.Filters.CategoryValue;

namespace Melnotro.Edp.ComponentSearch.View.ViewModels
{
    class RootCategoriesFactory
    {
        public static IEnumerable<CategoryValue> Create(IEnumerable<ISearchSource> sources)
        {
            var prjDocPaths = GetProjectDocsPaths();
            // The path set is built once, before the lazy Select runs, so every source reuses it
            // instead of querying the project again.
            return sources.Select(x => Create(x, prjDocPaths));
        }

        public static CategoryValue Create(ISearchSource source, HashSet<string> prjDocPaths = null)
        {
            if (!source.Type.IsManaged())
            {
                return Create(source, ignoreSearch: false, prjDocPaths: prjDocPaths);
            }
            var serverSource = source as IServerSearchSource;
            var customName = serverSource != null && serverSource.IsOffline ? source.Name : Melnotro.Edp.Search.Common.View.Properties.Resources.All;
            return Create(source, ignoreSearch: true, customName: customName, prjDocPaths: prjDocPaths);
        }

        private static CategoryValue Create(ISearchSource source, bool ignoreSearch, string customName = null, 
            HashSet<string> prjDocPaths = null)
        {
            var name = customName ?? source.Name;
            bool isInCurrentProject = false;
            bool isFileBased = false;

            if (source is ILocalLibrarySearchSource local)
            {
                if (source.Type == SearchSourceType.FileName)
                {
                    // Keeps only the text after the last backslash, so path C:\Libs\Parts.IntLib
                    // with name Local gives "Parts.IntLib - Local"; a path with no backslash is
                    // used whole because LastIndexOf returns -1 and Substring starts at 0.
                    name = local.Path.Substring(local.Path.LastIndexOf('\\') + 1) + " - " + name;
                }

                var fullPath = Path.GetFullPath(local.Path);
                // When the caller supplies no shared set, the project is queried again for this
                // single source.
                var lookupDocPaths = prjDocPaths ?? GetProjectDocsPaths();
                // The library path is normalized with GetFullPath before the lookup, and the set
                // ignores case, so casing differences alone do not prevent a match.
                isInCurrentProject = lookupDocPaths?.Contains(fullPath) == true;
            }
            else if (source is IFileBasedSearchSource)
            {
                isFileBased = true;
            }
            
            return new CategoryValue(
                source.Guid,
                source.UniqueId,
                source.Type.ToCategoryType(),
                0,
                name,
                Enumerable.Empty<CategoryValue>(),
                null,
                ignoreSearch,
                isInCurrentProject,
                isFileBased);
        }

        /// <summary>
        /// Returns a case insensitive set of paths pointing to embedded documents in the current project.
        /// </summary>
        private static HashSet<string> GetProjectDocsPaths()
        {
            var paths = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            
            var project = GlobalVars.DXPWorkSpace?.DM_FocusedProject();
            
            if (project != null)
            {
                // An exception while walking the project's documents is swallowed and keeps
                // whatever paths were added before it; with no focused project the set stays
                // empty, so no source is marked as in the project.
                try
                {
                    for (var i = 0; i < project.DM_LogicalDocumentCount(); i += 1)
                    {
                        var path = project.DM_LogicalDocuments(i)?.DM_FullPath();
                        if (!string.IsNullOrWhiteSpace(path))
                        {
                            paths.Add(path);
                        }
                    }
                }
                catch (Exception)
                {
                    //Mute any error with the project.
                }
            }
            
            return paths;
        }
    }
}
