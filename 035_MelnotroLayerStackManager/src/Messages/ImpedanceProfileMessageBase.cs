/*
 * Abstract base that keeps a read-only impedance profile Guid next to the sender and document id
 * given to DocumentMessageBase. The id is fixed at construction, and nothing here rejects
 * Guid.Empty.
 */
using System;
using Melnotro.LayerStackManager.Abstractions;

namespace Melnotro.LayerStackManager.Messages
{
    public abstract class ImpedanceProfileMessageBase : DocumentMessageBase
    {
        public ImpedanceProfileMessageBase(object sender, Guid documentId, Guid impedanceProfileId)
            : base(sender, documentId)
        {
            ImpedanceProfileId = impedanceProfileId;
        }

        #region Public Properties

        public Guid ImpedanceProfileId { get; }

        #endregion
    }
}
