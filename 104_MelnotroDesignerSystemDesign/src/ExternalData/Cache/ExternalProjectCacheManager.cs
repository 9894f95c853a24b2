/*
 * Refreshes the cached data of external projects held in a shared ExternalProjectCacheList, and is
 * exported through MEF as the IExternalProjectCacheManager. Each source path is resolved against a
 * base path, then compiled, rebuilt into a fresh cache and stored.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using RT_Workspace;
using Melnotro.Designer.SystemDesign.Eco.Implementation;
using Melnotro.Designer.SystemDesign.External.Edp;
using Melnotro.Designer.SystemDesign.ExternalData.LocalCache;
using Melnotro.Designer.SystemDesign.ExternalData.SdParser;
using Melnotro.Designer.SystemDesign.ExternalData.SdParser.Entities;
using Melnotro.Designer.SystemDesign.ExternalData.Visitors;
using Melnotro.Designer.SystemDesign.Helpers;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation;

namespace Melnotro.Designer.SystemDesign.ExternalData.Cache
{
    [Export(typeof(IExternalProjectCacheManager))]
    public class ExternalProjectCacheManager : IExternalProjectCacheManager
    {
        public void UpdateProjectCache(string basePath, string sourceProject, ExternalProjectCacheList projectsCache)
        {
            // The old entry is dropped before the project is looked up. A source whose project
            // cannot be opened therefore ends with no cache entry at all, not a stale one.
            projectsCache.Remove(sourceProject);

            var project = EdpHelper.GetProjectByFileName(PathHelper.GetAbsolutePath(basePath, sourceProject));
            if (project == null) return;

            EdpHelper.Compile(project);

            ExternalProjectCache cache = ExternalProjectCacheBuilder.Build(project, sourceProject); 
            projectsCache.AddOrReplace(cache);
        }

        /// <summary>
        /// The document file name serves as the base path for every source, and each source goes
        /// through UpdateProjectCache against the same list.
        /// </summary>
        public void UpdateProjectsCache(string documentFileName, IEnumerable<string> projectSources, ExternalProjectCacheList projectsCache)
        {
            CollectionHelper.Foreach(projectSources, (projectSource) =>
            {
                UpdateProjectCache(documentFileName, projectSource, projectsCache);
            });
        }
    }
}
