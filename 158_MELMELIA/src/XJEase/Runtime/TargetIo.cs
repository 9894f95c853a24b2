/*
 * Implements the script-facing output and file operations by forwarding them to the runtime's I/O,
 * file and circuit query services. Print and test-details calls take an optional format string
 * that becomes output settings, or none if it is absent or fails to parse. Link calls resolve
 * device, net or pin names through the circuit query and wrap the results in a link formatter that
 * is told which viewers exist. File calls run through HandleIoExceptions, which turns IO and
 * argument exceptions into script runtime errors or a per-file error flag. It also keeps shared
 * error and end-of-file flags from the last file call, which the file-less Feof and Ferror
 * overloads report.
 */
using System;
using System.IO;
using System.Linq;
// using MELMELIA.Circuit;
using MELMELIA.Common;
using MELMELIA.Common.XJInteger;
using MELMELIA.Errors;
using MELMELIA.IO;
using MELMELIA.Runtime;
using MELMELIA.Runtime.Circuit;
using MELMELIA.Runtime.Output;
using MELMELIA.XJEase.Target;

namespace MELMELIA.XJEase.Runtime
{
    public class TargetIo : ITargetIo
    {
        /// <summary>
        /// Upper bound for the FLOCK mode check, so only modes 0 and 1 pass.
        /// </summary>
        private static readonly IntValue One = new IntValue(1U);

        /// <summary>
        /// Chooses what HandleIoExceptions does with the shared m_fileError and m_fileEof after an
        /// operation: copy them from the file, reset both to false, or leave them alone.
        /// </summary>
        private enum FlagsBehaviour
        {
            Update,
            Clear,
            Leave
        }

        private readonly IRuntimeIo m_io;
        private readonly IRuntimeFileIo m_fileIo;
        private readonly IRuntimeCircuitQuery m_circuitQuery;

        internal TargetIo(IRuntimeIo io, IRuntimeFileIo fileIo, IRuntimeCircuitQuery circuitQuery)
        {
            m_io = io;
            m_fileIo = fileIo;
            m_circuitQuery = circuitQuery;
        }

        public void PrintString(StringValue value, StringValue? formatString = null)
        {
            OutputFormatSettings formatSettings = ParseFormatString(formatString);
            m_io.PrintText(value.Value, formatSettings);
        }

        public void PrintInt(IntValue value, StringValue? formatString = null)
        {
            OutputFormatSettings formatSettings = ParseFormatString(formatString);
            m_io.PrintText(value.ToString(10), formatSettings);
        }

        public void TestDetailsString(StringValue value, StringValue? formatString = null)
        {
            OutputFormatSettings formatSettings = ParseFormatString(formatString);
            m_io.TestDetailsText(value.ToString(), formatSettings);
        }

        public void TestDetailsInt(IntValue value, StringValue? formatString = null)
        {
            OutputFormatSettings formatSettings = ParseFormatString(formatString);
            m_io.TestDetailsText(value.ToString(10), formatSettings);
        }

        /// <summary>
        /// Returns null both when no format string is given and when it fails to parse. In the
        /// failing case a warning at the current script location is emitted and printing goes on
        /// with null settings instead of stopping the script.
        /// </summary>
        private OutputFormatSettings ParseFormatString(StringValue? format)
        {
            if (!format.HasValue)
            {        
                return null;
            }

            try
            {
                StringValue value = format.Value;
                return OutputFormatSettings.ParseString(value.Value);
            }
            catch (ParseException e)
            {
                var warning = new Warning(WarningId.InvalidFormatString, m_io.Stack.GetCurrentLocation(), e.Message);
                m_io.Output.EmitWarning(warning);
                return null;
            }
        }

        public void TestSummary(StringValue summary)
        {
            m_io.TestSummary = summary.Value;
        }

        /// <summary>
        /// The single-argument link overloads pass empty text and delegate to the two-argument
        /// form, so all three link kinds build their formatters in one place.
        /// </summary>
        public void PrintDeviceLink(StringValue deviceReference)
        {
            PrintDeviceLink("", deviceReference);
        }

        public void PrintDeviceLink(StringValue text, StringValue deviceReference)
        {
            LinkFormatter formatter = CreateDeviceFormatter(text, new[] {deviceReference});
            m_io.PrintFormattedOutput(formatter);
        }

        public void PrintDevicesLink(StringValue text, XJEaseArray<StringValue> deviceReferences)
        {
            LinkFormatter formatter = CreateDeviceFormatter(text, deviceReferences.ToArray());
            m_io.PrintFormattedOutput(formatter);
        }

        public void PrintNetLink(StringValue netName)
        {
            PrintNetLink("", netName);
        }

        public void PrintNetLink(StringValue text, StringValue netName)
        {
            LinkFormatter formatter = CreateNetFormatter(text, new[] { netName });
            m_io.PrintFormattedOutput(formatter);
        }

        public void PrintNetsLink(StringValue text, XJEaseArray<StringValue> netNames)
        {
            LinkFormatter formatter = CreateNetFormatter(text, netNames.ToArray());
            m_io.PrintFormattedOutput(formatter);
        }

        public void PrintPinLink(StringValue pinReference)
        {
            PrintPinLink("", pinReference);
        }

        public void PrintPinLink(StringValue text, StringValue pinReference)
        {
            LinkFormatter formatter = CreatePinFormatter(text, new[] {pinReference});
            m_io.PrintFormattedOutput(formatter);
        }

        public void PrintPinsLink(StringValue text, XJEaseArray<StringValue> pinReferences)
        {
            LinkFormatter formatter = CreatePinFormatter(text, pinReferences.ToArray());
            m_io.PrintFormattedOutput(formatter);
        }

        public void TestDetailsDeviceLink(StringValue deviceReference)
        {
            TestDetailsDeviceLink("", deviceReference);
        }

        public void TestDetailsDeviceLink(StringValue text, StringValue deviceReference)
        {
            LinkFormatter formatter = CreateDeviceFormatter(text, new[] {deviceReference});
            m_io.TestDetailsFormatted(formatter);
        }

        public void TestDetailsDevicesLink(StringValue text, XJEaseArray<StringValue> deviceReferences)
        {
            LinkFormatter formatter = CreateDeviceFormatter(text, deviceReferences.ToArray());
            m_io.TestDetailsFormatted(formatter);
        }

        public void TestDetailsNetLink(StringValue netName)
        {
            TestDetailsNetLink("", netName);
        }

        public void TestDetailsNetLink(StringValue text, StringValue netName)
        {
            LinkFormatter formatter = CreateNetFormatter(text, new[] { netName });
            m_io.TestDetailsFormatted(formatter);
        }

        public void TestDetailsNetsLink(StringValue text, XJEaseArray<StringValue> netNames)
        {
            LinkFormatter formatter = CreateNetFormatter(text, netNames.ToArray());
            m_io.TestDetailsFormatted(formatter);
        }

        public void TestDetailsPinLink(StringValue pinReference)
        {
            TestDetailsPinLink("", pinReference);
        }

        public void TestDetailsPinLink(StringValue text, StringValue pinReference)
        {
            LinkFormatter formatter = CreatePinFormatter(text, new[] {pinReference});
            m_io.TestDetailsFormatted(formatter);
        }

        public void TestDetailsPinsLink(StringValue text, XJEaseArray<StringValue> pinReferences)
        {
            LinkFormatter formatter = CreatePinFormatter(text, pinReferences.ToArray());
            m_io.TestDetailsFormatted(formatter);
        }

        /// <summary>
        /// Each name is looked up on its own. Distinct then drops repeats among the found devices,
        /// so two names that resolve to the same device give one entry.
        /// </summary>
        private LinkFormatter CreateDeviceFormatter(StringValue text, StringValue[] items)
        {
            var components = items.Select(i => m_circuitQuery.FindDevice(i.Value, false)).Distinct().ToList();
            return ConfigureFormatter(new ComponentLinkFormatter(text.Value, components));
        }

        private LinkFormatter CreateNetFormatter(StringValue text, StringValue[] items)
        {
            var nets = items.Select(i => m_circuitQuery.FindNet(i.Value)).Distinct().ToList();
            return ConfigureFormatter(new NetLinkFormatter(text.Value, nets));
        }

        private LinkFormatter CreatePinFormatter(StringValue text, StringValue[] items)
        {
            var pins = items.Select(i => m_circuitQuery.FindPin(i.Value)).Distinct().ToList();
            return ConfigureFormatter(new PinLinkFormatter(text.Value, pins));
        }

        /// <summary>
        /// A viewer counts as available if any of explorer, layout or schematic is available.
        /// Viewing several nets at once is offered only when layout is available.
        /// </summary>
        private LinkFormatter ConfigureFormatter(LinkFormatter formatter)
        {
            bool isViewerAvailable = m_io.IsExplorerAvailable || m_io.IsLayoutAvailable || m_io.IsSchematicAvailable;
            bool canViewMultipleNets = m_io.IsLayoutAvailable;

            formatter.IsViewerAvailable = isViewerAvailable;
            formatter.CanViewMultipleNets = canViewMultipleNets;

            return formatter;
        }

        /// <summary>
        /// An InvalidFilenameException from path resolution is rethrown as a script runtime error
        /// carrying the same message.
        /// </summary>
        public void AbsolutePath(StringValue path, ref StringValue result)
        {
            try
            {
                string absolutePath = m_io.IoContext.ResolveAbsolutePath(path.Value);
                result = new StringValue(absolutePath);
            }
            catch (InvalidFilenameException e)
            {
                throw new XJEaseRuntimeException(e.Message);
            }
        }

        /// <summary>
        /// Closing after the file I/O service has been disposed is rejected at once. Otherwise the
        /// file scope is made to exist before it is used. After a successful close both shared
        /// flags are cleared.
        /// </summary>
        public void Fclose(FileValue file)
        {
            if (m_fileIo.IsDisposed)
            {
                throw new InvalidOperationException("Attempting to close a file after all files have been closed");
            }

            m_fileIo.EnsureFileScope();

            HandleIoExceptions(file, f => { m_fileIo.FileScope.CloseFile(f); }, FlagsBehaviour.Clear);
        }

        /// <summary>
        /// Reports the shared end-of-file flag left by the last file call that set it, not the flag
        /// of any particular file.
        /// </summary>
        public void Feof(ref IntValue result)
        {
            result = (IntValue)m_fileEof;
        }

        /// <summary>
        /// Reads the flag straight from the given file, so the result does not depend on which file
        /// was used last.
        /// </summary>
        public void Feof(FileValue file, ref IntValue result)
        {
            file.GetFlags(out _, out bool eof);
            result = (IntValue)eof;
        }

        public void Ferror(ref IntValue result)
        {
            result = (IntValue)m_fileError;
        }

        public void Ferror(FileValue file, ref IntValue result)
        {
            file.GetFlags(out bool error, out _);
            result = (IntValue)error;
        }

        /// <summary>
        /// Asks whether the file can be opened for reading. The boolean becomes 1 or 0.
        /// </summary>
        public void Fexists(StringValue filename, ref IntValue result)
        {
            result = (IntValue)m_io.IoContext.Access(filename.Value, AccessMode.Read, false);
        }

        /// <summary>
        /// Widths over 32 are rejected because the width is passed on as a 32-bit value. Read
        /// failures do not throw. They set the file's error flag, and the result stays at its
        /// default.
        /// </summary>
        public void Fgeti(FileValue file, IntValue width, ref IntValue result)
        {
            if (width.ValueWidth > 32)
            {
                throw new XJEaseRuntimeException("Invalid parameter: integer width too large.");
            }

            result = HandleIoExceptions(file, f => f.ReadInt(width.GetValue32()), FlagsBehaviour.Update, true);
        }

        public void Fgets(FileValue file, ref StringValue result)
        {
            result = HandleIoExceptions(file, f => f.ReadString(), FlagsBehaviour.Update, true);
        }
        
        /// <summary>
        /// Any mode above 1 is rejected before locking. The result is the inverse of the boolean
        /// from Lock, so a false from Lock gives 1. The shared flags are cleared afterwards.
        /// </summary>
        public void Flock(FileValue file, IntValue mode, ref IntValue result)
        {
            if (mode > One)
            {
                throw new XJEaseRuntimeException("Invalid parameter: FLOCK mode must be 0 or 1.");
            }
            
            result = (IntValue)!HandleIoExceptions(file, f => f.Lock(mode.GetValue32()), FlagsBehaviour.Clear);
        }

        /// <summary>
        /// On success the shared flags are copied from the new file. On an IOException the shared
        /// error flag is set and the file is left at its default value, so the script can test
        /// Ferror instead of catching an exception. The end-of-file flag is untouched in that case.
        /// </summary>
        public void Fopen(StringValue filename, StringValue mode, ref FileValue file)
        {
            try
            {
                m_fileIo.EnsureFileScope();
                file = m_fileIo.FileScope.OpenFile(m_io.IoContext, filename.Value, mode.Value);

                file.GetFlags(out m_fileError, out m_fileEof);
            }
            catch (IOException)
            {
                m_fileError = true;
                file = default(FileValue);
            }
        }

        /// <summary>
        /// Origin 0, 1 and 2 map to SeekOrigin Begin, Current and End. Any other value is rejected
        /// before the file is touched.
        /// </summary>
        public void Fseek(FileValue file, IntValue offset, IntValue origin)
        {
            var originValue = (int)origin.GetValue32();
            if (originValue < (int)SeekOrigin.Begin || originValue > (int)SeekOrigin.End)
            {
                throw new XJEaseRuntimeException("Invalid parameter: origin must be 0, 1 or 2.");
            }

            HandleIoExceptions(file, f => { f.Seek(offset, (SeekOrigin)originValue); }, FlagsBehaviour.Update);
        }

        /// <summary>
        /// Leave keeps the shared flags as they were, so asking for the position does not hide an
        /// earlier error or end-of-file.
        /// </summary>
        public void Ftell(FileValue file, ref IntValue result)
        {
            result = HandleIoExceptions(file, f => f.Tell(), FlagsBehaviour.Leave);
        }

        public void Funlock(FileValue file)
        {
            HandleIoExceptions(file, f => { f.Unlock(); }, FlagsBehaviour.Clear);
        }

        /// <summary>
        /// Like the reads, write failures mark the file's error flag instead of throwing. The
        /// shared flags are then refreshed from the file.
        /// </summary>
        public void FwriteInt(FileValue file, IntValue value)
        {
            HandleIoExceptions(file, f => { f.Write(value); }, FlagsBehaviour.Update, true);
        }

        public void FwriteString(FileValue file, StringValue value)
        {
            HandleIoExceptions(file, f => { f.Write(value); }, FlagsBehaviour.Update, true);
        }

        /// <summary>
        /// Adapts a void action to the generic form by returning a dummy true, so both forms share
        /// one error and flag path.
        /// </summary>
        private void HandleIoExceptions(FileValue file, Action<FileValue> action, FlagsBehaviour flagsBehaviour, bool setFileErrorOnException = false)
        {
            HandleIoExceptions(file, f =>
            {
                action(f); 
                return true;
            }, flagsBehaviour, setFileErrorOnException);
        }
        
        /// <summary>
        /// Only IOException and ArgumentException are caught. Both are wrapped as script runtime
        /// errors that keep the original exception inside. With setFileErrorOnException the wrapped
        /// error is dropped, the file's error flag is set and default(T) is returned. Without it
        /// the error is thrown before the flags are touched, so a throwing call leaves the shared
        /// flags unchanged.
        /// </summary>
        private T HandleIoExceptions<T>(FileValue file, Func<FileValue, T> action, FlagsBehaviour flagsBehaviour, bool setFileErrorOnException = false)
        {
            T result = default;
            XJEaseRuntimeException exception = null;
            try
            {
                result = action(file);
            }
            catch (IOException e)
            {
                exception = new XJEaseRuntimeException(e.Message, e);
            }
            catch (ArgumentException e)
            {
                exception = new XJEaseRuntimeException(e.Message, e);
            }

            // The flag step below also runs after a swallowed failure. With Update this copies the
            // file's flags into the shared ones right after SetError.
            if (exception != null)
            {
                if (setFileErrorOnException)
                {
                    file.SetError(true);
                }
                else
                {
                    throw exception;
                }
            }

            switch (flagsBehaviour)
            {
                case FlagsBehaviour.Update:
                    file.GetFlags(out m_fileError, out m_fileEof);
                    break;
                case FlagsBehaviour.Clear:
                    m_fileEof = false;
                    m_fileError = false;
                    break;
                case FlagsBehaviour.Leave:
                    break;
            }

            return result;
        }
        
        /// <summary>
        /// Shared error and end-of-file state from the most recent Fopen or flag-updating file
        /// call. Fclose, Flock and Funlock reset it.
        /// </summary>
        private bool m_fileError;
        private bool m_fileEof;
    }
}
