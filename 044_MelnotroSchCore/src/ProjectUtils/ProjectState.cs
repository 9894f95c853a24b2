/*
 * Lists the lifecycle states of a project, from created through loading and completed to disposed.
 */
namespace Melnotro.Sch.Core.ProjectUtils
{
    public enum ProjectState
    {
        eCreated,
        eLoading,
        eCompleted,
        eDisposed
    }
}
