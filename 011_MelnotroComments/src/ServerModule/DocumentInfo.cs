/*
 * Identifies a document by its unique id and keeps the project it belongs to. Equality and hashing
 * use only the id, so two instances for the same document match even if their Project values
 * differ.
 */
using Melnotro.Comments.Contracts;
using Melnotro.Comments.Helpers;

namespace Melnotro.Comments.ServerModule
{
    public class DocumentInfo : IDocumentInfo
    {
        public DocumentInfo(string documentUniqueId, IProjectInfo project)
        {
            DocumentUniqueId = documentUniqueId;
            Project = project;
        }

        public string DocumentUniqueId { get; }

        public IProjectInfo Project { get; }

        public override bool Equals(object obj)
        {
            if (obj == this)
                return true;

            if (obj == null || !GetType().Equals(obj.GetType()))
                return false;

            var valueData = (DocumentInfo)obj;
            // Same runtime type and a non-empty id matched with SameText. Two distinct instances
            // with a null or empty id are never equal.
            return !string.IsNullOrEmpty(valueData.DocumentUniqueId) && valueData.DocumentUniqueId.SameText(DocumentUniqueId);
        }

        public override int GetHashCode() => Helper.GetHashCode(DocumentUniqueId);
    }
}
