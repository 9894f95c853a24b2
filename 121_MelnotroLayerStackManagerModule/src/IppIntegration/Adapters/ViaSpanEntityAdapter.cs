using System;
using Melnotro.ExtensibleLibraries.Wpf;
using Melnotro.Infrastructure;
using Melnotro.Infrastructure.UndoRedo;
using Melnotro.Infrastructure.Validation;
using Melnotro.Infrastructure.Wpf.Dialogs;
using Melnotro.LayerStackManager.Integrations;
using Melnotro.LayerStackManager.Integrations.ViaSpan;
using Melnotro.LayerStackManager.LayerSchema;
using Melnotro.LayerStackManager.Module.Properties;
using Melnotro.LayerStackManager.Services;
using Melnotro.LayerStackManager.UI.Messages;
using Melnotro.LayerStackManager.UI.Utils;

namespace Melnotro.LayerStackManager.Module.IppIntegration.Adapters
{
    /// <summary>
    /// Holds the editable fields of one via span for the UI and pushes each change back to the
    /// document's via span editor. Each property setter stores its value and then calls
    /// UpdateViaSpanData. That method skips the push during initialization or when there is no
    /// editor. Otherwise it sends a ForceUpdateMessage and submits the span's full current data
    /// inside an undo-recorded update named after the changed property. Validation results and the
    /// available choices for type, layers and symmetry are plain properties filled in from outside.
    /// </summary>
    public class ViaSpanEntityAdapter : BaseLayerStackEntityAdapter, ILayerStackViaTypesEntity
    {        
        public ViaSpanEntityAdapter() : base(ObjectType.ViaSpan)
        {
        }         

        public IViaSpan SourceViaSpan { get; set; }
        /// <summary>
        /// Builds a new result on every read from the document's current annotations for
        /// SourceViaSpan, so it always reflects the latest validation.
        /// </summary>
        public IValidationResult ViaSpanValidationResults => new ValidationResult(StackupDocument.ValidationResult.ValidationContext,
                                       StackupDocument.ValidationResult.GetAnnotationsForTarget(SourceViaSpan));

        public bool IsViaSpanSelected { get; set; }

        #region ViaSpanEntityAdapter  Properties

        private string name;
        public string Name
        {
            get { return name; }
            set
            {
                name = value;
                UpdateViaSpanData("Name");
            }
        }

        public bool CanEdit { get; set; }

        private ViaSpanType viaType;
        public ViaSpanType ViaType
        {
            get { return this.viaType; }
            set
            {
                this.viaType = value;
                UpdateViaSpanData("ViaType");
            }
        }

        private Guid? startLayerId;
        public Guid? StartLayerId
        {
            get { return this.startLayerId; }
            set
            {
                this.startLayerId = value;
                UpdateViaSpanData("StartLayerId");
            }
        }

        private Guid? stopLayerId;
        public Guid? StopLayerId
        {
            get { return this.stopLayerId; }
            set
            {
                this.stopLayerId = value;
                UpdateViaSpanData("StopLayerId");
            }
        }

        private bool isSymmetric;
        public bool IsSymmetric
        {
            get { return this.isSymmetric; }
            set
            {
                this.isSymmetric = value;
                UpdateViaSpanData("IsSymmetric");
            }
        }

        /// <summary>
        /// Skipped while Initializing is set, so filling the fields during setup does not write
        /// back to the document. The property name feeds both the undo action title and the
        /// transaction context.
        /// </summary>
        private void UpdateViaSpanData(string propertyName)
        {
            if (Initializing || StackupDocument?.DocumentServices?.ViaSpanEditor == null)
                return;

            Messenger?.Send(new ForceUpdateMessage(this));

            UpdateSource(string.Format(Resources.UIAction_ChangeLayerProperty, propertyName),
                () => StackupDocument.DocumentServices.ViaSpanEditor.UpdateViaSpan(GetViaSpanData(), this.SourceViaSpan.ViaSpanId.StackId, IppTransactionContext.CreateFromPropertyChanged(ObjectType.ViaSpan, propertyName)));
        }

        private IViaSpanData GetViaSpanData()
        {
            // Sends every editable field, not just the one that changed; identity and the auto name
            // come from the source span, the custom name from Name.
            ViaSpanData viaSpanDat = new ViaSpanData()
            {
                Id = SourceViaSpan.Id,
                AutoName = SourceViaSpan.AutoName,
                CustomName = Name == SourceViaSpan.AutoName ? SourceViaSpan.CustomName : Name,
                StartLayerId = StartLayerId,
                StopLayerId = StopLayerId,
                Type = ViaType,
                IsSymmetric = IsSymmetric,
            };
            return viaSpanDat;
        }

        #endregion


        #region ILayerStackViaTypesEntity Properties

        public bool CanBeSymmetric { get; set; }

        public string CanNotBeSymmetricReason { get; set; }

        public ViaSpanItem[] AvailableViaTypes { get; set; }

        public ConductiveLayerItem[] AvailableViaSpanStartStopLayers { get; set; }

        #endregion
    }
}
