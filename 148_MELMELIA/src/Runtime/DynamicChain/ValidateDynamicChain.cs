/*
 * Checks a JTAG chain on the hardware and reports problems through an IOutputHandler. Validate
 * runs three marker-padded variable-length scans (ID codes, instruction register length, BYPASS
 * device count) whose results collect in one ValidateStatus, judges them together in
 * AnalyseInitialScanData, and then sets TCK to the chain's target frequency. After that it can
 * measure each device's boundary scan register length, and finally puts every device in PRELOAD
 * and scans the safe bitstream. Broken chain faults in the first three scans are held back so the
 * analysis step raises the exception that fits the collected results.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using MELMELIA.Common;
using MELMELIA.NetClasses;
using MELMELIA.Hwif;
using MELMELIA.Runtime.Circuit;
using MELMELIA.Runtime.Output;
using MELMELIA.Runtime.DynamicChain;

namespace MELMELIA.Runtime.DynamicChain
{
    /// <summary>
    /// Class that performs validation
    /// </summary>
    ///
    internal class ValidateDynamicChain
    {
        /// <summary>
        /// Output for the validation
        /// </summary>
        private readonly IOutputHandler OutputHandler;

        /// <summary>
        /// The hardware
        /// </summary>
        private readonly HardwareHandle Hwif;

        /// <summary>
        /// The JTAG chain
        /// </summary>
        private readonly JtagChain Chain;

        /// <summary>
        /// Sets the fields
        /// </summary>
        /// <param name="hwif">The hardware to validate</param>
        /// <param name="chain">The JTAG chain to validate</param>
        /// <param name="outputHandler">Output object for specifying where the output goes</param>
        public ValidateDynamicChain(HardwareHandle hwif, JtagChain chain, IOutputHandler outputHandler)
        {
            OutputHandler = outputHandler;
            Hwif = hwif;
            Chain = chain;
        }

        /// <summary>
        /// To verify the hardware and connections as being valid by performing various scans
        /// and output any problems with the devices in the chain to the user.
        /// </summary>
        public void Validate()
        {
            // The three scans, the analysis and the frequency switch share one StoreScanData
            // scope; CheckDrLengths opens its own and the safe bitstream scan runs outside both.
            using (new StoreScanData(Hwif))
            {
                // Expected IR length and device count are taken from the chain here; a scan that
                // throws leaves its Returned and Clean flags false and its found value 0.
                ValidateStatus validateStatus = new ValidateStatus(Hwif.DynamicChainDebug, Chain.Subchain, Hwif.TckFrequency, Chain.IrLength, (uint)Chain.ComponentCount);

                try
                {
                    if(Hwif.DynamicChainDebug && Hwif.DynamicChainDebugJtagData)
                    {
                        OutputText( "> Outputting JTAG data. The marker data is highlighted in TDI data and expected location highlighted in TDO.\n" );
                    }

                    // A BrokenChainException from any scan skips the scans after it; the flags
                    // each one left in validateStatus still reach the analysis.
                    IdCodeScan(validateStatus);
                    IrLengthScan(validateStatus);
                    DeviceCountScan(validateStatus);
                }
                catch(BrokenChainException) 
                {
                    //Suppress the exception as AnalyseInitialScanData() will raise the correct exception.
                    //If we don't suppress the exception raised here then we may get the wrong exception. E.g.
                    //this could raise a broken chain  when really a there is an id code mismatch.
                }

                AnalyseInitialScanData(validateStatus);
                // Reached only when the analysis passed, since AnalyseInitialScanData throws on
                // any failure.
                SwitchToTargetFrequency();
            }

            // CheckDrLengths returns false without scanning unless DynamicChainDebug is set; a
            // true result is treated as failure.
            bool DrLengthDebug = CheckDrLengths();
            // The safe bitstream is scanned before the DR length result is acted on, so a debug
            // failure still leaves the devices in PRELOAD with it applied.
            ScanSafeBitstream();

            if(DrLengthDebug)
            {
                throw CreateValidateFailureException();
            }

            if(Hwif.DynamicChainDebug)
            {
                OutputText( "Check Chain completed OK on subchain '" + Chain.Subchain + "'.\n" );
            }
        }

        private void IdCodeScan(ValidateStatus validateStatus)
        {
            DataSet dataSet = null;
            
            try
            {
                // 12 bytes give 96 input bits, the marker bytes then ones; PrintDebugInfo gets the
                // same 96 as the marker length and ComponentCount * 32 as its offset, e.g. 3
                // devices give an expected length and offset of 96 bits.
                byte[] wholeDrIn = 
                {
                    0x96, 0xE3, 0x2D, 0x69,
                    0xFF, 0xFF, 0xFF, 0xFF,

                    0xFF, 0xFF, 0xFF, 0xFF
                };

                // The return value becomes IdCodeScanClean, and DrScanLength, the length the
                // hardware found, bounds how many bits are decoded below.
                validateStatus.IdCodeScanClean = Hwif.VariableLengthScan(DataSetType.Channel2, (uint)(Chain.ComponentCount * 32), 8192, wholeDrIn, (uint)wholeDrIn.Length * 8, out dataSet, out uint DrScanLength);
                // Set only after VariableLengthScan returns, so a throw leaves it false and
                // PrintIdCodeScanDetail reports a broken chain.
                validateStatus.IdCodeScanReturned = true;

                // Unpack id-codes & bypass bits from scan:
                List<uint> idCodes = ExtractIdCodesFromDataSet(dataSet, DrScanLength);
                // Decoded codes are checked against each component's BSDL in Chain.Components
                // order.
                validateStatus.IdCodeChecker = new MELMELIA.Common.IdcodeChecker(idCodes, Chain.Components.Select(c => c.Bsdl));
            }
            finally
            {
                // The dump is skipped if the handle was disposed or no data came back, which also
                // covers a throw before dataSet was assigned.
                if(!Hwif.IsDisposed && dataSet != null)
                {
                    PrintDebugInfo(Hwif, "Data Register scan to get ID codes", dataSet, 96, Chain.ComponentCount * 32);
                }
            }
        }

        private void PrintDebugInfo( HardwareHandle hwif, string title, DataSet data, int magicByteLength, int magicByteOffset)
        {
            // Prints only when both DynamicChainDebug and DynamicChainDebugJtagData are set; the
            // marker length and offset let PrintScan highlight the marker, and the safe bitstream
            // dumps pass -1 as the length.
            if(hwif.DynamicChainDebug && hwif.DynamicChainDebugJtagData)
            {
                OutputText( "> " + title );
                data.PrintScan(new PrintFormattedTextString(OutputFormattedText), magicByteLength, magicByteOffset);
            }
        }

        // Empty devices (with bypass wired in on chain) are printed as a zero.
        private List<uint> ExtractIdCodesFromDataSet(DataSet dataSet, UInt32 offset)
        {
            List<uint> idCodes = new List<uint>();
            int BypassBitsFound = 0;
            UInt32 DrPos = 0;

            // A 0 bit is taken as a one-bit BYPASS register and stored as 0; a 1 bit starts a
            // 32-bit ID code whose other 31 bits are read next. The bound is only checked between
            // devices, so a code starting near offset can read past it.
            while (DrPos < offset)
            {
                uint IdCodeEnDevice;
                if (dataSet.GetCell(DrPos++) == 0)
                {
                    BypassBitsFound++;
                    IdCodeEnDevice = 0x0;
                }
                else
                {
                    // The 1 already read sits at the top and each of the 31 right shifts moves it
                    // down, so the first bit read ends as bit 0: a 1 followed by 31 zeros gives
                    // 0x80000000 >> 31 = 0x00000001.
                    IdCodeEnDevice = 0x80000000;

                    for (int i = 0; i < 31; i++)
                    {
                        IdCodeEnDevice >>= 1;

                        if (dataSet.GetCell(DrPos++) != 0)
                        {
                            IdCodeEnDevice |= 0x80000000;
                        }
                    }

                    BypassBitsFound = 0;

                    // An all-ones value is neither stored nor followed by further decoding, even
                    // if bits remain before offset.
                    if (IdCodeEnDevice == 0xffffffff)
                    {
                        break; // end of data, ID-code all 1s are invalid
                    }
                }

                // collect items in reverse order
                idCodes.Add(IdCodeEnDevice);
            }

            // Reversing puts the last device decoded first in the returned list.
            idCodes.Reverse();
            return idCodes;
        }

        private void IrLengthScan(ValidateStatus validateStatus)
        {
            DataSet dataSet = null;

            try
            {
                // 8 bytes give 64 input bits, 16 ones, the marker bytes, 16 ones; 64 is also the
                // marker length printed at an offset of Chain.IrLength bits.
                byte[] wholeIrIn = 
                {
                    0xFF, 0xFF,
                    0x96, 0xE3, 0x2D, 0x69,
                    0xFF, 0xFF
                };

               // Channel1 carries the Instruction Register scan, while the ID code and BYPASS
               // scans use Channel2 for the Data Register.
               validateStatus.IrLengthScanClean = Hwif.VariableLengthScan(DataSetType.Channel1, Chain.IrLength, 8192, wholeIrIn, (uint)wholeIrIn.Length * 8, out dataSet, out uint irLength);
               validateStatus.IrLengthScanReturned = true;
               // AnalyseInitialScanData compares this found length with Chain.IrLength.
               validateStatus.IrLengthFound = irLength;
                
               // The captured bits, cut to the found length, are kept so PrintIrLengthScanDetail
               // can compare them with the BSDL files.
               validateStatus.IrLengthCaptureData = new MELMELIA.Common.XJInteger.IntValue(dataSet.GetInData(), irLength);

                // The checker reports through OutputText and OutputWarning, each line indented by
                // two spaces.
                validateStatus.IrLengthChecker = new MELMELIA.Common.IrCaptureChecker(
                    Chain.Components.Select(c => c.Bsdl),
                    (t => OutputText("  " + t)),
                    (w => OutputWarning("  " + w)));
            }

            finally
            {
                if(!Hwif.IsDisposed && dataSet != null)
                {
                    PrintDebugInfo(Hwif, "Instruction Register scan to get Instruction Register lengths", dataSet, 64, (int)Chain.IrLength);
                }
            }
        }


        private void DeviceCountScan(ValidateStatus validateStatus)
        {
            DataSet dataSet = null;

            try
            {
                // only BYPASS data in here 
                byte[] wholeDrIn = 
                {
                    0x96, 0xE3, 0x2D, 0x69
                };
 
                // 32 input bits of marker only; the expected length is one bit per component and
                // the found length becomes DeviceCountFound.
                validateStatus.DeviceCountScanClean = Hwif.VariableLengthScan(DataSetType.Channel2, (uint)Chain.ComponentCount, 256, wholeDrIn, (uint)wholeDrIn.Length * 8, out dataSet, out UInt32 uDeviceCount);
                validateStatus.DeviceCountScanReturned = true;
                validateStatus.DeviceCountFound = uDeviceCount;
            }
            finally
            {
                if(!Hwif.IsDisposed && dataSet != null)
                {
                    PrintDebugInfo(Hwif, "BYPASS Data Register scan to get device count", dataSet, 32, Chain.ComponentCount);
                }
            }
        }

        public void AnalyseInitialScanData(ValidateStatus validateStatus)
        {
            // work out how many devices (if any) have failed...
            bool IrLengthCorrect = validateStatus.IrLengthExpected == validateStatus.IrLengthFound;
            bool DeviceCountCorrect = validateStatus.DeviceCountExpected == validateStatus.DeviceCountFound;

            // Every scan must be clean, lengths and counts must match and the ID code checker must
            // report no error; testing IdCodeScanClean first keeps the && from reading
            // IdCodeChecker when the ID scan was not clean.
            bool OK = validateStatus.IdCodeScanClean && !validateStatus.IdCodeChecker.HasError;
            OK &= validateStatus.IrLengthScanClean;
            OK &= IrLengthCorrect;
            OK &= validateStatus.DeviceCountScanClean;
            OK &= DeviceCountCorrect;

            // With TCK warnings suppressed nothing is printed and no BrokenChainException comes
            // from here; a failure then shows only as the HardwareException below.
            if(!SuppressTckWarnings())
            {
                // Details print on failure, or on success in debug mode.
                if(!OK || validateStatus.DebugMode)
                {
                    if(OK)
                    {
                        OutputText("Running Check Chain in TRST Validate step on subchain '" + validateStatus.Subchain + "'.\n");
                    }
                    else
                    {
                        OutputError("Error running TRST Validate step on subchain '" + validateStatus.Subchain + "'.\n");
                    }
                    OutputText( "TCK frequency for validation: " + validateStatus.Frequency.FormatMHz() + " MHz\n" );

                    // Each print method throws BrokenChainException when its scan never returned,
                    // so the first such scan in this order sets the message and the final throw is
                    // not reached.
                    PrintIdCodeScanDetail(validateStatus);
                    PrintIrLengthScanDetail(validateStatus, IrLengthCorrect);
                    PrintDeviceCountScanDetail(validateStatus, DeviceCountCorrect);
                }
            }

            if (!OK)
            {
                throw CreateValidateFailureException();
            }
        }

        private void PrintIdCodeScanDetail( ValidateStatus validateStatus)
        {
            if(validateStatus.IdCodeScanReturned)
            {
                // if we read a valid set of device ids then show them...
                if (validateStatus.IdCodeChecker.IdCodesRead.Any())
                {
                    OutputText("ID codes read:");
                    // GetLineSeparatedIDCodes already ends each code with a newline, hence the
                    // output without one.
                    OutputTextNoNewLine(GetLineSeparatedIDCodes(validateStatus.IdCodeChecker.IdCodesRead));
                }

                if (validateStatus.IdCodeChecker.HasError)
                {
                    foreach(string line in validateStatus.IdCodeChecker.GetFullReport() )
                    {
                        OutputText(line);
                    }
                }

                // if we get back something other than the transmitted binary sequence...
                // this will be reported as an invalid datum.
                if( !validateStatus.IdCodeScanClean )
                {
                    OutputText("Invalid data seen after the magic value in ID code scan.");
                }

                OutputText("");
            }
            else
            {
                throw new BrokenChainException("Broken chain detected performing first Data Register scan in TRST Validate step in subchain '" + validateStatus.Subchain + "'.");
            }
        }


        /// <summary>
        /// One line per code: 0 (a BYPASS position) as 0b0 without indent, others as two spaces and
        /// eight upper-case hex digits, e.g. 1 prints as 0x00000001; an empty input gives one No ID
        /// codes read line.
        /// </summary>
        private static string GetLineSeparatedIDCodes(IEnumerable<uint> IdCodes)
        {
            StringBuilder sb = new StringBuilder();
            if(!IdCodes.Any())
            {
                sb.AppendLine( "No ID codes read" );
            }
            foreach (uint id in IdCodes)
            {
                // special for when we can't read the device, as it's disabled.
                if (id == 0x0)
                {
                    sb.AppendLine( "0b0" );
                }

                else
                {
                    sb.AppendLine( string.Format( "  0x{0:X8}", id ) );
                }
            }
            return sb.ToString();
        }

        private void PrintIrLengthScanDetail( ValidateStatus validateStatus, bool isIrLengthCorrect)
        {
            if(validateStatus.IrLengthScanReturned)
            {
                // The expected length is printed only on mismatch, the found length always.
                if(!isIrLengthCorrect)
                {
                    OutputText(string.Format( "Instruction Register length expected: {0}", validateStatus.IrLengthExpected ));
                }
                OutputText( string.Format( "Instruction Register length found: {0}", validateStatus.IrLengthFound ) );

                if( !validateStatus.IrLengthScanClean )
                {
                    OutputText( "Invalid data seen after the magic value in Instruction Register length scan." );
                }

                // The capture is compared with the BSDL files only when the found length matched
                // the expected one.
                if(isIrLengthCorrect)
                {
                    OutputText( "Comparing Instruction Register capture to BSDL files" );
                    validateStatus.IrLengthChecker.CheckAgainst(validateStatus.IrLengthCaptureData, true);
                        
                }
                OutputText( "" );
            }
            else
            {
                throw new BrokenChainException("Broken chain detected performing first Instruction Register scan in TRST Validate step in subchain '" + validateStatus.Subchain + "'.");
            }
        }


        private void PrintDeviceCountScanDetail(ValidateStatus validateStatus, bool isDeviceCountCorrect)
        {
            if (validateStatus.DeviceCountScanReturned)
            {
                // As with the IR length, the expected count is printed only on mismatch.
                if(!isDeviceCountCorrect)
                {
                    OutputText(string.Format("Device count expected: {0}", validateStatus.DeviceCountExpected));
                }
                OutputText(string.Format("Device count found using BYPASS: {0}", validateStatus.DeviceCountFound));

                if( !validateStatus.DeviceCountScanClean )
                {
                    OutputText( "Invalid data seen after the magic value in BYPASS Data Register scan." );
                }

                OutputText( "" );
            }
            else
            {
                throw new BrokenChainException("Broken chain detected performing BYPASS Data Register scan to count devices in TRST Validate step in subchain '" + validateStatus.Subchain + "'.");
            }
        }

        private void SwitchToTargetFrequency()
        {
            try
            {
                Frequency prevFreq = Hwif.TckFrequency;
                // AutoSetFrequency may change Hwif.TckFrequency; the old value is kept only to
                // decide whether to print the new one.
                Chain.AutoSetFrequency(Hwif.Config.AutoSkew);
                if (Hwif.DynamicChainDebug && Hwif.TckFrequency != prevFreq)
                {
                    OutputText("Updating TCK frequency: " + Hwif.TckFrequency.FormatMHz() + " MHz\n");
                }
            }
            catch (BrokenChainException ex)
            {
                // The target frequency and subchain are put before the original message; the
                // original exception is not attached as inner.
                throw new BrokenChainException(string.Format("Calculating skew for target frequency ({0}) failed for subchain '{1}':\n{2}", Chain.TargetFrequency.ToString(), Chain.Subchain, ex.Message));
            }
        }

        /// <summary>
        /// Prints the Dr lengths of devices in the chain
        /// </summary>
        private bool CheckDrLengths()
        {
            if(!Hwif.DynamicChainDebug)
            {
                return false;
            }

            using(new StoreScanData(Hwif))
            {
                try
                {
                    // Components go to the hardware in the reverse of ComponentScanOrder.
                    List<ComponentBsdlInfo> orderedComponentList = Chain.ComponentScanOrder.Select(c => c.Bsdl).Reverse().ToList();

                    // Runs without cancellation and reports through OutputFormattedText and
                    // OutputError; its bool is handed back to Validate as a failure flag.
                    bool CheckDebug = Hwif.CheckDrLengths(orderedComponentList, System.Threading.CancellationToken.None,
                        false, OutputFormattedText, OutputError);
                

                    OutputText("");

                    return CheckDebug;
                }
                catch( BrokenChainException )
                {
                    // Rethrown with a message naming the subchain; the original message is
                    // dropped.
                    throw new BrokenChainException("Broken chain detected on subchain '" + Chain.Subchain + "' measuring Boundary Scan Register length of each device in turn.");
                }
            }
        }

        private void ScanSafeBitstream()
        {
            // must force all devices to be in PRELOAD
            NCInstruction[] deviceInstructions = new NCInstruction[Chain.ComponentScanOrder.Count];
            for(int i=0; i < Chain.ComponentScanOrder.Count; i++)
            {
                deviceInstructions[i] = NCInstruction.PRELOAD;
            }
            // One PRELOAD per device in ComponentScanOrder, loaded by the IR scan that follows.
            Chain.SetDeviceInstruction(deviceInstructions);

            try
            {
                // The IR scan loads PRELOAD and the DR scan after it applies the safe bitstream;
                // both pass JtagState.IdleHoldDr.
                Hwif.ScanIR( JtagState.IdleHoldDr, true );
            }
            catch(BrokenChainException)
            {
                throw new BrokenChainException("Broken chain detected when scanning all JTAG devices in subchain '" + Chain.Subchain + "' into PRELOAD."  );
            }
            finally
            {
                // Runs in finally, so the IR is dumped even when the scan failed, with -1 as
                // marker length and the current IR length as offset.
                PrintDebugInfo(Hwif, "Instruction Register scan to place all devices into PRELOAD", Hwif.Ir, -1, (int)Hwif.IrLength);
            }

            try
            {
                Hwif.ScanDR( JtagState.IdleHoldDr, true );
            }
            catch(BrokenChainException)
            {
                // The words with all devices are added only in debug mode.
                throw new BrokenChainException("Broken chain detected on first Boundary Scan Register scan "
                    + (Hwif.DynamicChainDebug ? "with all devices " : "") + "in PRELOAD with subchain '" + Chain.Subchain + "'.");
            }
            finally
            {
                PrintDebugInfo(Hwif, "Boundary Scan Register scan to apply the safe bitstream", Hwif.Dr, -1, (int)Hwif.DrLength);
            }
        }

        private static Exception CreateValidateFailureException()
        {
            // Validate and AnalyseInitialScanData both throw this same HardwareException, so any
            // failed check gives callers one message.
            return new HardwareException("Check Chain in TRST Validate step failed.");
        }

        /// <summary>
        /// Output method allowing the text not use formatting information.
        /// </summary>
        private void OutputTextNoNewLine(string t)
        {
            // Null becomes an empty string and no newline is added, unlike OutputText.
            OutputHandler.TextOutput(OutputTextType.UserText, null, t ?? "");
        }

        /// <summary>
        /// Output method allowing the text to use a format string
        /// </summary>
        /// <param name="t">The text to print</param>
        /// <param name="format">The format to print as</param>
        private void OutputFormattedText(string t, string format)
        {
            // The format string is parsed per call; this is the callback handed to CheckDrLengths
            // and, wrapped, to PrintScan.
            OutputHandler.TextOutput(OutputTextType.UserText, OutputFormatSettings.ParseString(format), t ?? "");
        }

        private void OutputText(string t)
        {
            // Appends a newline; OutputWarning and OutputError do the same under their own text
            // types.
            OutputHandler.TextOutput(MELMELIA.Runtime.Output.OutputTextType.UserText, null, t + "\n");
        }

        private void OutputWarning(string w)
        {
            OutputHandler.TextOutput(MELMELIA.Runtime.Output.OutputTextType.Warning, null, w + "\n");
        }

        private void OutputError(string e)
        {
            OutputHandler.TextOutput(MELMELIA.Runtime.Output.OutputTextType.Error, null, e + "\n");
        }

        private bool SuppressTckWarnings()
        {
            // Reads the flag from the chain's own Hwif, not the Hwif field, and gives false when
            // either is null.
            return Chain?.Hwif?.SuppressTckWarnings ?? false;
        }
    }
}
