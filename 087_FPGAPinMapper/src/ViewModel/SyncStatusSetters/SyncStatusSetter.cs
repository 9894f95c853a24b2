/*
 * Base for setting pin sync statuses and part difference flags on a component. SetComponentStatus
 * picks the linked or not-linked subclass according to whether the component has external pin
 * data. It runs SetPinStatus on the chosen pins, then SetPartStatus on every part, so part flags
 * are recomputed even when only some pins were passed.
 */
using System.Collections.Generic;
using FPGA.PinMapper.Helpers;

namespace FPGA.PinMapper.ViewModel.SyncStatusSetters
{
    internal abstract class SyncStatusSetter
    {
        private readonly SyncStatusSetterConfig config;

        /// <summary>
        /// A null config counts as direction None.
        /// </summary>
        protected DefaultSyncDirection DefaultDirection => config?.DefaultDirection ?? DefaultSyncDirection.None;

        protected abstract void SetPinStatus(PinRecordViewModel pinRecordViewModel);

        protected abstract void SetPartStatus(PartViewModel part);

        internal SyncStatusSetter(SyncStatusSetterConfig config)
        {
            this.config = config;
        }

        /// <summary>
        /// ToLeft and ToRight map to the matching statuses. Any other direction returns the
        /// argument, which is Ignore unless the caller gives one.
        /// </summary>
        protected PinRecordStatus GetDefaultStatus(PinRecordStatus defaultStatus = PinRecordStatus.Ignore)
        {
            switch (DefaultDirection)
            {
                case DefaultSyncDirection.ToLeft:
                    return PinRecordStatus.ToLeft;
                case DefaultSyncDirection.ToRight:
                    return PinRecordStatus.ToRight;
                default:
                    return defaultStatus;
            }
        }

        /// <summary>
        /// Hint is always null, and None gets a null caption because no case sets one.
        /// </summary>
        protected PinRecordStatusDetails GetStatusDetails(PinRecordStatus status)
        {
            string caption = null;
            string hint = null;

            switch (status)
            {
                case PinRecordStatus.ToLeft:
                    caption = "Update Schematic";
                    break;
                case PinRecordStatus.ToRight:
                    caption = "Update Pin File";
                    break;
                case PinRecordStatus.WarningYellow:
                    caption = "Warning";
                    break;
                case PinRecordStatus.WarningRed:
                    caption = "Fatal Error";
                    break;
                case PinRecordStatus.Ignore:
                    caption = "Ignore";
                    break;
                case PinRecordStatus.Ok:
                    caption = "Synced";
                    break;
            }

            return new PinRecordStatusDetails(status, caption, hint);
        }

        /// <summary>
        /// With no extra statuses, the default becomes the only choice. AvailableStatuses is set
        /// before SyncStatus, so a handler reacting to the SyncStatus notification sees the
        /// matching choices.
        /// </summary>
        protected void SetPinStatus(PinRecordViewModel pinRecordViewModel, PinRecordStatusDetails status, params PinRecordStatusDetails[] availableStatuses)
        {
            if (CollectionHelper.IsNullOrEmpty(availableStatuses))
            {
                availableStatuses = new[] {status};
            }

            pinRecordViewModel.AvailableStatuses = availableStatuses;
            pinRecordViewModel.SyncStatus = status;
        }

        internal static void SetComponentStatus(ComponentViewModel component, SyncStatusSetterConfig config, IEnumerable<PinRecordViewModel> pins = null)
        {
            SyncStatusSetter syncStatusSetter;
            if (component.ExternalPinData == null)
            {
                syncStatusSetter = new NotLinkedComponentSyncStatusSetter(config);
            }
            else
            {
                syncStatusSetter = new LinkedComponentSyncStatusSetter(config);
            }

            // A null pins argument means all of the component's pins.
            if (pins == null)
            {
                pins = component.Pins;
            }

            foreach (var pin in pins)
            {
                syncStatusSetter.SetPinStatus(pin);
            }

            foreach (var part in component.Parts)
            {
                syncStatusSetter.SetPartStatus(part);
            }
        }
    }
}
