using System.Windows.Forms;

// Written from the callers in this folder (PinMappingCtrlBase, PinDetailValidator, PinDetailsTable,
// PinDetailValidatorInitialSigGenFreq); the originals were not in the source.
namespace MELMELIA.AppsCommon.PresentationLayer.Controls.PinMap
{
    /// <summary>The pin selected on a pin-map control: one-based, 0 when no pin is selected.</summary>
    public class SelectedPinChangedEventArgs : EventArgs
    {
        public SelectedPinChangedEventArgs(int pinNumber)
        {
            PinNumber = pinNumber;
        }

        public int PinNumber { get; }
    }

    /// <summary>
    /// A numeric up-down whose value is kept rounded to its decimal places, so that a typed
    /// 12.345 with two places reads back as 12.35 (and not as the unrounded text value).
    /// </summary>
    public class RoundingNumericUpDown : NumericUpDown
    {
        protected override void OnValueChanged(EventArgs e)
        {
            var rounded = Math.Round(Value, DecimalPlaces, MidpointRounding.AwayFromZero);
            if (rounded != Value)
            {
                Value = Math.Max(Minimum, Math.Min(Maximum, rounded));
                return;
            }
            base.OnValueChanged(e);
        }
    }
}
