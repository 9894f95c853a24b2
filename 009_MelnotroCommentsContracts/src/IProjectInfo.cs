/*
 * Identifies a project by its managed project GUID and server GUID, plus a sharing flag.
 */
namespace Melnotro.Comments.Contracts
{
    public interface IProjectInfo
    {
        string ManagedProjectGUID { get; }

        string ServerGUID { get; }

        bool IsSharedWithMe { get; }
    }
}
