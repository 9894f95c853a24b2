/*
 * Carries out the script runtime's built-in calls by passing each one to one of four collaborators
 * given to the constructor. The IO interface handles dialogs, alerts, keystrokes, file context,
 * output and cancellation. The JTAG runtime gives access to the chain and hardware interface,
 * waveform markers and flushing. The circuit query goes into SVF/STAPL runs, and the test history
 * answers result lookups. Results go back as IntValue/StringValue through ref parameters or return
 * values. Shorter overloads fill in defaults and call the fullest form, so input boxes, message
 * boxes, file dialogs, RUNSVF and RUNSTAPL each do their real work in one method.
 */
using MELMELIA.XJEase.Target;
using System;
using System.Windows.Forms;
using MELMELIA.FileDebug;
using MELMELIA.Hwif;
using MELMELIA.Common;
using MELMELIA.Common.XJInteger;
using MELMELIA.IO;
using MELMELIA.ProjectClasses;
using HighResolutionSleep = MELMELIA.Common.HighResolutionSleep;

namespace MELMELIA.XJEase.Runtime
{
    /// <summary>
    /// Implements all syscalls.
    /// </summary>
    public class TargetSyscalls : ITargetSys
    {
        /// <summary>
        /// Used for the alert, keystroke, input box, message box and file dialog events, for
        /// resolving project paths, and as the output and cancellation source for SLEEP and SYSTEM.
        /// </summary>
        private readonly IRuntimeIo m_io;
        /// <summary>
        /// Supplies the chain and its hardware interface, the access checks, the waveform markers,
        /// the Flush wrappers and the ModuleDepth counter.
        /// </summary>
        private readonly IRuntimeJtag m_jtag;
        private readonly IRuntimeCircuitQuery m_circuitQuery;
        /// <summary>
        /// Shared history read by HAS_RUN, RESULTOF and HAS_PASSED, so answers depend on which
        /// results it holds when the call is made.
        /// </summary>
        private readonly TestFunctionHistory m_testFunctionHistory;

        internal TargetSyscalls(IRuntimeIo io, IRuntimeJtag jtag, IRuntimeCircuitQuery circuitQuery, TestFunctionHistory testFunctionHistory)
        {
            m_io = io;
            m_jtag = jtag;
            m_circuitQuery = circuitQuery;
            m_testFunctionHistory = testFunctionHistory;
        }

        public void Asc(StringValue @char, ref IntValue result)
        {
            result = @char.Asc();
        }

        public void Char(IntValue ascii, ref StringValue result)
        {
            result = ascii.Char();
        }

        public void Bin(IntValue value, ref StringValue result)
        {
            result = (StringValue)value.ToString(2);
        }

        public void Dec(IntValue value, ref StringValue result)
        {
            result = (StringValue)value.ToString(10);
        }

        public void Hex(IntValue value, ref StringValue result)
        {
            result = (StringValue)value.ToString(16);
        }

        public void Strtoint(StringValue @string, ref IntValue result)
        {
            result = @string.ToInt();
        }

        public void Log(IntValue value, ref IntValue result)
        {
            result = value.Log();
        }

        public void Alert()
        {
            m_io.OnAlert();
        }

        /// <summary>
        /// A FormatException from a bad format string is rethrown as XJEaseRuntimeException with
        /// the same message and the original as inner exception, so scripts see an ordinary runtime
        /// error.
        /// </summary>
        public void Format(IntValue value, StringValue format, ref StringValue result)
        {
            try
            {
                result = (StringValue)value.Format(format.Value);
            }
            catch (FormatException e)
            {
                throw new XJEaseRuntimeException(e.Message, e);
            }
        }

        /// <summary>
        /// Refused on the original XJLink hardware type; on other links it reports the signal
        /// generator's base frequency converted to Hz.
        /// </summary>
        public void GetOscOutputFrequency(ref IntValue frequency)
        {
            var hwif = m_jtag.Chain.Hwif;
            if (hwif.Type == XJLinkType.XJLink)
                throw new XJEaseRuntimeException("Cannot use GET_OSC_OUTPUT_FREQ when using an original XJLink");

            frequency = new IntValue(hwif.SigGenBaseFrequency.ToHz());
        }

        public void SetOscOutputFrequency(IntValue freq)
        {
            var hwif = m_jtag.Chain.Hwif;
            if (hwif.Type == XJLinkType.XJLink)
                throw new XJEaseRuntimeException("Cannot use SET_OSC_OUTPUT_FREQ when using an original XJLink");

            // Set to minimum frequency when oscillator is enabled
            if (freq.Value != 0 && freq.Value < 10000)
                freq = new IntValue(10000u);

            // Values wider than 31 bits saturate to int.MaxValue because Frequency.FromHz takes an
            // int; after the earlier clamp, 5000 becomes 10000 while 0 is passed through
            // unchanged. The assignment is handed to FlushIfInHoldoff as a lambda instead of being
            // done here directly.
            m_jtag.FlushIfInHoldoff(() => hwif.SigGenBaseFrequency = Frequency.FromHz(freq.ValueWidth <= 31 ? (int)freq.Value : int.MaxValue));
        }

        /// <summary>
        /// Checks availability first, so unlike WAITKEY it returns at once, giving a default
        /// IntValue when no keystroke is waiting.
        /// </summary>
        public void GetKey(ref IntValue result)
        {
            if (m_io.IsKeystrokeAvailable())
                result = new IntValue((uint)m_io.WaitForKeystroke());
            else
                result = new IntValue();
        }

        /// <summary>
        /// A test passes when its stored result is zero: result 0 gives true, result 3 gives false.
        /// ResultOf throws for a test that has not run, so HAS_PASSED reports that same error
        /// instead of returning false.
        /// </summary>
        public void HasPassed(StringValue function, ref IntValue result)
        {
            IntValue resultOfFunction = new IntValue();
            ResultOf(function, ref resultOfFunction);
            result = new IntValue(resultOfFunction.IsZero);
        }

        /// <summary>
        /// Returns false for a known test that has not run, but still throws when the name cannot
        /// be resolved in the test list.
        /// </summary>
        public void HasRun(StringValue function, ref IntValue result)
        {
            result = m_testFunctionHistory.HasRun(function.Value);
        }

        public void InputBox(StringValue prompt, StringValue title, StringValue defaultInput, ref StringValue input)
        {
            InputBox(prompt, title, defaultInput, default(StringValue), ref input);
        }

        public void InputBox(StringValue prompt, StringValue title, StringValue defaultInput, StringValue imageFilename, ref StringValue input)
        {
            // Throwaway flag for the overloads that have no cancelled output.
            IntValue ignoredWhenCancelled = new IntValue();
            InputBox(prompt, title, defaultInput, imageFilename, ref input, ref ignoredWhenCancelled);
        }

        public void InputBox(StringValue prompt, StringValue title, StringValue defaultInput, ref StringValue input, ref IntValue cancelled)
        {
            InputBox(prompt, title, defaultInput, default(StringValue), ref input, ref cancelled);
        }

        /// <summary>
        /// The image is created and validated against the IO context before the dialog is raised. A
        /// null reply from OnInputBox means cancel: cancelled becomes true and input becomes an
        /// empty string, so the script never receives null.
        /// </summary>
        public void InputBox(StringValue prompt, StringValue title, StringValue defaultInput, StringValue imageFilename, ref StringValue input, ref IntValue cancelled)
        {
            var image = MessageBoxImage.CreateAndValidate(imageFilename, m_io.IoContext);
            var inputBoxArgs = new InputBoxEventArgs(prompt.Value, title.Value, defaultInput.Value, image);
            string result = m_io.OnInputBox(inputBoxArgs);

            cancelled = result == null;
            input = result ?? "";
        }

        public void MessageBox(StringValue message, StringValue title, IntValue iconVal, IntValue buttonsVal, ref IntValue result)
        {
            MessageBox(message, title, iconVal, buttonsVal, default(StringValue), ref result);
        }

        public void MessageBox(StringValue message, StringValue title, IntValue iconVal, IntValue buttonsVal, StringValue imageFilename, ref IntValue result)
        {
            result = MessageBox(message, title, iconVal, buttonsVal, imageFilename, false);
        }

        public void MessageBoxAsync(StringValue message, StringValue title, IntValue iconVal, IntValue buttonsVal)
        {
            MessageBoxAsync(message, title, iconVal, buttonsVal, default(StringValue));
        }

        public void MessageBoxAsync(StringValue message, StringValue title, IntValue iconVal, IntValue buttonsVal, StringValue imageFilename)
        {
            MessageBox(message, title, iconVal, buttonsVal, imageFilename, true);
        }

        /// <summary>
        /// Shared by the sync and async message boxes. In async mode it returns 0 whatever
        /// OnMessageBox gave back; otherwise the handler's result is cast to uint. Icon and button
        /// codes pass through the helpers below, where unknown codes fall back to no icon and an OK
        /// button.
        /// </summary>
        private IntValue MessageBox(StringValue message, StringValue title, IntValue iconVal, IntValue buttonsVal, StringValue imageFilename, bool async)
        {
            MessageBoxEventArgs CreateMessageBoxEventArgs()
            {
                var icon = GetMessageBoxIcon(iconVal);
                var buttons = GetMessageBoxButtons(buttonsVal);
                var image = MessageBoxImage.CreateAndValidate(imageFilename, m_io.IoContext);
                return new MessageBoxEventArgs(message.Value, title.Value, icon, buttons, image, async);
            }

            var messageBoxArgs = CreateMessageBoxEventArgs();
            var result = m_io.OnMessageBox(messageBoxArgs);
            if (async)
                return new IntValue(0);

            return new IntValue((uint)result);
        }

        public void ShowOpenFileDialog(StringValue title, XJEaseArray<StringValue> filters, ref StringValue filename)
        {
            IntValue ignoredWhenCancelled = new IntValue();
            ShowOpenFileDialog(title, filters, default(StringValue), ref filename, ref ignoredWhenCancelled);
        }

        public void ShowOpenFileDialog(StringValue title, XJEaseArray<StringValue> filters, ref StringValue filename, ref IntValue cancelled)
        {
            ShowOpenFileDialog(title, filters, default(StringValue), ref filename, ref cancelled);
        }

        public void ShowOpenFileDialog(StringValue title, XJEaseArray<StringValue> filters, StringValue initialPath, ref StringValue filename)
        {
            IntValue ignoredWhenCancelled = new IntValue();
            ShowOpenFileDialog(title, filters, initialPath, ref filename, ref ignoredWhenCancelled);
        }
        
        /// <summary>
        /// The title falls back to "Open File" when the script's title is blank; the handler's
        /// string is then turned into a filename and a cancelled flag.
        /// </summary>
        public void ShowOpenFileDialog(StringValue title, XJEaseArray<StringValue> filters, StringValue initialPath, ref StringValue filename, ref IntValue cancelled)
        {
            var openFileEventArgs = CreateFileDialogArgs(title, filters, initialPath, "Open File");

            string result = m_io.OnShowOpenFileDialog(openFileEventArgs);
            (filename, cancelled) = GetFileDialogResult(result);
        }

        public void ShowSaveFileDialog(StringValue title, XJEaseArray<StringValue> filters, ref StringValue filename)
        {
            IntValue ignoredWhenCancelled = new IntValue();
            ShowSaveFileDialog(title, filters, default(StringValue), ref filename, ref ignoredWhenCancelled);
        }

        public void ShowSaveFileDialog(StringValue title, XJEaseArray<StringValue> filters, ref StringValue filename, ref IntValue cancelled)
        {
            ShowSaveFileDialog(title, filters, default(StringValue), ref filename, ref cancelled);
        }

        public void ShowSaveFileDialog(StringValue title, XJEaseArray<StringValue> filters, StringValue initialPath, ref StringValue filename)
        {
            IntValue ignoredWhenCancelled = new IntValue();
            ShowSaveFileDialog(title, filters, initialPath, ref filename, ref ignoredWhenCancelled);
        }

        public void ShowSaveFileDialog(StringValue title, XJEaseArray<StringValue> filters, StringValue initialPath, ref StringValue filename, ref IntValue cancelled)
        {
            // Same path as the open dialog, with "Save File" as the fallback title.
            var saveFileEventArgs = CreateFileDialogArgs(title, filters, initialPath, "Save File");
            string result = m_io.OnShowSaveFileDialog(saveFileEventArgs);
            (filename, cancelled) = GetFileDialogResult(result);
        }

        /// <summary>
        /// Builds the dialog arguments, validating the filter strings and resolving the initial
        /// path against the IO context.
        /// </summary>
        private FileDialogEventArgs CreateFileDialogArgs(StringValue title, XJEaseArray<StringValue> filterStrings, StringValue initialPath, string defaultTitle)
        {
            string GetTitle()
            {
                // use defaultFileDialogTitle if actual title is empty or whitespace
                if (!string.IsNullOrWhiteSpace(title.Value))
                    return title.Value;

                return defaultTitle;
            }

            var filter = FileDialogFilter.CreateAndValidate(filterStrings);
            var initialPaths = FileDialogInitialPaths.CreateAndValidate(initialPath, m_io.IoContext);
            return new FileDialogEventArgs(GetTitle(), filter, initialPaths);
        }

        /// <summary>
        /// A null, empty or invalid path counts as a cancellation and yields an empty filename. Any
        /// other path is converted relative to the project before being returned with cancelled
        /// false.
        /// </summary>
        private (StringValue path, IntValue cancelled) GetFileDialogResult(string fullPath)
        {
            if (String.IsNullOrEmpty(fullPath) || !PathUtils.IsPathValid(fullPath))
                return ("", (IntValue)true);

            var pathRelativeToProject = m_io.IoContext.GetPathRelativeToProject(fullPath);
            return (pathRelativeToProject, (IntValue)false);
        }

        /// <summary>
        /// Refused on the original XJLink. The delay is turned into TCK cycles as ns * tckHz / 1e9
        /// with integer division. For example, 250 ns at 10 MHz gives 2,500,000,000 / 1,000,000,000
        /// = 2 cycles, truncated from 2.5. Multiplying before dividing keeps short delays from
        /// rounding to zero.
        /// </summary>
        public void NanoSleep(IntValue ns)
        {
            var hwif = m_jtag.Chain.Hwif;
            if (hwif.Type == XJLinkType.XJLink)
                throw new XJEaseRuntimeException("Cannot use NANO_SLEEP when using an original XJLink");

            // TDO will return wrong value if sleeping inside a move because it must be sampled between TCK edges
            m_jtag.CheckJtagAccess(true);
            // The waveform marker is recorded before the clocks are issued, after the access check
            // has passed.
            m_jtag.MarkWaveformScanEvent(WaveformScanEvents.NanoSleep);

            ulong tck = hwif.TckFrequency.ToHz();
            hwif.ClockChain(ns.Value * tck / 1000000000, false);
        }

        public void Now(ref IntValue result)
        {
            var ticks = FileDebugSystem.GetTimeStamp();
            result = new IntValue(ticks);
        }

        /// <summary>
        /// Only pins 1 to 20 are accepted. The requested time is rounded to a supported
        /// FrequencyReadTimePeriod, and the hardware read runs inside m_jtag.Flush, whose uint
        /// result is returned.
        /// </summary>
        public IntValue PinFrequency(IntValue pinNumArg, IntValue timeArg)
        {
            uint pinNum = pinNumArg.GetValue32();
            uint time = timeArg.GetValue32();

            if (pinNum < 1 || pinNum > 20)
                throw new XJEaseRuntimeException($"{pinNum} is not a valid XJLink pin number. " +
                                                 $"When reading pin frequency, pin number should be between " +
                                                 $"1 and 20");

            FrequencyReadTimePeriod freqReadPeriod = FrequencyRead.RoundTimePeriod(time);
            uint value = m_jtag.Flush(() => m_jtag.Chain.Hwif.GetPinFrequency(pinNum, freqReadPeriod));
            return new IntValue(value);
        }

        /// <summary>
        /// Same pin range check as PinFrequency; the voltage read also runs inside m_jtag.Flush.
        /// </summary>
        public IntValue PinVoltage(IntValue pinNumArg)
        {
            uint pinNum = pinNumArg.GetValue32();

            if (pinNum < 1 || pinNum > 20)
                throw new XJEaseRuntimeException($"{pinNum} is not a valid XJLink pin number. " +
                                                 $"When reading pin voltage, pin number should be between " +
                                                 $"1 and 20");

            uint value = m_jtag.Flush(() => m_jtag.Chain.Hwif.GetPinVoltage(pinNum));
            return new IntValue(value);
        }

        /// <summary>
        /// Throws through the history when the test has not run or cannot be found, so scripts
        /// should guard with HAS_RUN.
        /// </summary>
        public void ResultOf(StringValue function, ref IntValue result)
        {
            result = new IntValue(m_testFunctionHistory.GetResult(function.Value));
        }

        /// <summary>
        /// The short RUNSTAPL form passes options 0, while the short RUNSVF form below passes
        /// SvfStaplOptions.Stop.
        /// </summary>
        public void RunStapl(StringValue filename, StringValue action, StringValue devices, ref IntValue result)
        {
            RunStapl(filename, action, devices, new IntValue(0), ref result);
        }

        /// <summary>
        /// Order of steps: JTAG access check, waveform marker, then operation validation, before a
        /// new SvfStapl runs the file. The result is the number of devices checked.
        /// </summary>
        public void RunStapl(StringValue filename, StringValue action, StringValue devices, IntValue optionsValue, ref IntValue result)
        {
            m_jtag.CheckJtagAccess();
            m_jtag.MarkWaveformScanEvent(WaveformScanEvents.Stapl);
            m_jtag.ValidateOperation("use 'RUNSTAPL'");

            // The 32-bit option value is cast straight to the SvfStaplOptions enum with no range
            // check.
            var options = (SvfStaplOptions)(int) optionsValue.GetValue32();
            SvfStapl stapl = new SvfStapl(m_io, m_jtag, m_circuitQuery);
            uint devicesChecked = stapl.RunStapl(filename.Value, action.Value, devices.Value, options);
            result = new IntValue(devicesChecked);
        }

        public void RunSvf(StringValue filename, StringValue devices, ref IntValue result)
        {
            RunSvf(filename, devices, new IntValue((uint)SvfStaplOptions.Stop), ref result);
        }

        /// <summary>
        /// Follows the same check, mark and validate sequence as RUNSTAPL, then returns the SVF
        /// run's devices-checked count.
        /// </summary>
        public void RunSvf(StringValue filename, StringValue devices, IntValue optionsValue, ref IntValue result)
        {
            m_jtag.CheckJtagAccess();
            m_jtag.MarkWaveformScanEvent(WaveformScanEvents.Svf);
            m_jtag.ValidateOperation("use 'RUNSVF'");

            var options = (SvfStaplOptions)(int)optionsValue.GetValue32();
            SvfStapl stapl = new SvfStapl(m_io, m_jtag, m_circuitQuery);
            uint devicesChecked = stapl.RunSvf(filename.Value, devices.Value, options);
            result = new IntValue(devicesChecked);
        }

        /// <summary>
        /// The sleep takes the IO cancellation source, so a cancelled run can end a long SLEEP.
        /// </summary>
        public void Sleep(IntValue ms)
        {
            m_jtag.MarkWaveformScanEvent(WaveformScanEvents.Sleep);
            HighResolutionSleep.Sleep(TimeSpan.FromMilliseconds(ms.Value), m_io.Cancellation);
        }

        /// <summary>
        /// The command runs in the folder of the pack file when scripts come from one; otherwise it
        /// runs in the full path of the user files root.
        /// </summary>
        public void System(StringValue commandline, ref IntValue result)
        {
            var ioContext = m_io.IoContext;
            string currentDirectory = 
                ioContext is PackFileIoContext packFileContext 
                    ? global::System.IO.Path.GetDirectoryName(packFileContext.Filename)  // pack file (includes file name), get the folder
                    : ioContext.GetFullPath(""); // no pack file, just user files

            // Trace.Assert also fires in release builds, so a relative working directory is
            // reported there too.
            global::System.Diagnostics.Trace.Assert(PathUtils.IsAbsolute(currentDirectory));

            using (SysCmd sysCmd = new SysCmd(m_io.Output, currentDirectory, m_io.Cancellation))
            {
                uint res = sysCmd.Run(commandline.Value);

                // There are three cases:
                // res == 0 - command line successfully ran through os
                // res > 0 - system error while running command line
                // res == Int32.max - command line was cancelled
                result = new IntValue(res);
            }
        }

        /// <summary>
        /// Raises the alert first, then waits for a keystroke and returns its code.
        /// </summary>
        public void WaitKey(ref IntValue result)
        {
            m_io.OnAlert();
            result = new IntValue((uint)m_io.WaitForKeystroke());
        }

        /// <summary>
        /// ModuleDepth has no bounds check here, so every increment must be paired with
        /// DecModuleDepth.
        /// </summary>
        public void IncModuleDepth()
        {
            ++m_jtag.ModuleDepth;
        }

        public void DecModuleDepth()
        {
            --m_jtag.ModuleDepth;
        }

        /// <summary>
        /// Codes 1 to 4 map to Error, Question, Warning and Information; any other value, including
        /// 0, gives no icon.
        /// </summary>
        private static MessageBoxIcon GetMessageBoxIcon(IntValue value)
        {
            switch (value.GetValue32())
            {
                case 1:
                    return MessageBoxIcon.Error;
                case 2:
                    return MessageBoxIcon.Question;
                case 3:
                    return MessageBoxIcon.Warning;
                case 4:
                    return MessageBoxIcon.Information;
                default:
                    return MessageBoxIcon.None;
            }
        }

        /// <summary>
        /// Codes 1 to 5 select the multi-button layouts; any other value, including 0, gives a
        /// single OK button.
        /// </summary>
        private static MessageBoxButtons GetMessageBoxButtons(IntValue value)
        {
            switch (value.GetValue32())
            {
                case 1:
                    return MessageBoxButtons.OKCancel;
                case 2:
                    return MessageBoxButtons.AbortRetryIgnore;
                case 3:
                    return MessageBoxButtons.YesNoCancel;
                case 4:
                    return MessageBoxButtons.YesNo;
                case 5:
                    return MessageBoxButtons.RetryCancel;
                default:
                    return MessageBoxButtons.OK;
            }
        }
    }
}
