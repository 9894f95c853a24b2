using System;
using MELMELIA.Controls;
using MELMELIA.PinMap;

namespace MELMELIA.AppsCommon.PresentationLayer.Controls.PinMap
{
    /// <summary>
    /// Validator for the name of a pio pin.
    /// </summary>
    /// <remarks>
    /// Used for checking pio pin name validity, hiding the validity to avoid invalid display forms, 
    /// and prevent updating of the pins with invalid values.
    /// </remarks>
    public class PinDetailValidatorPioName : PinDetailValidator
    {
        protected override Type RequiredControlType => typeof(XJTextBox);

        protected override PinUsage RequiredUsage => PinUsage.Pio;

        protected override bool RepaintConnectorAfterUpdate => true;

        protected override void Validate()
        {
            // An invalid name keeps its error message but is never saved; a null message means the
            // name is valid.
            PinMappingControl.PinMapping.PioPins.IsValid(LatestValidString, AttachedControl.Text, out string errorMessage);
            ErrorMessage = errorMessage ?? "";
        }

        protected override bool SaveOrDiscardSetting()
        {
            PioPin pioPin = PinMappingControl.PinMapping.FindPioPin((uint)CurrentPinNumber);
            string dataToParse = (ErrorMessage == "") ? AttachedControl.Text : LatestValidString;

            // Returns false when the pin is not a PIO pin or the name is unchanged.
            if (pioPin == null || pioPin.Name == dataToParse)
            {
                return false;
            }

            PinMappingControl.SetStatusText("PIO pin " + $"{CurrentPinNumber}" + " named \"" + dataToParse + "\"");
            // The pin is removed and added back around the rename instead of having its name
            // changed in place inside the collection. Sequences are then updated from the old name
            // to the new one.
            PinMappingControl.PinMapping.PioPins.Remove(pioPin);
            pioPin.Name = dataToParse;
            PinMappingControl.PinMapping.PioPins.Add(pioPin);
            PinMappingControl.PinMapping.Sequences.RenamePioPin(LatestValidString, dataToParse);
            return true;
        }
    }
}
