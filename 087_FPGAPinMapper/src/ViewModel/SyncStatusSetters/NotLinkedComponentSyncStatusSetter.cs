/*
 * Handles components with no linked external pin data: every pin gets status None as its only
 * choice, and every placed part is marked as having no differences.
 */
namespace FPGA.PinMapper.ViewModel.SyncStatusSetters
{
    internal class NotLinkedComponentSyncStatusSetter : SyncStatusSetter
    {
        internal NotLinkedComponentSyncStatusSetter(SyncStatusSetterConfig config)
            : base(config)
        {
        }

        protected override void SetPinStatus(PinRecordViewModel pinRecordViewModel)
        {
            SetPinStatus(pinRecordViewModel, GetStatusDetails(PinRecordStatus.None));
        }

        protected override void SetPartStatus(PartViewModel part)
        {
            if (!part.Part.Placed)
            {
                return;
            }

            part.HasDiffs = false;
        }
    }
}
