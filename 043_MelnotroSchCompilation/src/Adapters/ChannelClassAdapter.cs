/*
 * Groups physical documents into a channel class. Each document is added under a caller-given name
 * through the base AddMember. The class reports the channel-class kind, and its long descriptor
 * wraps the base descriptor as "Channel Class [<base>]".
 */
#region Usings
using NextCore.Annotations;
using RT_Workspace;
using Melnotro.Sch.SignalCreator.Model;
#endregion

namespace Melnotro.Sch.Compilation.Adapters
{
    public class ChannelClassAdapter : ObjectClassAdapter, IChannelClass
    {
        public ChannelClassAdapter(Layer3Id id, [NotNull] string name, DocumentFlattenedAdapter ownerDocument) : base(id, name, ownerDocument)
        {
        }

        internal override IDMObjectType ObjectType()
        {
            return IDMObjectType.eChannelClass;
        }

        /// <summary>
        /// The name is stored with the member by AddMember and is not taken from the document
        /// itself.
        /// </summary>
        public void AddDocumentPhysical(DocumentPhysicalAdapter docPhysical, string docPhysicalName)
        {
            AddMember(docPhysical, docPhysicalName);
        }

        public override TWorkspaceObjectId DM_ObjectKind()
        {
            return TWorkspaceObjectId.eChannelClass;
        }

        public override string DM_LongDescriptorString()
        {
            return "Channel Class [" + base.DM_LongDescriptorString() + "]";
        }
    }
}
