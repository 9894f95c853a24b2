/*
 * Decides the sync status of each pin of a component linked to external pin data, and whether each
 * placed part has differences. SetPinStatus checks the cases in a fixed order and stops at the
 * first that applies. It hands the record to a helper that picks the default status and the
 * choices offered. GetDefaultStatus and DefaultDirection come from the configured default sync
 * direction.
 */
using FPGA.PinMapper.Helpers;
using RT_Workspace;

namespace FPGA.PinMapper.ViewModel.SyncStatusSetters
{
    internal class LinkedComponentSyncStatusSetter : SyncStatusSetter
    {
        internal LinkedComponentSyncStatusSetter(SyncStatusSetterConfig config)
            : base(config)
        {
        }

        private void AdPinNotFound(PinRecordViewModel pinRecordViewModel)
        {
            SetPinStatus(pinRecordViewModel, GetStatusDetails(PinRecordStatus.WarningRed));
        }

        private void ExternalPinNotFound(PinRecordViewModel pinRecordViewModel)
        {
            SetPinStatus(pinRecordViewModel, GetStatusDetails(PinRecordStatus.WarningRed));
        }

        private void NetsIsMissingInAdAndInExternalPinData(PinRecordViewModel pinRecordViewModel)
        {
            SetPinStatus(pinRecordViewModel, GetStatusDetails(PinRecordStatus.Ok));
        }

        private void NotPlacedPart(PinRecordViewModel pinRecordViewModel)
        {
            SetPinStatus(pinRecordViewModel, GetStatusDetails(PinRecordStatus.WarningYellow));
        }

        /// <summary>
        /// A pin marked not connected defaults to WarningYellow, with ToLeft, ToRight and Ignore
        /// also offered. Any other pin defaults to the status matching the configured direction, or
        /// to Ignore when no direction is set.
        /// </summary>
        private void AdNetIsMissing(PinRecordViewModel pinRecordViewModel)
        {
            if (pinRecordViewModel.Pin.Electrical == TPinElectrical.ePinElectrical_NotConnected)
            {
                SetPinStatus(pinRecordViewModel, GetStatusDetails(PinRecordStatus.WarningYellow),
                    GetStatusDetails(PinRecordStatus.WarningYellow), GetStatusDetails(PinRecordStatus.ToLeft),
                    GetStatusDetails(PinRecordStatus.ToRight), GetStatusDetails(PinRecordStatus.Ignore));
            }
            else
            {
                SetPinStatus(pinRecordViewModel, GetStatusDetails(GetDefaultStatus()),
                    GetStatusDetails(PinRecordStatus.ToLeft), GetStatusDetails(PinRecordStatus.ToRight),
                    GetStatusDetails(PinRecordStatus.Ignore));
            }
        }

        /// <summary>
        /// ToLeft is never offered here. A not-connected pin defaults to WarningYellow. Any other
        /// pin defaults to ToRight only when the configured direction is ToRight, and to
        /// WarningYellow otherwise.
        /// </summary>
        private void ExternalNetIsMissing(PinRecordViewModel pinRecordViewModel)
        {
            if (pinRecordViewModel.Pin.Electrical == TPinElectrical.ePinElectrical_NotConnected)
            {
                SetPinStatus(pinRecordViewModel, GetStatusDetails(PinRecordStatus.WarningYellow),
                    GetStatusDetails(PinRecordStatus.WarningYellow), GetStatusDetails(PinRecordStatus.ToRight),
                    GetStatusDetails(PinRecordStatus.Ignore));
            }
            else
            {
                SetPinStatus(pinRecordViewModel,
                    DefaultDirection == DefaultSyncDirection.ToRight
                        ? GetStatusDetails(PinRecordStatus.ToRight)
                        : GetStatusDetails(PinRecordStatus.WarningYellow),
                    GetStatusDetails(PinRecordStatus.WarningYellow),
                    GetStatusDetails(PinRecordStatus.ToRight), GetStatusDetails(PinRecordStatus.Ignore));
            }
        }

        private void NetNamesTheSame(PinRecordViewModel pinRecordViewModel)
        {
            SetPinStatus(pinRecordViewModel, GetStatusDetails(PinRecordStatus.Ok));
        }

        /// <summary>
        /// Offers the same choices as AdNetIsMissing. Example: nets DATA0 and DATA1 on a normal
        /// pin, with direction ToLeft, give ToLeft as the default.
        /// </summary>
        private void NetNamesNotTheSame(PinRecordViewModel pinRecordViewModel)
        {
            if (pinRecordViewModel.Pin.Electrical == TPinElectrical.ePinElectrical_NotConnected)
            {
                SetPinStatus(pinRecordViewModel, GetStatusDetails(PinRecordStatus.WarningYellow),
                    GetStatusDetails(PinRecordStatus.WarningYellow), GetStatusDetails(PinRecordStatus.ToLeft),
                    GetStatusDetails(PinRecordStatus.ToRight), GetStatusDetails(PinRecordStatus.Ignore));
            }
            else
            {
                SetPinStatus(pinRecordViewModel, GetStatusDetails(GetDefaultStatus()),
                    GetStatusDetails(PinRecordStatus.ToLeft), GetStatusDetails(PinRecordStatus.ToRight),
                    GetStatusDetails(PinRecordStatus.Ignore));
            }
        }

        
        /// <summary>
        /// Order matters. A pin with no net on either side reports Ok before the placement check,
        /// so a pin of an unplaced part can still be Ok. Every other pin of an unplaced part gets
        /// WarningYellow before its nets are compared.
        /// </summary>
        protected override void SetPinStatus(PinRecordViewModel pinRecordViewModel)
        {
            var pin = pinRecordViewModel.Pin;
            if (pin == null)
            {
                AdPinNotFound(pinRecordViewModel);
                return;
            }

            if (pinRecordViewModel.ExternalData == null)
            {
                ExternalPinNotFound(pinRecordViewModel);
                return;
            }

            if (pin.PerceiveAsNoNet && string.IsNullOrEmpty(pinRecordViewModel.ExternalData?.NormalizedNetName))
            {
                NetsIsMissingInAdAndInExternalPinData(pinRecordViewModel);
                return;
            }

            if (!pin.Part.Placed)
            {
                NotPlacedPart(pinRecordViewModel);
                return;
            }

            if (pin.PerceiveAsNoNet)
            {
                AdNetIsMissing(pinRecordViewModel);
                return;
            }

            if (string.IsNullOrEmpty(pinRecordViewModel.ExternalData?.NormalizedNetName))
            {
                ExternalNetIsMissing(pinRecordViewModel);
                return;
            }

            // Pins treated as having no net are already handled above, so NetName here is the real
            // net name.
            if (SameNetNames(pinRecordViewModel.NetName, pinRecordViewModel.ExternalData?.NormalizedNetName))
            {
                NetNamesTheSame(pinRecordViewModel);
                return;
            }

            NetNamesNotTheSame(pinRecordViewModel);
        }

        private bool SameNetNames(string netName1, string netName2)
        {
            return StringHelper.SameText(netName1, netName2);
        }

        /// <summary>
        /// Unplaced parts keep their current HasDiffs. A placed part has differences as soon as one
        /// pin lacks external data. It also has differences when a pin has a net on either side and
        /// its NetName does not match the normalized external name. Otherwise HasDiffs becomes
        /// false.
        /// </summary>
        protected override void SetPartStatus(PartViewModel part)
        {
            if (!part.Part.Placed)
            {
                return;
            }

            foreach (var pin in part.Pins)
            {
                if (pin.ExternalData == null)
                {
                    part.HasDiffs = true;
                    return;
                }

                // The test reads the raw ExternalNetName but compares against NormalizedNetName. A
                // no-net pin with an external name compares the "No Net" caption.
                if (!string.IsNullOrEmpty(pin.ExternalNetName) || (pin.Pin != null && !pin.Pin.PerceiveAsNoNet))
                {
                    if (!SameNetNames(pin.NetName, pin.ExternalData?.NormalizedNetName))
                    {
                        part.HasDiffs = true;
                        return;
                    }
                }
            }

            part.HasDiffs = false;
        }
    }
}
