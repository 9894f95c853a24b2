/*
 * Wraps a model pin for display. It exposes the pin's caption and net name, the linked external
 * pin data, the sync status with its selectable options, and a bank color. Change notifications
 * are raised when NetName, SyncStatus or BankColor actually changes.
 */
using System.Windows.Media;
using FPGA.PinMapper.Model;
using FPGA.PinMapper.PinInfoDataStorage;

namespace FPGA.PinMapper.ViewModel
{
    public class PinRecordViewModel : ViewModelBase
    {
        private const string NoNetCaption = "No Net";
        private PinRecordStatusDetails syncStatus;
        private Color? bankColor;


        public PinRecordViewModel(Pin pin, PartViewModel partViewModel, ComponentViewModel componentViewModel)
        {
            Pin = pin;
            PartViewModel = partViewModel;
            ComponentViewModel = componentViewModel;
        }

        public Pin Pin { get; }

        public string Caption => Pin?.Caption;

        public PartViewModel PartViewModel { get; }

        public ComponentViewModel ComponentViewModel { get; }

        /// <summary>
        /// Returns null without a pin, the fixed "No Net" caption for a pin treated as having no
        /// net, and otherwise the net's name.
        /// </summary>
        public string NetName
        {
            get
            {
                if (Pin == null)
                {
                    return null;
                }

                if (Pin.PerceiveAsNoNet)
                {
                    return NoNetCaption;
                }

                return Pin.Net?.Name;
            }

            set
            {
                // The new value is compared with the getter, so assigning the current name, or "No
                // Net" to a no-net pin, does nothing.
                if (string.Equals(NetName, value))
                {
                    return;
                }

                // Renaming needs a real net; a pin without one throws.
                if (Pin?.Net == null)
                {
                    throw new System.NullReferenceException($"Pin \"{Caption}\" does not have a chain.");
                }

                // This writes the name onto the pin's Net object.
                Pin.Net.Name = value;
                RaisePropertyChanged(nameof(NetName));
            }
        }

        public PinTableRecord ExternalData { get; set; }

        public string ExternalNetName => ExternalData?.ExternalNetName;

        public PinRecordStatusDetails SyncStatus
        {
            get
            {
                return syncStatus;
            }

            set
            {
                // PinRecordStatusDetails equality looks only at Status, so a value with the same
                // status but a new caption is not stored and raises no notification.
                if (Equals(syncStatus, value))
                {
                    return;
                }

                syncStatus = value;
                RaisePropertyChanged(nameof(SyncStatus));
            }
        }

        public PinRecordStatusDetails[] AvailableStatuses { get; set; }

        public Color? BankColor
        {
            get
            {
                return bankColor;
            }

            set
            {
                if (Equals(bankColor, value))
                {
                    return;
                }

                bankColor = value;
                RaisePropertyChanged(nameof(FPGA.PinMapper.ViewModel.PinRecordViewModel.BankColor));
            }
        }
    }
}
