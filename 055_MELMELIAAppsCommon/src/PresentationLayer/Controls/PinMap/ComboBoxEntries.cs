/*
 * Wraps pin-map settings in small display objects: ToString supplies the text a list control
 * shows, and a property keeps the underlying value. Create builds all termination entries at once
 * from the drive strengths available at a bank voltage. Each other wrapper pairs one value with a
 * label, and the voltage wrapper formats an integer as volts.
 */
using System.Collections.Generic;

using MELMELIA.Common;
using MELMELIA.PinMap;

namespace MELMELIA.AppsCommon.PresentationLayer.Controls.PinMap
{
    /// <summary>
    /// One termination choice: either a span between two neighbouring drive strengths or a single
    /// open-ended strength, told apart by whether the upper bound is NotSet.
    /// </summary>
    internal class TargetTerminationEntryTag
    {
        private readonly DriveStrength m_high;
        public DriveStrength Termination { get; }

        /// <summary>
        /// Create a termination entry that represents a range of values
        /// e.g. 25 - 50
        /// </summary>
        internal TargetTerminationEntryTag(DriveStrength low, DriveStrength high)
        {
            Termination = low;
            m_high = high;
        }

        /// <summary>
        /// Create a termination entry that represents a single termination value
        /// e.g. 25 +
        /// </summary>
        internal TargetTerminationEntryTag(DriveStrength low)
        {
            Termination = low;
            m_high = DriveStrength.NotSet;
        }
        public override string ToString()
        {
            if (m_high != DriveStrength.NotSet)
            {
                return EnumStringAttribute.ToString(Termination) + " - " + EnumStringAttribute.ToString(m_high);
            }

            // A single strength gets a trailing " +", except XWEAK25, which is shown without it.
            return EnumStringAttribute.ToString(Termination) + (Termination == DriveStrength.XWEAK25 ? string.Empty : " +");
        }
        internal static List<TargetTerminationEntryTag> Create(int bankVoltage)
        {
            List<TargetTerminationEntryTag> retVal = new List<TargetTerminationEntryTag>();
            List<DriveStrength> strength = PinMapping.GetAvailableDrives(bankVoltage);
            // Pairs each drive with the next one and stops before the last two. For [A, B, C, D]
            // this gives A - B and B - C, and the two lines below add C + and D +. The list needs
            // at least two drives for these indexes to exist.
            for (int loop = 0; loop < strength.Count - 2; loop++)
            {
                retVal.Add(new TargetTerminationEntryTag(strength[loop], strength[loop + 1]));
            }
            retVal.Add(new TargetTerminationEntryTag(strength[strength.Count - 2]));
            retVal.Add(new TargetTerminationEntryTag(strength[strength.Count - 1]));
            return retVal;
        }
    }
    internal class ComboBoxTdiTmsDriverEntry
    {

        private readonly string m_text;

        public ComboBoxTdiTmsDriverEntry(TdiTmsDriver tms)
        {
            // The label is computed once at construction and is not refreshed afterwards.
            m_text = tms.GetOutputFormat();
            TdiTmsDriver = tms;
        }

        public TdiTmsDriver TdiTmsDriver { get; }

        public override string ToString()
        {
            return m_text;
        }
    }

    internal class ComboBoxTdiTckDriverEntry
    {
        private readonly string m_text;

        public ComboBoxTdiTckDriverEntry(TdiTckDriver tck)
        {
            m_text = tck.GetOutputFormat();
            TdiTckDriver = tck;
        }

        public TdiTckDriver TdiTckDriver { get; }

        public override string ToString()
        {
            return m_text;
        }
    }

    internal class ComboBoxSlewRateEntry
    {
        private readonly string m_text;

        public ComboBoxSlewRateEntry(string text, SlewRate slew)
        {
            m_text = text;
            SlewRate = slew;
        }
        public SlewRate SlewRate { get; }

        public override string ToString()
        {
            return m_text;
        }
    }

    internal class ComboBoxPinInputVoltageEntry
    {
        private readonly string m_text;

        public ComboBoxPinInputVoltageEntry(string text, PinInputVoltage input)
        {
            m_text = text;
            InputVoltage = input;
        }
        public PinInputVoltage InputVoltage { get; }

        public override string ToString()
        {
            return m_text;
        }
    }

    internal class DomainUpDownVoltage
    {
        public int Value { get; }

        public DomainUpDownVoltage(int val)
        {
            Value = val;
        }

        public override string ToString()
        {
            // Treats Value as thousandths of a volt and shows one decimal, so 3300 gives 3.3V. The
            // decimal separator follows the current culture.
            return (Value / 1000.0).ToString("N1") + "V";
        }
    }
}
