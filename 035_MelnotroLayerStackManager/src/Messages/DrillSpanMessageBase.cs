/*
 * Abstract base that stores a read-only DrillSpanId beside the sender and document id handed to
 * DocumentMessageBase. The id is set once in the constructor and cannot change afterward.
 */
using System;
using Melnotro.LayerStackManager.Abstractions;

namespace Melnotro.LayerStackManager.Messages
{
    public abstract class DrillSpanMessageBase : DocumentMessageBase
    {
        public DrillSpanMessageBase(object sender, Guid documentId, DrillSpanId drillSpanId) : base(sender, documentId)
        {
            DrillSpanId = drillSpanId;
        }

        #region Public Properties

        public DrillSpanId DrillSpanId { get; }

        #endregion
    }
}
