/*
 * Supplies project info for a lone document: the list always holds exactly one DocumentInfo for
 * the path given at construction, built with false as its second argument.
 */
using System.Collections.Generic;
using Melnotro.Sch.Data.Project.Project;

namespace Melnotro.Sch.Core.ProjectUtils
{
    public class ProjectInfoProviderForOneDocument : IProjectInfoProvider
    {
        private readonly string documentFilePath;

        public ProjectInfoProviderForOneDocument(string documentFilePath)
        {
            this.documentFilePath = documentFilePath;
        }
        
        public List<DocumentInfo> GetDocumentInfoList()
        {
            return new List<DocumentInfo>() { new DocumentInfo(documentFilePath, false) };
        }
    }
}
