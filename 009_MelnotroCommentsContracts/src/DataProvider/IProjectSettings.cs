/*
 * For a given project, returns the comment service URL, the session id, the IDS service URL and
 * the projects service URL, each as a string.
 */
namespace Melnotro.Comments.Contracts.DataProvider
{
    using Services;

    public interface IProjectSettings
    {
        string GetCommentServiceUrl(IProjectInfo project);
        string GetSessionId(IProjectInfo project);
        string GetIDSServiceUrl(IProjectInfo projectInfo);
        string GetProjectsServiceUrl(IProjectInfo projectInfo);
    } 
}
