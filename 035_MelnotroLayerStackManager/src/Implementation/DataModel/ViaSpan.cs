/*
 * Mutable, observable record of one via span in a stack. Each settable property stores its value
 * through SetAndNotify, while Clone and CopyTo copy the backing fields directly and so go around
 * those setters. Id is fixed at construction, and ViaSpanId is built fresh on every read from Id
 * and StackId.
 */
namespace Melnotro.LayerStackManager.Implementation.DataModel
{
    using System;

    using Melnotro.Infrastructure.Data;

    internal class ViaSpan : ObservableObject, IViaSpan
    {
        #region Fields

        private Guid stackId;

        private string customName;

        private string autoName;

        private ViaSpanType type;

        private Guid? startLayerId;

        private Guid? stopLayerId;

        private bool isSymmetric;

        private int? layerSpanLength;

        private int? electricLayerSpanLength;


        #endregion
        #region Constructor

        public ViaSpan(Guid id)
        {
            this.Id = id;
        }

        #endregion
        #region Attributes

        public Guid Id { get; }

        /// <summary>
        /// A new value is created on each read, so it always reflects the current StackId.
        /// </summary>
        public ViaSpanId ViaSpanId => new ViaSpanId(this.Id, this.StackId);

        public Guid StackId
        {
            get { return this.stackId; }
            set { this.SetAndNotify(ref this.stackId, value); }
        }

        public string CustomName
        {
            get { return this.customName; }
            set { this.SetAndNotify(ref this.customName, value); }
        }

        public string AutoName
        {
            get { return this.autoName; }
            set { this.SetAndNotify(ref this.autoName, value); }
        }

        public ViaSpanType Type
        {
            get { return this.type; }
            set { this.SetAndNotify(ref this.type, value); }
        }

        public Guid? StartLayerId
        {
            get { return this.startLayerId; }
            set { this.SetAndNotify(ref this.startLayerId, value); }
        }

        public Guid? StopLayerId
        {
            get { return this.stopLayerId; }
            set { this.SetAndNotify(ref this.stopLayerId, value); }
        }

        public bool IsSymmetric
        {
            get { return this.isSymmetric; }
            set { this.SetAndNotify(ref this.isSymmetric, value); }
        }

        public int? LayerSpanLength
        {
            get { return this.layerSpanLength; }
            set { this.SetAndNotify(ref this.layerSpanLength, value); }
        }

        public int? ElectricLayerSpanLength
        {
            get { return this.electricLayerSpanLength; }
            set { this.SetAndNotify(ref this.electricLayerSpanLength, value); }
        }

        #endregion
        #region Methods

        public ViaSpan Clone()
        {
            // Copies every field, including Id, into a new instance by writing the private fields
            // in the initializer rather than going through the setters.
            return new ViaSpan(this.Id)
            {
                autoName = this.autoName,
                electricLayerSpanLength = this.electricLayerSpanLength,
                isSymmetric = this.isSymmetric,
                layerSpanLength = this.layerSpanLength,
                customName = this.customName,
                startLayerId = this.startLayerId,
                stopLayerId = this.stopLayerId,
                type = this.type,
                stackId = this.stackId,
            };
        }

        /// <summary>
        /// Copies all fields except Id into the target by writing fields, not properties, so the
        /// target keeps its own identity and SetAndNotify is not called for the copied values.
        /// </summary>
        public void CopyTo(ViaSpan viaSpan)
        {
            viaSpan.autoName = this.autoName;
            viaSpan.electricLayerSpanLength = this.electricLayerSpanLength;
            viaSpan.isSymmetric = this.isSymmetric;
            viaSpan.layerSpanLength = this.layerSpanLength;
            viaSpan.customName = this.customName;
            viaSpan.startLayerId = this.startLayerId;
            viaSpan.stopLayerId = this.stopLayerId;
            viaSpan.type = this.type;
            viaSpan.stackId = this.stackId;
        }

        #endregion
    }
}
