/*
 * Supplies a project's document list by parsing the project file at the stored path again on every
 * call, with nothing cached between calls.
 */
using System.Collections.Generic;
using Melnotro.Sch.Data.Project.Project;

namespace Melnotro.Sch.Core.ProjectUtils
{
    public class FileProjectInfoProvider : IProjectInfoProvider
    {
        private string ProjectFilePath { get; }

        public FileProjectInfoProvider(string projectFilePath)
        {
            ProjectFilePath = projectFilePath;
        }

        public List<DocumentInfo> GetDocumentInfoList()
        {
            return PrjPcbReader.Create(ProjectFilePath).GetDocumentsInfoList();
        }
    }
}
