using System;
using System.Linq;
using MELMELIA.Common;
using MELMELIA.Hwif.XJLink2;
using MELMELIA.PinMap;

namespace MELMELIA.Hwif.XJLinkTest
{
  /// <summary>
  /// Tests that ADC voltage readings work for bank and threshold inputs.
  /// </summary>
  [XJLinkTestName("Bank voltage ADC test")]
  internal class BankVoltageADCTest : XJLinkTestItem
  {
    const int m_bankVoltageADCChannel = 10;             // ADC channel to measure bank voltage
    const int m_inputThresholdADCChannel = 11;          // ADC channel to measure input threshold
    /// <summary>
    /// 0.3% sits below the 1/256 ≈ 0.39% step being checked, so a reading that did not move would
    /// fail.
    /// </summary>
    const double m_inputThresholdRelativePercentError = 0.3;       // Acceptable relative % error
    const double m_inputThresholdAbsolutePercentError = 5;         // Acceptable absolute error as % of bank voltage
    const int m_inputThresholdADCAbsoluteError = 25;    // Acceptable absolute ADC count error

    private XJLink2Handle m_hwif;
    private int m_failures;

    /// <summary>
    /// Each bank is tested at every voltage in TestBankVoltages. Failures are counted rather than
    /// thrown, so all cases run and one exception reports them at the end.
    /// </summary>
    protected override void RunTestSpecific()
    {
      using (var hh = OpenHandle())
      {
        m_hwif = hh;
        m_failures = 0;

        // Test that the reported ADC voltage for bank / threshold inputs is as expected, for multiple voltage levels.
        foreach (var voltage in TestBankVoltages)
        {
          TestBankVoltageADC(1, voltage);
          TestBankVoltageADC(2, voltage);
        }

        if (m_failures > 0)
        {
          throw new XJLinkTestFailedException();
        }
      }
    }

    private void TestBankVoltageADC(int bank, int bankVoltage)
    {
      OutputText("Testing bank {0} ({1} mV)", bank, bankVoltage);

      var pm = new PinMapping(true);

      // The bank not under test is held at a fixed level: 3300 mV for bank 2, 2500 mV for bank 1.
      if (bank == 1)
      {
        pm.OutputVoltageBank1 = bankVoltage;
        pm.OutputVoltageBank2 = 3300;
      }
      else
      {
        pm.OutputVoltageBank1 = 2500;
        pm.OutputVoltageBank2 = bankVoltage;
      }

      m_hwif.SetupPinMap(pm, false);

      // Test that ADC reading for the bank voltage is correct
      int bankVoltageADC = CheckBankVoltage(bank, bankVoltage);
      // The threshold checks scale from the measured bank reading, so they are skipped when it
      // came back as -1.
      if (bankVoltageADC >= 0)
      {
        // Verify that the reported ADC voltages in the input thresholds decrease as the threshold is lowered.
        CheckInputThresholdDecreases(pm, bank, bankVoltage);

        // Now that we know the bank voltage as reported by the ADC. Test that varying the input threshold yields the between correct ADC readings.
        CheckInputThresholdResolution(pm, bank, bankVoltage, bankVoltageADC);
        CheckInputThresholdAbsolute(pm, bank, bankVoltage, bankVoltageADC, 85);   // 85/256 = approx one third
        CheckInputThresholdAbsolute(pm, bank, bankVoltage, bankVoltageADC, 171);   // 171/256 = approx two thirds
      }

      OutputText("");
      // Cancellation is only checked here, so it takes effect after a whole bank and voltage case.
      CheckCancel();
    }

    /// <summary>
    /// Checks that the ADC reading for the bank voltage equals that set for a certain tolerance.
    /// Retries for timeout period to allow for transitory variations in reported value.
    /// </summary>
    /// <returns>The ADC reading for the bank voltage if the bank voltage is deemed to have been set correctly.
    ///         Returns -1 otherwise.</returns>
    private int CheckBankVoltage(int bank, int bankVoltage)
    {
      int bankVoltageADC = 0;
      DateTime startTime = DateTime.Now;
      DateTime curTime = DateTime.Now;

      // Polls with no delay between reads and returns on the first reading under 3% error. After
      // Timeout, the last reading is reported.
      while ((curTime - startTime) < Timeout)
      {
        bankVoltageADC = (int)m_hwif.ReadVoltageFromADC(bank, m_bankVoltageADCChannel);

        if (GetPercentageError(bankVoltageADC, bankVoltage) < 3)
        {
          OutputText("Bank {0} voltage set to {1} mV, read back {2} using ADC", bank, bankVoltage, bankVoltageADC);
          return bankVoltageADC;
        }
        curTime = DateTime.Now;
      }

      // Have now run timeout loop without getting correct bank voltage. Fail.
      AppendError("Bank {0} voltage set to {1} mV.\nHowever, value read from the ADC was read {2} mV (more than {3}% from bank voltage).",
                      bank, bankVoltage, bankVoltageADC, 3);
      ++m_failures;

      return -1;
    }

    /// <summary>
    /// Checks that reported ADC voltages in the input thresholds decrease as the threshold is lowered.
    /// </summary>
    /// <param name="pm">The pin map.</param>
    /// <param name="bank">The bank to test.</param>
    /// <param name="bankVoltage">The bank voltage, used for error reporting.</param>
    private void CheckInputThresholdDecreases(PinMapping pm, int bank, int bankVoltage)
    {
      // Verify that the reported ADC voltages in the input thresholds decrease as the threshold is lowered.
      int startMv = 10000;   // First time will always pass, as counts from here.
      int lastVoltage = bankVoltage;    // The last set voltage, used for error reporting.
      // Steps down by 300 mV while positive; for example, 1800 mV gives 1800, 1500, …, 300. Each
      // reading must not exceed the previous one, and equal readings pass.
      for (int setMv = bankVoltage; setMv > 0; setMv -= 300)
      {
        if (bank == 1)
        {
          pm.InputVoltageThresholdBank1 = setMv;
        }
        else
        {
          pm.InputVoltageThresholdBank2 = setMv;
        }

        m_hwif.SetupPinMap(pm, false);

        NativeMethods.Sleep(50);

        int readMv = (int)m_hwif.ReadVoltageFromADC(bank, m_inputThresholdADCChannel);
        if (readMv > startMv)
        {
          AppendError("Bank {0} (bank voltage {1}mv) variable input threshold set to {2} mV.\n"
                + "However, value read from the ADC ({3} mV) was more than the value read for input threshold set to {4} mV."
                , bank, bankVoltage, setMv, readMv, lastVoltage);
          ++m_failures;
        }
        startMv = readMv;
        lastVoltage = setMv;
      }
    }

    /// <summary>
    /// Checks ADC voltages are different for different input threshold voltages.
    /// </summary>
    /// <param name="pm">The pin map in use.</param>
    /// <param name="bank">The bank to test.</param>
    /// <param name="bankVoltage">The bank voltage, used for error reporting.</param>
    /// <param name="bankVoltageADC">The ADC count corresponding to the bank voltage parameter.</param>
    private void CheckInputThresholdResolution(PinMapping pm, int bank, int bankVoltage, int bankVoltageADC)
    {
      // Set input threshold to high bank voltage and note ADC reading
      SetInputVoltageThreshold(pm, bank, bankVoltage);
      uint highADC = m_hwif.ReadVoltageFromADC(bank, m_inputThresholdADCChannel);

      // Turn down threshold voltage
      SetInputVoltageThreshold(pm, bank, bankVoltage * 255 / 256 - 1);
      // The multiply comes before the division. For example, 3300 mV gives 3300*255/256 - 1 =
      // 3287 - 1 = 3286 mV.
      int lowADC = (int)m_hwif.ReadVoltageFromADC(bank, m_inputThresholdADCChannel);

      // Check threshold voltage reading has changed by correct amount
      int expectedADC = (int)(highADC * 255 / 256);
      // expectedADC is derived the same way; a highADC of 3300 gives 3300*255/256 = 3287.
      if (GetPercentageError(lowADC, expectedADC) >= m_inputThresholdRelativePercentError)
      {
        AppendError("Bank {0} voltage read as {1} mV.\n"
              + "Variable input threshold set to 255/256 of the bank voltage mV.\n"
              + "However, value read from the ADC was read {2} mV (more than {3}% from expected {4} mV)."
              , bank, bankVoltageADC, lowADC, m_inputThresholdRelativePercentError, expectedADC);
        ++m_failures;
      }
    }

    /// <summary>
    /// Checks ADC voltages are same as the threshold setting they represent.
    /// </summary>
    /// <param name="pm">The pin map in use.</param>
    /// <param name="bank">The bank to test.</param>
    /// <param name="bankVoltage">The bank voltage, used for error reporting.</param>
    /// <param name="bankVoltageADC">The ADC count corresponding to the bank voltage parameter.</param>
    private void CheckInputThresholdAbsolute(PinMapping pm, int bank, int bankVoltage, int bankVoltageADC, int fraction)
    {
      // Set input threshold to high bank voltage and note ADC reading
      SetInputVoltageThreshold(pm, bank, bankVoltage * fraction / 256);
      // For example, 3300 mV with fraction 85 sets the threshold to 3300*85/256 = 1095 mV; the
      // expected reading is derived the same way from the measured bank value.
      int readADC = (int)m_hwif.ReadVoltageFromADC(bank, m_inputThresholdADCChannel);

      // Check threshold voltage reading has changed by correct amount
      int expectedADC = (int)(bankVoltageADC * fraction / 256);
      // Tolerance is the larger of 5% of the set bank voltage and 25. For example, 3300 mV gives
      // 165, while 400 mV gives 20, so 25 is used.
      int absoluteOffset = (int)(bankVoltage * m_inputThresholdAbsolutePercentError / 100);
      absoluteOffset = absoluteOffset < m_inputThresholdADCAbsoluteError ? m_inputThresholdADCAbsoluteError : absoluteOffset;
      if (Math.Abs(readADC - expectedADC) > absoluteOffset)
      {
        AppendError("Bank {0} voltage read as {1} mV.\n"
              + "Variable input threshold set to {2}/256 of the bank voltage.\n"
              + "Value read from the ADC was read {3} mV, expected {4} mV.",
              bank, bankVoltageADC, fraction, readADC, expectedADC);
        ++m_failures;
      }
    }

    /// <summary>
    /// Convenience function to simultaneously set the variable input threshold voltage on <i>m_hwif</i> and update <i>pm</i>.
    /// </summary>
    /// <param name="pm">The pin map to update.</param>
    /// <param name="bank">Applicable bank to pin map.</param>
    /// <param name="voltage">Varible input threshold to set for input threshold pin.</param>
    private void SetInputVoltageThreshold(PinMapping pm, int bank, int voltage)
    {
      if (bank == 1)
      {
        pm.InputVoltageThresholdBank1 = voltage;
      }
      else
      {
        pm.InputVoltageThresholdBank2 = voltage;
      }

      // Each threshold change reprograms the whole pin map, then waits 50 ms before any ADC read.
      m_hwif.SetupPinMap(pm, false);

      NativeMethods.Sleep(50);
    }
  }
}
