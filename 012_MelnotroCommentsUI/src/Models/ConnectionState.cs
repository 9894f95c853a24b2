/*
 * Names the login, workspace and project connection states the UI distinguishes.
 */
namespace Melnotro.Comments.UI.Models
{
    public enum ConnectionState
    {
        NoLoggedIn,
        NoWorkspace,
        NotConnectionToWorkspace,
        Connected,
        LocalProject,
        NoProjectSelected
    }
}
