using Melnotro.Designer.SystemDesign.ExternalData.Cache;
// Interface of ExternalProjectCacheManager.
using Melnotro.Designer.SystemDesign.Eco.Implementation;
using Melnotro.Designer.SystemDesign.External.Edp;
using Melnotro.Designer.SystemDesign.ExternalData.LocalCache;
using Melnotro.Designer.SystemDesign.ExternalData.SdParser.Entities;
using Melnotro.Designer.SystemDesign.ExternalData.SdParser;
using Melnotro.Designer.SystemDesign.ExternalData.Visitors;
using Melnotro.Designer.SystemDesign.Helpers;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation;
using RT_Workspace;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Melnotro.Designer.SystemDesign.ExternalData.LocalCache
{
    public interface IExternalProjectCacheManager
    {
        void UpdateProjectCache(string basePath, string sourceProject, ExternalProjectCacheList projectsCache);
        void UpdateProjectsCache(string documentFileName, IEnumerable<string> projectSources, ExternalProjectCacheList projectsCache);
    }
}
