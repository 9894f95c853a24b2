/*
 * Holds the editable description of one drill span inside a layer stack: its names, type, symmetry
 * flag, span lengths and the optional start and stop layers it runs between. Every setter goes
 * through SetAndNotify from the ObservableObject base. Clone and CopyTo write the backing fields
 * directly, so copies are made without running that setter path. LayerStack.Clone and
 * LayerStack.CopyTo use these two methods when duplicating a whole stack.
 */
using System;
using Melnotro.Infrastructure.Data;

namespace Melnotro.LayerStackManager.Implementation.DataModel
{
    internal class DrillSpan : ObservableObject, IDrillSpan
    {
        public DrillSpan(Guid id)
        {
            Id = id;
        }

        public Guid Id { get; }

        /// <summary>
        /// Built anew on each read from Id and the current StackId, so moving the span to another
        /// stack changes its DrillSpanId while Id stays fixed.
        /// </summary>
        public DrillSpanId DrillSpanId => new DrillSpanId(Id, StackId);
        
        public Guid StackId
        {
            get { return stackId; }
            set { SetAndNotify(ref stackId, value); }
        }

        public string CustomName
        {
            get { return customName; }
            set { SetAndNotify(ref customName, value); }
        }

        public string AutoName
        {
            get { return autoName; }
            set { SetAndNotify(ref autoName, value); }
        }

        public DrillSpanType Type
        {
            get { return type; }
            set { SetAndNotify(ref type, value); }
        }


        /// <summary>
        /// Null means no start layer is set; LayerStack.CopyTo remaps a non-null value to the
        /// copied layer's new id when that layer belongs to the source stack.
        /// </summary>
        public Guid? StartLayerId
        {
            get { return startLayerId; }
            set { SetAndNotify(ref startLayerId, value); }
        }

        public Guid? StopLayerId
        {
            get { return stopLayerId; }
            set
            {
                SetAndNotify(ref stopLayerId, value);
            }
        }

        public bool IsSymmetric
        {
            get { return isSymmetric; }
            set { SetAndNotify(ref isSymmetric, value); }
        }

        public int? LayerSpanLength
        {
            get { return layerSpanLength; }
            set { SetAndNotify(ref layerSpanLength, value); }
        }

        public int? ElectricLayerSpanLength
        {
            get { return electricLayerSpanLength; }
            set { SetAndNotify(ref electricLayerSpanLength, value); }
        }

        /// <summary>
        /// Keeps the same Id and the same layer ids, which fits LayerStack.Clone, where the layers
        /// keep their ids too.
        /// </summary>
        public DrillSpan Clone()
        {
            return new DrillSpan(Id)
            {
                autoName = autoName,
                electricLayerSpanLength = electricLayerSpanLength,
                isSymmetric = isSymmetric,
                layerSpanLength = layerSpanLength,
                customName = customName,
                startLayerId = startLayerId,
                stopLayerId = stopLayerId,
                type = type,
                stackId = stackId
            };
        }
        /// <summary>
        /// Copies every field except Id, which is read-only, so the target keeps its own identity;
        /// LayerStack.CopyTo then overwrites StackId and remaps the layer ids on the target.
        /// </summary>
        public void CopyTo(DrillSpan drillSpan)
        {
            drillSpan.autoName = autoName;
            drillSpan.electricLayerSpanLength = electricLayerSpanLength;
            drillSpan.isSymmetric = isSymmetric;
            drillSpan.layerSpanLength = layerSpanLength;
            drillSpan.customName = customName;
            drillSpan.startLayerId = startLayerId;
            drillSpan.stopLayerId = stopLayerId;
            drillSpan.type = type;
            drillSpan.stackId = stackId;
        }

        private Guid stackId;
        
        private string customName;
        
        private string autoName;

        private DrillSpanType type;
        
        private Guid? startLayerId;
        
        private Guid? stopLayerId;

        private bool isSymmetric;

        private int? layerSpanLength;

        private int? electricLayerSpanLength;
    }

}
