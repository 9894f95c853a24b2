/*
 * Column view model for one drill span of a stack. It keeps a header and a symmetric-overlap flag
 * in step with its source span. Aggregated stackup messages for its own document trigger
 * UpdateFromSource, whose core step reads the span's AutoName and checks for overlap with the
 * stack's symmetric master span. Validation is routed to the document's annotations for that span
 * through ExternalValidationTarget and ExternalValidateCore.
 */
using System.Linq;
using Melnotro.Infrastructure.Validation;
using Melnotro.LayerStackManager.Messages;

namespace Melnotro.LayerStackManager.UI.ViewModels
{
    public class DrillSpanColumnViewModel : DrillSpanColumnViewModelBase
    {
        private string header;
        private bool isSymmetricOverlapped;

        public DrillSpanColumnViewModel(DocumentViewChildViewModelBase parentViewModel, IDrillSpan drillSpan)
            : base(parentViewModel, DrillSpanColumnType.DrillSpan)
        {
            SourceDrillSpan = drillSpan;
            // Links validation of this column to the source drill span; ExternalValidateCore then
            // supplies the document's annotations for it.
            ValidationManager.ExternalValidationTarget = drillSpan;
        }


        private IDrillSpan SourceDrillSpan { get; }

        public DrillSpanId DrillSpanId
        {
            get { return SourceDrillSpan.DrillSpanId; }
        }

        public override string Header
        {
            get { return header; }
            protected set { SetAndNotify(ref header, value); }
        }

        public bool IsSymmetricOverlapped
        {
            get { return isSymmetricOverlapped; }
            protected set { SetAndNotify(ref isSymmetricOverlapped, value); }
        }


        protected override void SubscribeMessenger()
        {
            base.SubscribeMessenger();

            Messenger.Register<StackupDocumentAggregatedMessage>(this, OnStackupDocumentAggregatedMessage);
        }

        protected override void UnsubscribeMessenger()
        {
            base.UnsubscribeMessenger();

            Messenger.Unregister<StackupDocumentAggregatedMessage>(this, OnStackupDocumentAggregatedMessage);
        }

        private void OnStackupDocumentAggregatedMessage(StackupDocumentAggregatedMessage message)
        {
            if (message.DocumentId != Document.DocumentId)
            {
                return;
            }

            // A stack, layer or drill span change, or a StackupChangedMessage inside the
            // aggregate, can alter the span's name or its symmetry, so each of them triggers a
            // refresh.
            if (message.HasStackMessages || message.HasLayerMessages || message.HasDrillSpanMessages ||
                message.GetMessages<StackupChangedMessage>().Any())
            {
                UpdateFromSource();
            }
        }

        /// <summary>
        /// False once the stackup no longer resolves this span's id, for example after the span was
        /// deleted while this column still exists.
        /// </summary>
        private bool IsValidSourceObject()
        {
            return Document.Stackup.GetDrillSpan(SourceDrillSpan.DrillSpanId) != null;
        }

        protected override void UpdateFromSourceCore(bool initializing)
        {
            base.UpdateFromSourceCore(initializing);

            // When the span is gone, Header and IsSymmetricOverlapped keep their last values
            // instead of being read from a detached span.
            if (!IsValidSourceObject())
            {
                return;
            }

            Header = SourceDrillSpan.AutoName;
            IsSymmetricOverlapped = SourceDrillSpan.IsSymmetric && IsSymmetricLayerSpanOverlapped();
        }

        /// <summary>
        /// Finds the stack by the stack id stored in the span's DrillSpanId and asks it whether the
        /// span overlaps its symmetric master span; a missing stack counts as no overlap.
        /// </summary>
        private bool IsSymmetricLayerSpanOverlapped()
        {
            var stackInfo = Document.Stackup.GetLayerStackInfo(DrillSpanId.StackId);
            if (stackInfo == null)
            {
                return false;
            }

            var symMasterDrillSpan = stackInfo.GetSymmetricMasterLayerSpan(SourceDrillSpan);
            return stackInfo.AreLayerSpansOverlapped(SourceDrillSpan, symMasterDrillSpan);
        }

        /// <summary>
        /// Builds a result in the document's validation context that holds only the annotations
        /// whose target is this drill span.
        /// </summary>
        protected override IValidationResult ExternalValidateCore()
        {
            return new ValidationResult(Document.ValidationResult.ValidationContext,
                Document.ValidationResult.GetAnnotationsForTarget(SourceDrillSpan));
        }


        /// <summary>
        /// Header can still be null before the first update from source.
        /// </summary>
        public override string ToString()
        {
            return Header;
        }
    }
}
