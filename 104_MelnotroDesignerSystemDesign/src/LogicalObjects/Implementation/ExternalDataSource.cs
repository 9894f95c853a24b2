/*
 * Plain holder for where externally sourced data comes from: a source type plus project, revision
 * and board file identifiers, all freely settable.
 */
using Rt_SystemDesign;

namespace Melnotro.Designer.SystemDesign.LogicalObjects.Implementation
{
    public class ExternalDataSource
    {
        public ExternalDataSource()
        {
        }

        public SourceType SourceType { get; set; }
        public string SourceProject { get; set; }
        public string ProjectGuid { get; set; }
        public string ProjectName { get; set; }
        public string RevisionGuid { get; set; }
        public string RevisionName { get; set; }
        public string BoardFileName { get; set; }

        /// <summary>
        /// Copies all seven properties from source; strings end up shared rather than duplicated,
        /// which is harmless because they are immutable.
        /// </summary>
        public void Assign(ExternalDataSource source)
        {
            SourceType = source.SourceType;
            SourceProject = source.SourceProject;
            ProjectGuid = source.ProjectGuid;
            ProjectName = source.ProjectName;
            RevisionGuid = source.RevisionGuid;
            RevisionName = source.RevisionName;
            BoardFileName = source.BoardFileName;
        }
    }
}
