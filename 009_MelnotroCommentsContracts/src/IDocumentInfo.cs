/*
 * Identifies a document by its unique id and the project that owns it.
 */
namespace Melnotro.Comments.Contracts
{
    public interface IDocumentInfo
    {
        string DocumentUniqueId { get; }

        IProjectInfo Project { get; }
    }
}
