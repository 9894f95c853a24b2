/*
 * Immutable pairing of a vault item revision with its component details, handed out through
 * IRevisionInfo.
 */
using Melnotro.Edp.PartSearch.Engine.Interfaces.EdpInteraction.ComponentPlacement;
using Melnotro.Sdk.DxpAppServer;

namespace Melnotro.Edp.PartSearch.Plugin.EdpInteraction
{
    public class RevisionInfo : IRevisionInfo
    {
        private VaultItemRevision lastRevision;

        public RevisionInfo(VaultItemRevision lastRevision, Melnotro.Edp.Interfaces.ComponentService.Data.ComponentDetails lastRevisionDetails)
        {
            this.lastRevision = lastRevision;
            LastRevisionDetails = lastRevisionDetails;
        }

        public Melnotro.Edp.Interfaces.ComponentService.Data.ComponentDetails LastRevisionDetails { get; }

        /// <summary>
        /// The revision is exposed only as object, so consumers must cast it back to
        /// VaultItemRevision to use its members.
        /// </summary>
        public object LastRevision => lastRevision;
    }
}
