using System;
using System.Text;
using MELMELIA.Common;
using ProtoBuf;
using MELMELIA.Preamble;

namespace MELMELIA.PinMap
{
    /// <summary>
    /// The driver setting for a pin
    /// </summary>
    [ProtoContract(SkipConstructor = true, AsReferenceDefault = true)]
    public class PinDescription : IPreambleItem
    {
        /// <summary>
        /// Pin number
        /// </summary>
        /// <remarks>
        /// This references a path in the Dscan file
        /// </remarks>
        [ProtoMember(1)] public readonly uint PinNum;

        /// <summary>
        /// Drive strength for this pin
        /// </summary>
        /// <remarks>
        /// Drive strengths are used to determine the decisiveness of a pin.
        /// </remarks>
        [ProtoMember(2)] public DriveStrength Strength { get; set; }

        /// <summary>
        /// Slew rate for the outputs on this pin
        /// </summary>
        [ProtoMember(3)] public SlewRate Slew { get; set; }

        /// <summary>
        /// The input voltage of the pin
        /// </summary>
        [ProtoMember(4)] public PinInputVoltage InputVoltage { get; set; }
        
        /// <summary>
        /// The drive strength of the TDI and TMS outputs on this pin when used as a TAP Master
        /// (instead of TDO and TCK)
        /// </summary>
        [ProtoMember(5)] public TdiTmsDriver TdiTmsDriver { get; set; }

        /// <summary>
        /// The drive strength of the TCK output on this pin when used as a TAP Master (instead of TDO)
        /// <para>Only applies to XJLink2</para>
        /// </summary>
        [ProtoMember(6)] public TdiTckDriver TdiTckDriver { get; set; }

        /// <summary>
        /// Location within the original source file
        /// </summary>
        [ProtoMember(7)] public virtual FileLocation Location { get; set; }

        /// <summary>
        /// Format of this <see cref="PinDescription"/> - surfaces the formats of the
        /// <see cref="DriveStrength"/>, <see cref="SlewRate"/> and <see cref="PinInputVoltage"/>
        /// members
        /// </summary>
        public string Format
        {
            // The output is positional, so a later field can only be written if every field before
            // it is written too; each rule below keeps that order intact.
            get
            {
                var sb = new StringBuilder();
                // The pin number always leads, so a pin with every setting at None formats as just
                // its number, e.g. "7".
                sb.Append(PinNum);

                // If the drive strength has defaulted to 'None'
                if (Strength == DriveStrength.None)
                {
                    // the input voltage isn't used
                    if (InputVoltage != PinInputVoltage.None)
                    {
                        // With no drive strength only the input voltage may follow the number,
                        // since slew is meaningless without an output driver; e.g. "7 <voltage>".
                        sb.Append(" " + OutputFormatAttribute.ToString(InputVoltage));
                    }
                }
                else
                {
                    // Once a strength is written, slew and voltage can follow it in that order.
                    sb.Append(" " + OutputFormatAttribute.ToString(Strength));

                    // If the input voltage has been set, all the remaining members must be included 
                    if (InputVoltage != PinInputVoltage.None)
                    {
                        // Writing the voltage forces the slew out too, even when it is None, so
                        // the voltage lands in the fourth position.
                        sb.Append(" " + OutputFormatAttribute.ToString(Slew) + " " + OutputFormatAttribute.ToString(InputVoltage));
                    } 
                    // If the input voltage has been defaulted
                    else
                    {
                        // let it default but slew rate must be written if set
                        if (Slew != SlewRate.None)
                        {
                            // Slew alone may be written, giving "7 <strength> <slew>"; a None slew
                            // with a None voltage leaves only "7 <strength>".
                            sb.Append(" " + OutputFormatAttribute.ToString(Slew));
                        }
                    }
                }

                // If the tms driver has been defaulted
                if (TdiTmsDriver == TdiTmsDriver.None || (int)TdiTmsDriver == 0)
                {
                    // And the tck driver has been defaulted
                    if (TdiTckDriver == TdiTckDriver.None || (int)TdiTckDriver == 0)
                    {
                        // Ignore the tms and tck drivers
                    }
                    else
                    {
                        // Tms driver can't default if tck driver is specified
                        sb.Append(" " + OutputFormatAttribute.ToString(TdiTmsDriver));
                        // The TCK driver sits after the TMS driver, so the TMS driver is written
                        // even while None to keep TCK in its place.
                        sb.Append(" " + OutputFormatAttribute.ToString(TdiTckDriver));
                    }
                }
                else
                {
                    // Tms driver specified
                    sb.Append(" " + OutputFormatAttribute.ToString(TdiTmsDriver));
                    // default to none if the tck driver isn't specified, fail to parse without the default added
                    sb.Append(" " + OutputFormatAttribute.ToString(TdiTckDriver));
                }
                // Both driver fields are checked against None and against a raw zero, so either
                // form of default leaves them out.
                return sb.ToString();
            }
        }

        /// <summary>
        /// Constructs an instance of this class
        /// </summary>
        /// <param name="pinNum">Dscan path of the pin being described</param>
        /// <param name="driveStrength">Descriptive strength for this pin</param>
        /// <param name="slew">Slew rate for the outputs on this pin</param>
        /// <param name="inputVoltage">The input voltage of the pin</param>
        public PinDescription(uint pinNum, DriveStrength driveStrength, SlewRate slew, PinInputVoltage inputVoltage)
        {
            // This constructor sets both TAP drivers to None, so Format writes no driver fields
            // for pins built with it.
            this.PinNum = pinNum;
            Strength = driveStrength;
            Slew = slew;
            InputVoltage = inputVoltage;
            TdiTmsDriver = TdiTmsDriver.None;
            TdiTckDriver = TdiTckDriver.None;
        }

        
        /// <summary>
        /// Constructs an instance of this class
        /// </summary>
        /// <param name="pinNum">Dscan path of the pin being described</param>
        /// <param name="driveStrength">Descriptive strength for this pin</param>
        /// <param name="slew">Slew rate for the outputs on this pin</param>
        /// <param name="inputVoltage">The input voltage of the pin</param>
        /// <param name="tms">Drive strength for the TDI and TMS outputs on this pin</param>
        /// <param name="tck">Drive strength for the TCK output on this pin</param>
        public PinDescription(uint pinNum, DriveStrength driveStrength, SlewRate slew, PinInputVoltage inputVoltage, TdiTmsDriver tms, TdiTckDriver tck)
        {
            this.PinNum = pinNum;
            Strength = driveStrength;
            Slew = slew;
            InputVoltage = inputVoltage;
            TdiTmsDriver = tms;
            TdiTckDriver = tck;
        }

        /// <summary>
        /// Constructs an instance of this class with <see cref="SlewRate.None"/>
        /// and <see cref="PinInputVoltage.None"/>
        /// </summary>
        /// <param name="pinNum">Dscan path of the pin being described</param>
        /// <param name="driveStrength">Descriptive strength for this pin</param>
        public PinDescription(uint pinNum, DriveStrength driveStrength)
            : this(pinNum, driveStrength, SlewRate.None, PinInputVoltage.None, TdiTmsDriver.None, TdiTckDriver.None)
        {
        }

        /// <summary>
        /// Constructs an instance of this class
        /// </summary>
        /// <param name="pinNum">Dscan path of the pin being described</param>
        /// <param name="pin">A <see cref="PinMapping"/> connector pin</param>
        public PinDescription(uint pinNum, ref ConnectorPin pin)
            : this(pinNum, pin.Strength, pin.Slew, pin.InputVoltage, pin.TdiTmsDriver, pin.TdiTckDriver)
        {

        }

        /// <summary>
        /// Constructs an instance of this class (of type <see cref="DriveStrength.None"/>)
        /// </summary>
        /// <param name="pinNum">Dscan path of the pin being described</param>
        public PinDescription(uint pinNum)
            :this(pinNum, DriveStrength.None)
        {

        }

        /// <summary>
        /// Copy constructor
        /// </summary>
        /// <param name="other">Instance being copied</param>
        internal PinDescription(PinDescription other) 
            : this(other.PinNum, other.Strength, other.Slew, other.InputVoltage, other.TdiTmsDriver, other.TdiTckDriver) { }

        /// <summary>
        /// This is the pinmap formatted ToString
        /// </summary>
        /// <returns>
        /// String version of this instance
        /// </returns>
        public override string ToString()
        {
            // ToString is the pinmap text form, so changing it changes the written output.
            return Format;
        }

        /// <summary>
        /// Equality comparison between two <see cref="PinDescription"/> instances
        /// </summary>
        /// <param name="other">Other instance to compare against</param>
        /// <returns>True if this instance is equal to <paramref name="other"/></returns>
        public bool Equals(PinDescription other)
        {
            // Every field is compared except Location, matching GetHashCode; two descriptions from
            // different places in a file are equal if their settings match.
            if (other == null)
            {
                return false;
            }

            if (PinNum != other.PinNum)
            {
                return false;
            }

            if (Strength != other.Strength)
            {
                return false;
            }

            if (Slew != other.Slew)
            {
                return false;
            }

            if (InputVoltage != other.InputVoltage)
            {
                return false;
            }

            if (TdiTmsDriver != other.TdiTmsDriver)
            {
                return false;
            }

            if (TdiTckDriver != other.TdiTckDriver)
            {
                return false;
            }

            return true;
        }

        /// <inheritdoc />
        public override bool Equals(object obj)
        {
            return Equals(obj as PinDescription);
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            // Combines the same six fields Equals compares; leave Location out here as well or
            // equal objects would hash apart.
            return HashCode.Combine(PinNum, Strength, Slew, InputVoltage, TdiTmsDriver, TdiTckDriver);
        }
    }
}
