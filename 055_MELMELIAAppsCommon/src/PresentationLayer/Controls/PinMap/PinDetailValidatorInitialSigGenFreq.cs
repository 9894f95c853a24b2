/*
 * Edits a signal generator starting frequency in MHz through a RoundingNumericUpDown and stores it
 * in hertz on the pin mapping. The constructor takes the limits from
 * PinMapping.GetPllFrequencyRange(true). OnControlAttached applies those limits, a 0.01 step and
 * two decimal places to the control. Validate checks parsing, range and 10 kHz granularity.
 * SaveOrDiscardSetting writes the value unless it is already stored.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using MELMELIA.Common;
using MELMELIA.PinMap;

namespace MELMELIA.AppsCommon.PresentationLayer.Controls.PinMap
{
    /// <summary>
    /// Validator for an initial signal generator frequency in MHz.
    /// </summary>
    public class PinDetailValidatorInitialSigGenFreq : PinDetailValidator
    {
        private readonly decimal m_minValueMHz;
        private readonly decimal m_maxValueMHz;

        /// <summary>
        /// Typed view of the base property. It is null until Initialise has attached the control.
        /// </summary>
        RoundingNumericUpDown AttachedControl => base.AttachedControl as RoundingNumericUpDown;

        protected override Type RequiredControlType => typeof(RoundingNumericUpDown);
        protected override PinUsage RequiredUsage => PinUsage.SigGenFreq;

        protected override bool RepaintConnectorAfterUpdate => false;

        public PinDetailValidatorInitialSigGenFreq()
        {
            (Frequency minFreq, Frequency maxFreq) = PinMapping.GetPllFrequencyRange(true);
            // For example, a minimum of 10,000,000 Hz gives 10 MHz.
            m_minValueMHz = minFreq.ToHz() / 1000000u;
            m_maxValueMHz = maxFreq.ToHz() / 1000000u;
        }

        protected override void OnControlAttached()
        {
            AttachedControl.Minimum = m_minValueMHz;
            AttachedControl.Maximum = m_maxValueMHz;
            // 0.01 MHz is 10 kHz, matching the granularity rule in ValidateCore.
            AttachedControl.Increment = 0.01M;
            AttachedControl.DecimalPlaces = 2;
        }

        protected override void Validate()
        {
            ValidateCore(out decimal _, out string errorMessage);
            ErrorMessage = errorMessage;
        }

        /// <summary>
        /// When an error is showing, the last valid text is used instead, so rejected input never
        /// reaches the model. For example, "12.34" is compared as 12,340,000 Hz, and an equal
        /// stored value returns false with no change reported.
        /// </summary>
        protected override bool SaveOrDiscardSetting()
        {
            string dataToParse = (ErrorMessage == "") ? AttachedControl.Text : LatestValidString;
            if (decimal.TryParse(dataToParse, NumberStyles.AllowDecimalPoint, CultureInfo.CurrentCulture,
                             out decimal initialFreqMhz))
            {
                if ((decimal)PinMappingControl.PinMapping.InitialSigGenFrequency == initialFreqMhz * 1000000M)
                {
                    return false;
                }

                // The uint cast drops any fraction of a hertz. Two-decimal MHz values give whole
                // hertz.
                PinMappingControl.PinMapping.InitialSigGenFrequency = (uint)(initialFreqMhz * 1000000M);
                return true;
            }

            return false;
        }

        private bool ValidateCore(out decimal initialFrequencyMHz, out string errorMessage)
        {
            // AllowDecimalPoint alone rejects signs, thousands separators and surrounding spaces,
            // so "-5" fails here. The decimal separator follows the current culture.
            bool validDecimal = decimal.TryParse(AttachedControl.Text,
                                                NumberStyles.AllowDecimalPoint,
                                                CultureInfo.CurrentCulture,
                                                out initialFrequencyMHz);

            // The first rule that fails sets the message, and the later rules are skipped.
            if (!validDecimal)
            {
                errorMessage = "The initial oscillator output frequency must be a non-negative value.";
            }
            else if (initialFrequencyMHz < m_minValueMHz)
            {
                errorMessage = $"The initial oscillator output frequency must be at least {m_minValueMHz}MHz.";
            }
            else if (initialFrequencyMHz > m_maxValueMHz)
            {
                errorMessage = $"The initial oscillator output frequency must be at most {m_maxValueMHz}MHz.";
            }
            else if ((initialFrequencyMHz % 0.01M) > 0M)
            {
                errorMessage = "The initial oscillator output frequency must be a multiple of 10kHz.";
            }
            else
            {
                errorMessage = "";
            }

            return errorMessage == "";
        }
    }
}
