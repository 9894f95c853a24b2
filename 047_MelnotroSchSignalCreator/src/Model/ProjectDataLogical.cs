using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Core.ProjectUtils;

namespace Melnotro.Sch.SignalCreator.Model
{
    /// <summary>
    /// The logical view of one schematic: a one-sheet project over a copy of the sheet, sharing the
    /// owner, options and harness definitions of the project it comes from.
    /// </summary>
    public class ProjectDataLogical : ProjectData
    {
        public ProjectDataLogical(SchematicData schematic, ProjectData project)
            : base(project.IdGenerator, schematic, project.Owner, project.ProjectFilePath, project.HarnessDefinitions,
                project.GetOptions(), project.SpecialStringResolver, new ProjectCopyOptions())
        {
        }
    }
}
