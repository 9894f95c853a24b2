/*
 * Turns pin steps into three 32-bit masks: pins to drive high, pins to drive low and pins to
 * release as inputs. All three are applied in one PioAccess call. PIO pins are found by name, and
 * any other usage expands to every pin the pin map gives it.
 */
using System.Collections.Generic;
using MELMELIA.Common;
using MELMELIA.PinMap;
using MELMELIA.PinMap.Sequences;

namespace MELMELIA.Hwif.XJLink2
{
  internal class SequenceRunnerXJLink2 : SequenceRunner
  {
    private XJLink2Handle m_hwif;

    /// <summary>
    /// Executes pin steps.
    /// </summary>
    /// <param name="steps">Pins and values to set them to.</param>
    public override void SetPins(IEnumerable<SetStep> steps)
    {
      uint pinsSet = 0;
      uint pinsClear = 0;
      uint pinsInput = 0;

      // Create masks for setting and clearing pins
      foreach (var step in steps)
      {
        if (step.Pin.Usage == PinUsage.PioPin)
        {
          PioPin pin = FindPioPinByName(m_hwif.PinMap, step.Pin.PioPinName);
          // Pin numbers are 1-based, so pin 1 maps to bit 0.
          SetPin((int)pin.Pin.PinNum - 1, step.Value, ref pinsSet, ref pinsClear, ref pinsInput);
        }
        else
        {
          foreach (var pinNum in m_hwif.PinMap.FindPinUsage(step.Pin.Usage))
          {
            SetPin((int)pinNum - 1, step.Value, ref pinsSet, ref pinsClear, ref pinsInput);
          }

          // Steps on JTAG usages mark the JTAG pins as disabled.
          if (step.Pin.Usage.IsJtagPin())
          {
            m_hwif.MarkJtagPinsAsDisabled();
          }
        }
      }

      // With no steps, all three masks are zero, and PioAccess is still called.
      m_hwif.PioAccess(pinsSet, pinsClear, pinsInput, false);
    }

    public SequenceRunnerXJLink2(XJLink2Handle hh)
      : base(hh)
    {
      m_hwif = hh;
    }

    private static void SetPin(int index, DriveValue value, ref uint pinsSet, ref uint pinsUnset, ref uint pinsInput)
    {
      // For example, pin 5 gives index 4 and mask 0x10. A DriveValue outside the three cases sets
      // no bit.
      int pinMask = 1 << index;

      switch (value)
      {
        case DriveValue.Drive0:
          pinsUnset |= (uint)pinMask;
          break;

        case DriveValue.Drive1:
          pinsSet |= (uint)pinMask;
          break;

        case DriveValue.Resistive:
          pinsInput |= (uint)pinMask;
          break;
      }
    }
  }
}
