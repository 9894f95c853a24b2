using System;
using System.Collections.Generic;
using ProtoBuf;

namespace MELMELIA.PinMap
{
  /// <summary>
  /// A user-defined pinmapping.
  /// </summary>
  [ProtoContract(AsReferenceDefault = true)]
  public class CustomPinMapping : PinMapping
  {
    /// <summary>
    /// The TDI pin
    /// </summary>
    public PinDescription TDI
    {
      get { return GetPin(PinUsage.TDI); }
      set { SetPin(value, PinUsage.TDI); }
    }

    /// <summary>
    /// The TDO pin
    /// </summary>
    public PinDescription TDO
    {
      get { return GetPin(PinUsage.TDO); }
      set { SetPin(value, PinUsage.TDO); }
    }

    /// <summary>
    /// The TDI2 pin
    /// </summary>
    public PinDescription TDI2
    {
      get { return GetPin(PinUsage.TDI2); }
      set { SetPin(value, PinUsage.TDI2); }
    }

    /// <summary>
    /// The TDO2 pin
    /// </summary>
    public PinDescription TDO2
    {
      get { return GetPin(PinUsage.TDO2); }
      set { SetPin(value, PinUsage.TDO2); }
    }

    /// <summary>
    /// The TDI3 pin
    /// </summary>
    public PinDescription TDI3
    {
      get { return GetPin(PinUsage.TDI3); }
      set { SetPin(value, PinUsage.TDI3); }
    }

    /// <summary>
    /// The TDO3 pin
    /// </summary>
    public PinDescription TDO3
    {
      get { return GetPin(PinUsage.TDO3); }
      set { SetPin(value, PinUsage.TDO3); }
    }

    /// <summary>
    /// The TDI4 pin
    /// </summary>
    public PinDescription TDI4
    {
      get { return GetPin(PinUsage.TDI4); }
      set { SetPin(value, PinUsage.TDI4); }
    }

    /// <summary>
    /// The TDO4 pin
    /// </summary>
    public PinDescription TDO4
    {
      get { return GetPin(PinUsage.TDO4); }
      set { SetPin(value, PinUsage.TDO4); }
    }

    /// <summary>
    /// Gets the minimum XJFlash version that this pinmapping can be written to.
    /// </summary>
    /// <value>
    /// The pinmapping version.
    /// </value>
    public override PinmapCompatVersion CompatVersion
    {
      get
      {
        var basePinmapVersion = base.CompatVersion;
        var isCustomSafe =
          basePinmapVersion == PinmapCompatVersion.Base && IsXJLink2;

        // A base-compatible XJLink 2 layout needs the XJLink2Mapping version only if a trial
        // XJLink 1 conversion reports any error; the converted result is thrown away.
        if (isCustomSafe)
        {
          List<string> conversionErrors;
          ConvertToXJLink1(out conversionErrors);

          if (conversionErrors.Count > 0)
            return PinmapCompatVersion.XJLink2Mapping;
        }

        return basePinmapVersion;
      }
    }

    /// <summary>
    /// Constructs a new custom pinmapping with default pinmapping.
    /// </summary>
    public CustomPinMapping(bool isXJLink2)
      : base(0, null, null, isXJLink2)
    {
      SetupPinmap();
    }

    /// <summary>
    /// Constructs a new custom pinmapping.
    /// </summary>
    /// <param name="powerPins">The power pins.</param>
    /// <param name="pioPins">The pio pins.</param>
    /// <param name="externalPins">The external pins</param>
    public CustomPinMapping(
      PowerFromUsb powerPins,
      List<PioPin> pioPins,
      List<ExternalHardwarePin> externalPins,
      bool isXJLink2
    )
      : base(powerPins, pioPins, externalPins, isXJLink2)
    {
      SetupPinmap();
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="CustomPinMapping"/> class from another.
    /// </summary>
    /// <param name="other">The pinmapping to copy.</param>
    public CustomPinMapping(PinMapping other)
      : base(other)
    {
      // don't use the properties because of side affects
      m_outputVoltageLogicBank1 = other.OutputVoltageBank1;
      m_outputVoltageLogicBank2 = other.OutputVoltageBank2;

      // Each bank takes either its logic level or its threshold: the threshold is copied only when
      // the logic level is BankVoltageLogicNotSet.
      if (other.InputVoltageLogicBank1 != BankVoltageLogicNotSet)
        InputVoltageLogicBank1 = other.InputVoltageLogicBank1;
      else
        InputVoltageThresholdBank1 = other.InputVoltageThresholdBank1;

      if (other.InputVoltageLogicBank2 != BankVoltageLogicNotSet)
        InputVoltageLogicBank2 = other.InputVoltageLogicBank2;
      else
        InputVoltageThresholdBank2 = other.InputVoltageThresholdBank2;
    }

    /// <summary>
    /// Copies every pin and then overrides the model and the pin 11 USB power flag, which the
    /// conversions set for the target adapter.
    /// </summary>
    private CustomPinMapping(
      CustomPinMapping other,
      bool isXJLink2,
      bool powerPin11FromUsb
    )
      : base(other)
    {
      IsXJLink2 = isXJLink2;
      PowerPin11FromUSB = powerPin11FromUsb;
    }

    private CustomPinMapping() { }

    /// <summary>
    /// Adds the pin.
    /// </summary>
    /// <param name="p">The pin.</param>
    /// <param name="usage">The usage.</param>
    public void AddPin(PinDescription p, PinUsage usage)
    {
      if (!VerifyPin(p, usage))
        return;

      // The PIO entry on this pin is removed first so one connector pin is never both a PIO pin
      // and a fixed usage.
      RemovePioPin(p.PinNum);

      // PinNum is 1-based, so pin 1 is stored at m_pinmap[0].
      m_pinmap[p.PinNum - 1].Usage = usage;
      m_pinmap[p.PinNum - 1].Strength = p.Strength;
      m_pinmap[p.PinNum - 1].Slew = p.Slew;
      m_pinmap[p.PinNum - 1].InputVoltage = p.InputVoltage;
      m_pinmap[p.PinNum - 1].TdiTmsDriver = p.TdiTmsDriver;
      m_pinmap[p.PinNum - 1].TdiTckDriver = p.TdiTckDriver;
    }

    /// <summary>
    /// Convert this pin mapping to an XJLink 1 compatible pinmap.
    /// The conversion is not guaranteed to work.
    /// </summary>
    /// <param name="conversionErrors">List of conversion errors.</param>
    /// <returns>The pin mapping for XJLink 1. Null if conversion is not possible.</returns>
    public override PinMapping ConvertToXJLink1(
      out List<string> conversionErrors
    )
    {
      conversionErrors = new List<string>();

      if (!CheckForXJLink1ConversionErrors(conversionErrors))
        return null;

      // The copy is converted rather than this instance, so a failed or partial conversion leaves
      // the source layout unchanged.
      var pinmap = new CustomPinMapping(this, false, false);
      pinmap.ConvertPinsToXJLink1(conversionErrors);
      return pinmap;
    }

    /// <summary>
    /// Convert this pin mapping to an XJLink 2 compatible pinmap.
    /// The conversion is not guaranteed to work.
    /// </summary>
    /// <param name="conversionErrors">List of conversion errors.</param>
    /// <returns>The pin mapping for XJLink 2. Null if conversion is not possible.</returns>
    public override PinMapping ConvertToXJLink2(
      out List<string> conversionErrors
    )
    {
      conversionErrors = new List<string>();

      // Only uncontrollable pins block the XJLink 2 conversion; other differences are fixed
      // quietly or reported in the list.
      if (!CheckForUncontrollablePins(conversionErrors))
        return null;

      var pinmap = new CustomPinMapping(this, true, false);
      pinmap.ConvertPinsToXJLink2(conversionErrors);
      return pinmap;
    }

    /// <summary>
    /// Clear any advanced settings for this pinmap type.
    /// E.g. drive strength, slew rate and input voltage.
    /// </summary>
    /// <param name="conversionErrors">The conversion errors.</param>
    /// <returns>The pinmap with advanced settings cleared.
    /// Null if conversion is not possible.
    /// </returns>
    public override PinMapping ClearAdvancedSettings(
      out List<string> conversionErrors
    )
    {
      conversionErrors = new List<string>();

      CheckForBankVoltageConversionErrors(conversionErrors);

      // The result is always an XJLink 2 layout, and it keeps this layout's pin 11 USB power
      // setting.
      var pinmap = new CustomPinMapping(this, true, PowerPin11FromUSB);
      pinmap.ClearAdvancedPinsSettings(conversionErrors);
      return pinmap;
    }

    /// <summary>
    /// Indicates whether the current object is equal to another object of the same type.
    /// </summary>
    /// <param name="other">An object to compare with this object.</param>
    /// <returns>
    /// true if the current object is equal to the <paramref name="other" /> parameter; otherwise, false.
    /// </returns>
    public bool Equals(CustomPinMapping other)
    {
      if (other == null)
        return false;

      return base.Equals(other);
    }

    /// <summary>
    /// Indicates whether the current object is equal to another pinmapping.
    /// </summary>
    /// <param name="other">Pinmapping to compare with this object.</param>
    /// <returns>true if the current pinmapping is equal to the <paramref name="other" />;
    /// otherwise, false.</returns>
    public override bool Equals(PinMapping other)
    {
      return Equals(other as CustomPinMapping);
    }

    /// <summary>
    /// Determines whether the specified <see cref="object"/> is equal to this instance.
    /// </summary>
    /// <param name="obj">The <see cref="object"/> to compare with this instance.</param>
    /// <returns>
    ///   <c>true</c> if the specified <see cref="object"/> is equal to this instance; otherwise, <c>false</c>.
    /// </returns>
    public override bool Equals(object obj)
    {
      return Equals(obj as CustomPinMapping);
    }

    /// <summary>
    /// Returns a hash code for this instance.
    /// </summary>
    /// <returns>
    /// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table.
    /// </returns>
    public override int GetHashCode()
    {
      return base.GetHashCode();
    }

    /// <summary>
    /// Clone this instance.
    /// </summary>
    /// <returns>A copy of this instance.
    /// </returns>
    public override PinMapping Clone()
    {
      // The new instance starts from the Safe layout and FinishClone fills in the rest; the USB
      // power flags are set here directly.
      var pinmap = new CustomPinMapping(IsXJLink2)
      {
        PowerPin1FromUSB = PowerPin1FromUSB,
        PowerPin11FromUSB = PowerPin11FromUSB
      };

      return FinishClone(pinmap);
    }

    /// <summary>
    /// Returns the first pin with this usage, numbered from 1, or null if no pin has it.
    /// </summary>
    private PinDescription GetPin(PinUsage usage)
    {
      uint index = 0;
      foreach (ConnectorPin pin in m_pinmap)
      {
        if (pin.Usage == usage)
        {
          return new PinDescription(
            (index + 1),
            pin.Strength,
            pin.Slew,
            pin.InputVoltage,
            pin.TdiTmsDriver,
            pin.TdiTckDriver
          );
        }
        index++;
      }
      return null;
    }

    private void SetPin(PinDescription value, PinUsage usage)
    {
      // A null value or a pin that fails VerifyPin leaves the map unchanged without an error, so a
      // bad assignment is silently dropped.
      if (value == null || !VerifyPin(value, usage))
        return;

      m_pinmap[value.PinNum - 1].Usage = usage;
      m_pinmap[value.PinNum - 1].Strength = value.Strength;
      m_pinmap[value.PinNum - 1].Slew = value.Slew;
      m_pinmap[value.PinNum - 1].InputVoltage = value.InputVoltage;
      m_pinmap[value.PinNum - 1].TdiTmsDriver = value.TdiTmsDriver;
      m_pinmap[value.PinNum - 1].TdiTckDriver = value.TdiTckDriver;
    }

    private void SetPin(
      int index,
      PinUsage usage,
      DriveStrength strength,
      SlewRate slew,
      PinInputVoltage voltage,
      TdiTmsDriver tms,
      TdiTckDriver tck
    )
    {
      m_pinmap[index].Usage = usage;
      m_pinmap[index].Strength = strength;
      m_pinmap[index].Slew = slew;
      m_pinmap[index].InputVoltage = voltage;
      m_pinmap[index].TdiTmsDriver = tms;
      m_pinmap[index].TdiTckDriver = tck;
    }

    private void SetupPinmap()
    {
      PinmapFactory.CopySafePinmap(m_pinmap, IsXJLink2);
    }

    private void ConvertPinsToXJLink2(List<string> conversionErrors)
    {
      // Fixed XJLink 2 roles: pin 1 becomes an input, pin 4 soft ground and pin 10 ground,
      // whatever they held before.
      SetPin(
        index: 0,
        usage: PinUsage.Input,
        strength: DriveStrength.None,
        slew: SlewRate.None,
        voltage: PinInputVoltage.Use_Bank_Input,
        tms: TdiTmsDriver.None,
        tck: TdiTckDriver.None
      );
      SetPin(
        index: 3,
        usage: PinUsage.SoftGround,
        strength: DriveStrength.None,
        slew: SlewRate.None,
        voltage: SoftGNDInputVoltage,
        tms: TdiTmsDriver.None,
        tck: TdiTckDriver.None
      );

      // A usage of 0 means the pin was never assigned, so only a different existing role on pin 10
      // is reported.
      if (m_pinmap[9].Usage != PinUsage.GND && m_pinmap[9].Usage != 0)
      {
        conversionErrors.Add("Pin 10 is not assigned as a ground pin");
      }
      SetPin(
        index: 9,
        usage: PinUsage.GND,
        strength: DefaultXJLink2Termination,
        slew: DefaultSlewRate,
        voltage: DefaultPinInputVoltage,
        tms: TdiTmsDriver.None,
        tck: TdiTckDriver.None
      );

      for (int i = 0; i < m_pinmap.Length; ++i)
      {
        if (i == 3)
          // handled above
          continue;

        // Even indices are odd pin numbers, so this turns grounds on pins 2, 4, 6 and so on into
        // soft grounds; pins 10 and 20 stay hard grounds.
        if (i % 2 == 1 && i != 9 && i != 19 && m_pinmap[i].Usage == PinUsage.GND)
        {
          m_pinmap[i].Usage = PinUsage.SoftGround;
          m_pinmap[i].Strength = DriveStrength.None;
          m_pinmap[i].Slew = SlewRate.None;
          m_pinmap[i].InputVoltage = SoftGNDInputVoltage;
          continue;
        }

        // drive strength
        if (m_pinmap[i].Strength != DriveStrength.None)
        {
          // High and Low are XJLink 1 strengths, so they map to the XJLink 2 default termination;
          // other strengths are kept.
          if (
            m_pinmap[i].Strength == DriveStrength.High
            || m_pinmap[i].Strength == DriveStrength.Low
          )
          {
            m_pinmap[i].Strength = DefaultXJLink2Termination;
          }

          // slew rate
          m_pinmap[i].Slew = DefaultSlewRate;

          // input voltage
          if (m_pinmap[i].Usage == PinUsage.PIO)
            m_pinmap[i].InputVoltage = DefaultPinInputVoltage;
          else
            m_pinmap[i].InputVoltage = PinInputVoltage.None;
        }
        else
        {
          // don't convert this type as it is used when using 2 x 16 pin test cables
          m_pinmap[i].InputVoltage = DefaultPinInputVoltage;
          // Pins without a drive strength still get the default input voltage so that inputs stay
          // readable.
          m_pinmap[i].Slew = SlewRate.None;
        }

        // TDIs
        if (m_pinmap[i].Usage.IsTdiPin())
        {
          // convert these two as there udpateVdriveTooLow scheme uses the TDI pins
          // and the TDI has a significant amount of capacitance
          m_pinmap[i].TdiTmsDriver = TdiTmsDriver.Tms;
          // TDI pins always get the TMS and TCK drivers on XJLink 2, whatever they had before.
          m_pinmap[i].TdiTckDriver = TdiTckDriver.Tck;

          // we don't have to make any other changes here
        }
      }

      // pio pins and drive strength and slew rate
      foreach (var pioPin in PioPins)
      {
        if (
          pioPin.Pin.Strength == DriveStrength.High
          || pioPin.Pin.Strength == DriveStrength.Low
        )
        {
          pioPin.Pin.Strength = DefaultXJLink2Termination;
        }

        // slew rate
        pioPin.Pin.Slew = DefaultSlewRate;

        // input voltage
        pioPin.Pin.InputVoltage = DefaultPinInputVoltage;
      }
    }

    private void ConvertPinsToXJLink1(List<string> conversionErrors)
    {
      for (int i = 0; i < m_pinmap.Length; ++i)
      {
        // check connector pin types
        if (
          m_pinmap[i].Usage.SupportsXJLink1()
          || m_pinmap[i].Usage == PinUsage.SoftGround
        )
        {
          // convert soft GND to GND
          if (m_pinmap[i].Usage == PinUsage.SoftGround)
          {
            m_pinmap[i].Usage = PinUsage.GND;
            // XJLink 1 has no soft ground, so it becomes a hard ground driven High with every
            // advanced setting cleared.
            m_pinmap[i].Strength = DriveStrength.High;
            m_pinmap[i].Slew = SlewRate.None;
            m_pinmap[i].InputVoltage = PinInputVoltage.None;
            m_pinmap[i].TdiTmsDriver = TdiTmsDriver.None;
            m_pinmap[i].TdiTckDriver = TdiTckDriver.None;
            continue;
          }

          if (m_pinmap[i].Usage == PinUsage.TDI)
          {
            // A value of 0 means the driver is unset, which is accepted together with None;
            // anything else is reported.
            if (
              (m_pinmap[i].TdiTmsDriver != TdiTmsDriver.None
                && m_pinmap[i].TdiTmsDriver != 0)
              || (m_pinmap[i].TdiTckDriver != TdiTckDriver.None
                && m_pinmap[i].TdiTckDriver != 0)
            )
            {
              conversionErrors.Add(
                string.Format(
                  "Incompatible TDI driver {0} used on pin{1}",
                  m_pinmap[i].TdiTmsDriver,
                  i + 1
                )
              );
            }
          }

          // drivers
          if (m_pinmap[i].Strength == DefaultXJLink2Termination)
          {
            // The XJLink 2 default termination maps back to Low without an error; any other
            // strength also becomes Low but is reported.
            m_pinmap[i].Strength = DriveStrength.Low;
          }
          else if (m_pinmap[i].Strength != DriveStrength.None)
          {
            m_pinmap[i].Strength = DriveStrength.Low;
            conversionErrors.Add(
              string.Format(
                "Incompatible drive strength used on pin {0}",
                i + 1
              )
            );
          }

          if (
            m_pinmap[i].Slew != DefaultSlewRate
            && m_pinmap[i].Slew != SlewRate.None
          )
          {
            conversionErrors.Add(
              string.Format("Non-default slew rate used on pin {0}", i + 1)
            );
          }
          if (
            m_pinmap[i].InputVoltage != DefaultPinInputVoltage
            && m_pinmap[i].InputVoltage != PinInputVoltage.None
          )
          {
            conversionErrors.Add(
              string.Format("Input voltage set on pin {0}", i + 1)
            );
          }

          // the soft ground should already be set up correctly
          m_pinmap[i].Slew = SlewRate.None;
          m_pinmap[i].InputVoltage = PinInputVoltage.None;
        }
        else
        {
          // A usage XJLink 1 cannot handle falls back to a plain input so that pin is never
          // driven.
          m_pinmap[i].Usage = PinUsage.Input;
          m_pinmap[i].InputVoltage = PinInputVoltage.None;
          m_pinmap[i].Slew = SlewRate.None;
          m_pinmap[i].Strength = DriveStrength.None;
          conversionErrors.Add(
            string.Format(
              "Pin type for pin {0} is incompatible",
              i + 1
            )
          );
        }

        if (m_pinmap[i].Usage == PinUsage.TDI)
        {
          m_pinmap[i].TdiTmsDriver = TdiTmsDriver.Tms;
          m_pinmap[i].TdiTckDriver = TdiTckDriver.Tck;
        }
        else
        {
          m_pinmap[i].TdiTmsDriver = TdiTmsDriver.None;
          m_pinmap[i].TdiTckDriver = TdiTckDriver.None;
        }

        // Pins 4 and 20 are always hard grounds on XJLink 1; only pin 4 is reported if it was not
        // a soft ground before.
        if (i == 3 || i == 19)
        {
          if (i == 3 && m_pinmap[i].Usage != PinUsage.SoftGround)
          {
            conversionErrors.Add("Pin 4 is not configured as a ground pin");
          }
          SetPin(
            index: i,
            usage: PinUsage.GND,
            strength: DriveStrength.High,
            slew: SlewRate.None,
            voltage: PinInputVoltage.None,
            tms: TdiTmsDriver.None,
            tck: TdiTckDriver.None
          );
        }
      }

      // pio pins and drive strength and slew rate
      foreach (var pioPin in PioPins)
      {
        if (pioPin.Pin.Strength == DefaultXJLink2Termination)
        {
          pioPin.Pin.Strength = DriveStrength.Low;
        }
        else if (pioPin.Pin.Strength != DriveStrength.None)
        {
          pioPin.Pin.Strength = DriveStrength.Low;
        }

        // slew rate
        pioPin.Pin.Slew = SlewRate.None;

        // input voltage
        pioPin.Pin.InputVoltage = PinInputVoltage.None;
      }

      // power and input conversions
      if (m_pinmap[0].Usage != PinUsage.VCC && m_pinmap[0].Usage != 0)
      {
        conversionErrors.Add("Pin 1 not set as power or input");
      }
      // These fixed roles are written last, so they override anything the loop above set on pins
      // 1, 2 and 10.
      SetPin(
        index: 0,
        usage: PinUsage.VCC,
        strength: DriveStrength.Low,
        slew: SlewRate.None,
        voltage: PinInputVoltage.None,
        tms: TdiTmsDriver.None,
        tck: TdiTckDriver.None
      );

      // Any usage already set on pin 2 is reported, because XJLink 1 needs it as an input only.
      if (m_pinmap[1].Usage != 0)
      {
        conversionErrors.Add("Pin 2 not set as input");
      }
      SetPin(
        index: 1,
        usage: PinUsage.Input,
        strength: DriveStrength.None,
        slew: SlewRate.None,
        voltage: PinInputVoltage.None,
        tms: TdiTmsDriver.None,
        tck: TdiTckDriver.None
      );

      SetPin(
        index: 9,
        usage: PinUsage.GND,
        strength: DriveStrength.High,
        slew: SlewRate.None,
        voltage: PinInputVoltage.None,
        tms: TdiTmsDriver.None,
        tck: TdiTckDriver.None
      );
    }

    private void ClearAdvancedPinsSettings(List<string> conversionErrors)
    {
      for (int i = 0; i < m_pinmap.Length; ++i)
      {
        if (
          m_pinmap[i].Strength != DefaultXJLink2Termination
          && m_pinmap[i].Strength != DriveStrength.None
        )
        {
          m_pinmap[i].Strength = DefaultXJLink2Termination;
          conversionErrors.Add(
            string.Format(
              "Incompatible drive strength used on pin {0}",
              i + 1
            )
          );
        }

        // LED pins keep their slew rate and input voltage; only their drive strength is brought to
        // the default.
        if (
          m_pinmap[i].Usage != PinUsage.LedRunning
          && m_pinmap[i].Usage != PinUsage.LedPass
          && m_pinmap[i].Usage != PinUsage.LedFail
        )
        {
          if (
            m_pinmap[i].Slew != DefaultSlewRate
            && m_pinmap[i].Slew != SlewRate.None
          )
          {
            conversionErrors.Add(
              string.Format("Non-default slew rate used on pin {0}", i + 1)
            );
            m_pinmap[i].Slew = DefaultSlewRate;
          }

          // Soft grounds keep their own input voltage, so only other pins are reset to the
          // default.
          if (
            m_pinmap[i].Usage != PinUsage.SoftGround
            && m_pinmap[i].InputVoltage != DefaultPinInputVoltage
            && m_pinmap[i].InputVoltage != PinInputVoltage.None
          )
          {
            conversionErrors.Add(
              string.Format("Input voltage set on pin {0}", i + 1)
            );
            m_pinmap[i].InputVoltage = DefaultPinInputVoltage;
          }
        }
      }

      // PIO pins are reset to the defaults without any error being reported.
      foreach (var pioPin in PioPins)
      {
        pioPin.Pin.Strength = DefaultXJLink2Termination;
        pioPin.Pin.Slew = DefaultSlewRate;
        pioPin.Pin.InputVoltage = DefaultPinInputVoltage;
      }
    }
  }
}
