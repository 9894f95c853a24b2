/*
 * Two messages about a document's features. The first names only the document whose feature set
 * changed. The second also carries the feature lists from before and after a toggle, so receivers
 * can compare them.
 */
using Melnotro.Infrastructure.Features;
using Melnotro.Infrastructure.Messaging;
using System;
using System.Collections.Generic;

namespace Melnotro.LayerStackManager.Messages
{
    public class DocumentFeatureSetChangedMessage : DocumentMessageBase
    {
        public DocumentFeatureSetChangedMessage(object sender, Guid documentId) : base(sender, documentId)
        {
        }
    }

    public class FeaturesToggledMessage : DocumentMessageBase
    {
        public IReadOnlyList<IFeatureDescriptor> OldFeatureSet { get; }

        public IReadOnlyList<IFeatureDescriptor> NewFeatureSet { get; }

        /// <summary>
        /// Stores both list references exactly as given, without copying them or checking them for
        /// null.
        /// </summary>
        public FeaturesToggledMessage(object sender, Guid documentId, IReadOnlyList<IFeatureDescriptor> oldFeatureSet, IReadOnlyList<IFeatureDescriptor> newFeatureSet) : base(sender, documentId) 
        {
            OldFeatureSet = oldFeatureSet;
            NewFeatureSet = newFeatureSet;
        }
    }
}
