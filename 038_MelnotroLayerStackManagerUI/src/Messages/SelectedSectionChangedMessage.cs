/*
 * Defines the messages sent over the messaging infrastructure when UI selection or state changes.
 * Each message passes its sender to MessageBase and holds get-only values set once in its
 * constructor. Most also carry the id of the document they refer to, plus the id of the newly
 * selected item, which is nullable and so may be absent.
 */
using System;
using Melnotro.Infrastructure.Messaging;
using Melnotro.LayerStackManager.Abstractions;

namespace Melnotro.LayerStackManager.UI.Messages
{
    /// <summary>
    /// A section is named by a nullable BranchSectionId; DocumentId tells receivers which open
    /// document the change belongs to.
    /// </summary>
    public class SelectedSectionChangedMessage : MessageBase
    {
        public SelectedSectionChangedMessage(object sender, Guid documentId, BranchSectionId? selectedSectionId)
            : base(sender)
        {
            DocumentId = documentId;
            SelectedSectionId = selectedSectionId;
        }

        public Guid DocumentId { get; }

        public BranchSectionId? SelectedSectionId { get; }
    }

    /// <summary>
    /// Names the document that became active and carries no selection payload.
    /// </summary>
    public class ActiveDocumentChanged : MessageBase
    {
        public ActiveDocumentChanged(object sender, Guid documentId)
            : base(sender)
        {
            DocumentId = documentId;
        }

        public Guid DocumentId { get; }
    }

    /// <summary>
    /// Carries nothing but its sender, so receivers learn only that an update was requested and by
    /// whom.
    /// </summary>
    public class ForceUpdateMessage : MessageBase
    {
        public ForceUpdateMessage(object sender)
            : base(sender)
        {
        }
    }

    /// <summary>
    /// Carries the grid row itself rather than an id, and has no document id.
    /// </summary>
    public class LayerRowUpdatedFromSourceMessage : MessageBase
    {
        public LayerRowUpdatedFromSourceMessage(object sender, Melnotro.LayerStackManager.UI.Controls.Implementation.LayerGridRow layerGridRow)
            : base(sender)
        {
            LayerGridRow = layerGridRow;
        }

        public Melnotro.LayerStackManager.UI.Controls.Implementation.LayerGridRow LayerGridRow { get; }
    }

    /// <summary>
    /// Identifies the selected document part by a string view id, unlike the typed ids used by the
    /// other selection messages.
    /// </summary>
    public class SelectedDocumentPartChangedMessage : MessageBase
    {
        public SelectedDocumentPartChangedMessage(object sender, Guid documentId, string selectedDocumentPartViewId)
            : base(sender)
        {
            DocumentId = documentId;
            SelectedDocumentPartViewId = selectedDocumentPartViewId;
        }

        public Guid DocumentId { get; }

        public string SelectedDocumentPartViewId { get; }
    }

    /// <summary>
    /// The drill span, via span, transmission line and layer messages follow one pattern: the
    /// document id plus a nullable typed id for the new selection.
    /// </summary>
    public class SelectedDrillSpanChangedMessage : MessageBase
    {
        public SelectedDrillSpanChangedMessage(object sender, Guid documentId, DrillSpanId? selectedDrillSpanId)
            : base(sender)
        {
            DocumentId = documentId;
            SelectedDrillSpanId = selectedDrillSpanId;
        }

        public Guid DocumentId { get; }

        public DrillSpanId? SelectedDrillSpanId { get; }
    }

    public class SelectedViaSpanChangedMessage : MessageBase
    {
        public SelectedViaSpanChangedMessage(object sender, Guid documentId, ViaSpanId? selectedViaSpanId)
            : base(sender)
        {
            DocumentId = documentId;
            SelectedViaSpanId = selectedViaSpanId;
        }

        public Guid DocumentId { get; }

        public ViaSpanId? SelectedViaSpanId { get; }
    }

    public class SelectedTransmissionLineChangedMessage : MessageBase
    {
        public SelectedTransmissionLineChangedMessage(object sender, Guid documentId, TransmissionLineId? selectedTransmissionLineId)
            : base(sender)
        {
            DocumentId = documentId;
            SelectedTransmissionLineId = selectedTransmissionLineId;
        }

        public Guid DocumentId { get; }

        public TransmissionLineId? SelectedTransmissionLineId { get; }
    }

    /// <summary>
    /// Impedance profiles and stacks are identified by plain nullable Guids rather than typed ids.
    /// </summary>
    public class SelectedImpedanceProfileChangedMessage : MessageBase
    {
        public SelectedImpedanceProfileChangedMessage(object sender, Guid documentId, Guid? selectedImpedanceProfileId)
            : base(sender)
        {
            DocumentId = documentId;
            SelectedImpedanceProfileId = selectedImpedanceProfileId;
        }

        public Guid DocumentId { get; }

        public Guid? SelectedImpedanceProfileId { get; }
    }

    public class SelectedLayerChangedMessage : MessageBase
    {
        public SelectedLayerChangedMessage(object sender, Guid documentId, LayerId? selectedLayerId)
            : base(sender)
        {
            DocumentId = documentId;
            SelectedLayerId = selectedLayerId;
        }

        public Guid DocumentId { get; }

        public LayerId? SelectedLayerId { get; }
    }

    public class SelectedStackChangedMessage : MessageBase
    {
        public SelectedStackChangedMessage(object sender, Guid documentId, Guid? selectedStackId)
            : base(sender)
        {
            DocumentId = documentId;
            SelectedStackId = selectedStackId;
        }

        public Guid DocumentId { get; }

        public Guid? SelectedStackId { get; }
    }
}
