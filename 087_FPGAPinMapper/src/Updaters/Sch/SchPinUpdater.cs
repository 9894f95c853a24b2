/*
 * Base for schematic updaters that apply one action to each pin record, grouped by part. The
 * protected UpdatePins skips the work with an info message when the array is empty; otherwise it
 * runs the grouped loop inside DoUpdate for the project path. Every record must have a Pin, since
 * grouping reads p.Pin.Part.
 */
using System;
using System.Linq;
using FPGA.PinMapper.ViewModel;

namespace FPGA.PinMapper.Updaters.Sch
{
    internal abstract class SchPinUpdater : SchUpdater
    {
        public SchPinUpdater()
        {
        }

        /// <summary>
        /// A part with a null or empty Handle blocks all of its pins: one error lists their names
        /// and no action runs for them. Other parts are unaffected.
        /// </summary>
        private void UpdatePartPins(IGrouping<Model.Part, PinRecordViewModel> partPins, Action<PinRecordViewModel> action)
        {
            if (string.IsNullOrEmpty(partPins.Key.Handle))
            {
                Infrastructure.Messages.ShowError("Can not update pins:\n" + string.Join(",", partPins.Select(p => p.Pin.Name)) + "\nReason - the lack of a handle for their part.");
                return;
            }

            foreach (var pin in partPins)
            {
                action(pin);
            }
        }

        private void UpdatePins(PinRecordViewModel[] pins, Action<PinRecordViewModel> action)
        {
            var groupedByPartsPins = pins.GroupBy(p => p.Pin.Part);
            foreach (var partPins in groupedByPartsPins)
            {
                UpdatePartPins(partPins, action);
            }
        }

        protected void UpdatePins(string projectFullPath, PinRecordViewModel[] pins, Action<PinRecordViewModel> action)
        {
            if (pins.Length == 0)
            {
                Infrastructure.Messages.NothingToUpdateInfo();
                return;
            }

            DoUpdate(projectFullPath, () => UpdatePins(pins, action));
        }
    }
}
