/*
 * Carries project-copy settings; RemoveGraphicalParts is true unless set otherwise.
 */
namespace Melnotro.Sch.Core.ProjectUtils
{
    public class ProjectCopyOptions
    {
        public bool RemoveGraphicalParts { get; set; } = true;
    }
}
