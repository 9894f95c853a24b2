#region Using

using System;
using System.Linq;
using Melnotro.ExtensibleLibraries;
using Melnotro.Infrastructure.Validation;
using Melnotro.LayerStackManager.Messages;

#endregion

namespace Melnotro.LayerStackManager.UI.ViewModels
{
    // Left out: ViaSpanColumnType is built from ViewModels/ViaSpanColumnType.cs (the members the code uses).
#if VIA_SPAN_COLUMN_TYPE_COPY
    public enum ViaSpanColumnType
    {
        /// <summary>
        /// ViaSpanColumnViewModel always uses ViaSpan; the members after it take 1 to 5 in order,
        /// so reordering them changes their numeric values.
        /// </summary>
        ViaSpan = 0,
        FromLayer, 
        ToLayer,
        Length,
        InnerHoleDiameter,
        OuterHoleDiameter,
    }
#endif

    /// <summary>
    /// A base class for view models representing a column within the via spans grid.
    /// </summary>
    public abstract class ViaSpanColumnViewModelBase : DocumentViewChildViewModelBase
    {
        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ViaSpanColumnViewModelBase"/> class.
        /// </summary>
        /// <param name="parentViewModel">An instance of <see cref="DocumentViewChildViewModelBase"/>
        /// representing the parent view model.</param>
        /// <param name="columnType">An instance of <see cref="ViaSpanColumnType"/> that specifies the column type.</param>
        public ViaSpanColumnViewModelBase(
            DocumentViewChildViewModelBase parentViewModel, 
            ViaSpanColumnType columnType)
            : base(parentViewModel)
        {
            ColumnType = columnType;
        }

        #endregion


        #region Properties

        /// <summary>
        /// Gets the column type.
        /// </summary>
        public ViaSpanColumnType ColumnType { get; }

        /// <summary>
        /// Gets the header of the column.
        /// </summary>
        public abstract String Header { get; protected set; }
        
        #endregion
    }

    /// <summary>
    /// Represents a column in the via spans grid giving access to the characteritics (property) of the bound
    /// via span.
    /// </summary>
    public class ViaSpanColumnViewModel : ViaSpanColumnViewModelBase
    {
        #region Constants and Fields
        private String header;
        private Boolean isSymmetricOverlapped;
        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ViaSpanColumnViewModel"/> class.
        /// </summary>
        /// <param name="parentViewModel">An instance of <see cref="DocumentViewChildViewModelBase"/>
        /// representing the parent view model.</param>
        /// <param name="viaSpan">An instance of <see cref="IViaSpan"/> that specifies the table column.</param>
        public ViaSpanColumnViewModel(
            DocumentViewChildViewModelBase parentViewModel, 
            IViaSpan viaSpan)
            : base(parentViewModel, ViaSpanColumnType.ViaSpan)
        {
            SourceViaSpan = viaSpan;
            // Validation targets the same via span whose annotations ExternalValidateCore reads
            // back.
            ValidationManager.ExternalValidationTarget = viaSpan;
        }

        #endregion


        #region Properties

        /// <summary>
        /// The original object is kept; IsValidSourceObject checks by its id whether the stackup
        /// still holds it.
        /// </summary>
        private IViaSpan SourceViaSpan { get; }

        /// <summary>
        /// Gets via span identifier.
        /// </summary>
        public ViaSpanId ViaSpanId => SourceViaSpan.ViaSpanId;

        /// <summary>
        /// Gets the header of the column.
        /// </summary>
        public override String Header
        {
            get { return header; }
            protected set { SetAndNotify(ref header, value); }
        }

        /// <summary>
        /// True only for a symmetric via span that overlaps its symmetric master span; recomputed
        /// on each update from the source.
        /// </summary>
        public Boolean IsSymmetricOverlapped
        {
            get { return isSymmetricOverlapped; }
            protected set { SetAndNotify(ref isSymmetricOverlapped, value); }
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Subscribes to the messenger messages the view model is associated with.
        /// </summary>
        /// <remarks>
        /// To avoid multiple subscriptions called by re-subscription, it is recommended to override
        /// <see cref="UnsubscribeMessenger"/> and add an unsubscribe statement for each subscribed message.
        /// </remarks>
        protected override void SubscribeMessenger()
        {
            base.SubscribeMessenger();

            // Subscribe to stackup document changes
            Messenger.Register<StackupDocumentAggregatedMessage>(this, OnStackupDocumentAggregatedMessage);
        }

        /// <summary>
        /// Unsubscribes from the messenger messages the view model is associated with.
        /// </summary>
        protected override void UnsubscribeMessenger()
        {
            base.UnsubscribeMessenger();

            // Must name the same handler passed to Register, or the registration is not removed.
            Messenger.Unregister<StackupDocumentAggregatedMessage>(this, OnStackupDocumentAggregatedMessage);
        }

        private void OnStackupDocumentAggregatedMessage(StackupDocumentAggregatedMessage message)
        {
            // Several documents share the messenger, so messages for other documents are ignored.
            if (message.DocumentId != Document.DocumentId)
                return;

            // Refreshes only for stack, layer, via span or stackup changes; other aggregated
            // messages leave the column as it is.
            if (message.HasStackMessages || message.HasLayerMessages || message.HasViaSpanMessages ||
                message.GetMessages<StackupChangedMessage>().Any())
            {
                UpdateFromSource();
            }
        }

        /// <summary>
        /// The via span may have been removed from the stackup while this column still exists.
        /// </summary>
        private Boolean IsValidSourceObject() => Document.Stackup.GetViaSpan(SourceViaSpan.ViaSpanId) != null;

        /// <summary>
        /// Updates the view-model from the source object.
        /// </summary>
        /// <param name="initializing">Whether the method is called during initialization phase.</param>
        protected override void UpdateFromSourceCore(Boolean initializing)
        {
            base.UpdateFromSourceCore(initializing);

            // The base update still runs, but for a removed via span Header and
            // IsSymmetricOverlapped keep their last values instead of being cleared.
            if (!IsValidSourceObject())
                return;

            Header = SourceViaSpan.AutoName;
            // The && short-circuits, so the master span lookup runs only for symmetric via spans.
            IsSymmetricOverlapped = SourceViaSpan.IsSymmetric && IsSymmetricLayerSpanOverlapped();
        }


        /// <summary>
        /// Determines whether the specified symmetric master-slave via span are overlapped.
        /// </summary>
        private Boolean IsSymmetricLayerSpanOverlapped() 
            => Document.Stackup.GetLayerStackInfo(ViaSpanId.StackId)
                   .AreLayerSpansOverlapped(
                       SourceViaSpan,
                       Document.Stackup.GetLayerStackInfo(ViaSpanId.StackId)
                           .GetSymmetricMasterLayerSpan(SourceViaSpan));

        /// <summary>
        /// Gets the validation result.
        /// </summary>
        /// <returns>
        /// The validation result
        /// </returns>
        protected override IValidationResult ExternalValidateCore()
        {
            // Uses the document's existing validation result; nothing is validated again here.
            var msgs = Document.ValidationResult.GetAnnotationsForTarget(SourceViaSpan);
            var ctx = Document.ValidationResult.ValidationContext;
            return new ValidationResult(ctx, msgs);
        }
        
        /// <summary>
        /// Returns a string representation of this object.
        /// </summary>
        /// <returns>A <see cref="String"/> containing the display name of the underlying board via span.</returns>
        public override String ToString()
        {
            // Returns null until UpdateFromSourceCore has run with a via span that is still in the
            // stackup.
            return this.Header;
        }
        #endregion
    }
}
