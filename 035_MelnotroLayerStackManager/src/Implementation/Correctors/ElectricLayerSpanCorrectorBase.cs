/*
 * Shared machinery for correcting a span between two electric layers. The context starts from a
 * stored span and keeps its own start and stop resolved against the stack's current electric
 * layers. It offers two corrections that the span correctors call in order: first snap the ends
 * onto existing electric layers, then force their index distance into a range. It also gives the
 * direction flag these corrections and the nearest-layer searches use. A small base context gives
 * access to the data model, the document and its services.
 */
namespace Melnotro.LayerStackManager.Implementation.Correctors
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Melnotro.Infrastructure.Collections;
    using Melnotro.Infrastructure.Data;
    using Melnotro.Infrastructure.Extensions;
    using Melnotro.LayerStackManager.Implementation.DataModel;
    using Melnotro.LayerStackManager.Services;

    public abstract class ElectricLayerSpanCorrectorBase
        : StackupEntityCorrectorBase
    {
        #region Constructor

        public ElectricLayerSpanCorrectorBase(IStackupDocumentInternal document)
            : base(document)
        {
        }

        #endregion
    }


    /// <summary>
    /// Working state for one correction: the original span is kept as given while the start and
    /// stop are edited. Any assigned value is resolved against the stack's electric layers, so an
    /// end that is not electric becomes null.
    /// </summary>
    public abstract class ElectricLayerSpanCorrectorContext
        : StackupEntityCorrectorContext
    {
        #region Fields

        private ILayer startLayer;

        private ILayer stopLayer;

        private Guid? startLayerId;

        private Guid? stopLayerId;

        #endregion
        #region Constructors

        public ElectricLayerSpanCorrectorContext(
            StackupDataModel stackupDataModel,
            Guid stackId,
            ILayerSpanData layerSpan)
            : base(stackupDataModel)
        {
            // Stack has to be set before the ids, because the id setters read StackInfo through it
            // to resolve the layers.
            this.Stack = stackupDataModel.Stackup.Stacks.GetByKey(stackId);
            this.OriginalLayerSpan = layerSpan;
            // Assigning through the setters resolves the stored ids; an id that is no longer an
            // electric layer starts out as null.
            this.StartLayerId = layerSpan.StartLayerId;
            this.StopLayerId = layerSpan.StopLayerId;
        }

        #endregion
        #region Attributes

        public ILayerStack Stack { get; }

        public ILayerStackInfo StackInfo => this.Stack.LayerStackInfo;

        public ILayerSpanData OriginalLayerSpan { get; }

        public abstract int? OriginalLayerSpanLength { get; }

        public abstract int? OriginalElectricLayerSpanLength { get; }

        public ILayer StartLayer
        {
            get { return this.startLayer; }
            // Routes through StartLayerId, so a layer is accepted only if an electric layer with
            // the same id exists, and the instance kept is the one from ElectricLayers.
            set { this.StartLayerId = value?.Id; }
        }

        public ILayer StopLayer
        {
            get { return this.stopLayer; }
            set { this.StopLayerId = value?.Id; }
        }

        public Guid? StartLayerId
        {
            get { return this.startLayerId; }
            set
            {
                // The layer and the id both come from the lookup result, keeping all three values
                // consistent; with no match, GetMasterLayerIndex receives null.
                this.startLayer =
                    this.StackInfo.ElectricLayers.Where(l => l.Id == value).FirstOrDefault();
                this.startLayerId = this.startLayer?.Id;
                this.StartLayerIndex = this.StackInfo.GetMasterLayerIndex(this.startLayerId);
            }
        }

        public Guid? StopLayerId
        {
            get { return this.stopLayerId; }
            set
            {
                this.stopLayer = this.StackInfo.ElectricLayers.Where(l => l.Id == value).FirstOrDefault();
                this.stopLayerId = this.stopLayer?.Id;
                this.StopLayerIndex = this.StackInfo.GetMasterLayerIndex(this.stopLayerId);
            }
        }

        public int? StartLayerIndex { get; private set; }

        public int? StopLayerIndex { get; private set; }

        /// <summary>
        /// A null or zero original length counts as top-to-bottom, because the lifted comparison
        /// with null is false; only a negative length reverses the direction.
        /// </summary>
        public bool IsUpToDown => !(this.OriginalLayerSpanLength < 0);

        #endregion
        #region Methods

        /// <summary>
        /// Ends that are already electric are left as they are. A missing end is rebuilt from the
        /// other by adding or subtracting OriginalElectricLayerSpanLength, then both are clamped to
        /// the list. For example, with six electric layers, a start at index 4, no stop and a
        /// length of 3, the stop becomes 7, is clamped to 5, and the start is recomputed as 2 so
        /// the length is kept.
        /// </summary>
        public void CorrectStartStopLayersToExistedElectric()
        {
            int startIndex =
                this.StackInfo.ElectricLayers.FirstIndexWhere(l => l.Id == this.StartLayerId);
            int stopIndex =
                this.StackInfo.ElectricLayers.FirstIndexWhere(l => l.Id == this.StopLayerId);
            if (startIndex >= 0 && stopIndex >= 0)
            {
                return;
            }
            else if (startIndex >= 0 && stopIndex < 0)
            {
                int? index = startIndex + this.OriginalElectricLayerSpanLength;
                // A null original length makes the sum null, so the stop falls back to index 0,
                // and the start then also becomes 0 because the difference is null too.
                stopIndex = index ?? 0;
                this.ClampIndex(ref stopIndex, 0, this.StackInfo.ElectricLayers.Count - 1);
                index = stopIndex - this.OriginalElectricLayerSpanLength;
                startIndex = index ?? 0;
                this.ClampIndex(ref startIndex, 0, this.StackInfo.ElectricLayers.Count - 1);
            }
            else if (startIndex < 0 && stopIndex >= 0)
            {
                int? index = stopIndex - this.OriginalElectricLayerSpanLength;
                startIndex = index ?? 0;
                this.ClampIndex(ref startIndex, 0, this.StackInfo.ElectricLayers.Count - 1);
                index = startIndex + this.OriginalElectricLayerSpanLength;
                stopIndex = index ?? 0;
                this.ClampIndex(ref stopIndex, 0, this.StackInfo.ElectricLayers.Count - 1);
            }
            else
            {
                // Neither end found: both go to the first electric layer.
                startIndex = stopIndex = 0;
            }

            // With no electric layers, index 0 is out of range, so both ends become null.
            this.StartLayer = startIndex >= 0 && startIndex < this.StackInfo.ElectricLayers.Count
                ? this.StackInfo.ElectricLayers[startIndex]
                : null;
            this.StopLayer = stopIndex >= 0 && stopIndex < this.StackInfo.ElectricLayers.Count
                ? this.StackInfo.ElectricLayers[stopIndex]
                : null;
        }

        private void ClampIndex(ref int index, int min, int max)
        {
            if (index < min)
            {
                index = min;
            }
            else if (index > max)
            {
                index = max;
            }
        }

        /// <summary>
        /// Moves the ends within allowedLayers so their index distance lies in [minSpan, maxSpan].
        /// Whenever a correction is needed, the distance is set to minSpan if the span was too short
        /// or to maxSpan if it was too long. preferStartLayerShift keeps the stop and moves the start;
        /// otherwise the start is kept.
        /// </summary>
        public void CorrectAbsElectricLayerSpanLength(
            IReadOnlyList<ILayer> allowedLayers,
            int minSpan,
            int maxSpan,
            bool preferStartLayerShift = false)
        {
            // The start takes the first match and the stop the last match. A start outside
            // allowedLayers goes to the first entry and a stop outside it to the last, wherever
            // they were, so ends on outer layers land on the ends of a narrower list such as the
            // inner layers.
            int startLayerOfAllowedIndex = allowedLayers.FirstIndexWhere(l => l.Id == this.StartLayerId);
            if (startLayerOfAllowedIndex < 0)
            {
                startLayerOfAllowedIndex = 0;
            }

            int stopLayerOfAllowedIndex = allowedLayers.LastIndexWhere(l => l.Id == this.StopLayerId);
            if (stopLayerOfAllowedIndex < 0)
            {
                stopLayerOfAllowedIndex = allowedLayers.Count - 1;
            }

            int absSpan = Math.Abs(stopLayerOfAllowedIndex - startLayerOfAllowedIndex);
            // Example: a list of six, start 1, stop 4, minSpan and maxSpan 2. The distance 3 is
            // corrected to 2, and the default shift keeps the start and moves the stop to 3 when
            // IsUpToDown is true.
            int correctedAbsSpan = absSpan < minSpan ? minSpan : absSpan > maxSpan ? maxSpan : absSpan;
            if (correctedAbsSpan != absSpan)
            {
                if (preferStartLayerShift)
                {
                    if (this.IsUpToDown)
                    {
                        // Keeps the stop and places the start the corrected span above it. If that
                        // passes the top, both are pinned to the top.
                        startLayerOfAllowedIndex = stopLayerOfAllowedIndex - correctedAbsSpan;
                        if (startLayerOfAllowedIndex < 0)
                        {
                            startLayerOfAllowedIndex = 0;
                            stopLayerOfAllowedIndex = startLayerOfAllowedIndex + correctedAbsSpan;
                        }
                    }
                    else
                    {
                        // Bottom-to-top: the start is placed the corrected distance after the stop
                        // in the list; if that passes the last entry, both are pinned to the end.
                        startLayerOfAllowedIndex = stopLayerOfAllowedIndex + correctedAbsSpan;
                        if (startLayerOfAllowedIndex >= allowedLayers.Count)
                        {
                            startLayerOfAllowedIndex = allowedLayers.Count - 1;
                            stopLayerOfAllowedIndex = startLayerOfAllowedIndex - correctedAbsSpan;
                        }
                    }
                }
                else
                {
                    if (this.IsUpToDown)
                    {
                        // Default shift, top-to-bottom: the start stays and the stop goes after
                        // it, and both are pinned to the end of the list when that overflows.
                        stopLayerOfAllowedIndex = startLayerOfAllowedIndex + correctedAbsSpan;
                        if (stopLayerOfAllowedIndex >= allowedLayers.Count)
                        {
                            stopLayerOfAllowedIndex = allowedLayers.Count - 1;
                            startLayerOfAllowedIndex = stopLayerOfAllowedIndex - correctedAbsSpan;
                        }
                    }
                    else
                    {
                        // Default shift, bottom-to-top: the stop goes before the start, and both
                        // are pinned to index 0 when it would pass it.
                        stopLayerOfAllowedIndex = startLayerOfAllowedIndex - correctedAbsSpan;
                        if (stopLayerOfAllowedIndex < 0)
                        {
                            stopLayerOfAllowedIndex = 0;
                            startLayerOfAllowedIndex = stopLayerOfAllowedIndex + correctedAbsSpan;
                        }
                    }
                }
            }

            // An index can still fall outside the list when the corrected distance is at least the
            // list length, for example minSpan 1 on a one-entry list, which leaves the start at
            // -1; that end then becomes null.
            this.StartLayer = startLayerOfAllowedIndex >= 0 && startLayerOfAllowedIndex < allowedLayers.Count
                ? allowedLayers[startLayerOfAllowedIndex]
                : null;
            this.StopLayer = stopLayerOfAllowedIndex >= 0 && stopLayerOfAllowedIndex < allowedLayers.Count
                ? allowedLayers[stopLayerOfAllowedIndex]
                : null;
        }

        #endregion
    }


    /// <summary>
    /// Base for correction contexts: stores the data model and exposes the stackup, document and
    /// services as shortcuts read on each access.
    /// </summary>
    public abstract class StackupEntityCorrectorContext
    {
        #region Constructor

        public StackupEntityCorrectorContext(StackupDataModel stackupDataModel)
        {
            this.StackupDataModel = stackupDataModel;
        }

        #endregion
        #region Attributes

        protected StackupDataModel StackupDataModel { get; }

        protected IStackup Stackup => this.StackupDataModel.Stackup;


        protected IStackupDocumentInternal Document => this.StackupDataModel.Document;

        protected IStackupDocumentServicesProvider DocumentServices => this.Document.DocumentServices;

        protected IStackupInfoService StackupInfoService => this.DocumentServices.StackupInfoService;

        #endregion
    }
}
