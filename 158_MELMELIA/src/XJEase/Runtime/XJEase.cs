namespace MELMELIA.XJEase.Runtime
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Runtime.Serialization;
    using System.Threading;
    using System.Windows.Forms;
    using ProtoBuf;
    using MELMELIA.Common;
    using MELMELIA.Common.XJInteger;
    using MELMELIA.ConnectionTest;
    using MELMELIA.Hwif;
    using MELMELIA.IO;
    using MELMELIA.NetClasses;
    using MELMELIA.ProjectClasses;
    using MELMELIA.Runtime;
    using MELMELIA.Runtime.Circuit;
    using MELMELIA.Runtime.IO;
    using MELMELIA.Runtime.Output;
    using MELMELIA.Serialization;

    /// <summary>
    /// MELMELIA-wide configuration parameters to replace application settings.
    /// </summary>
    [Serializable]
    [ProtoContract(SkipConstructor = true)]
    public class JtagConfiguration : ISerializable
    {
        #region Fields

        [ProtoMember(1)]
        public readonly bool IdcodeCheckEnabled;
        [ProtoMember(2)]
        public readonly bool ShowPins;
        [ProtoMember(3)]
        public readonly bool ShowLogicDebug;
        [ProtoMember(4)]
        public readonly ConnTestConfig ConnTestConfig;
        [ProtoMember(5)]
        public readonly bool ShowDevelopmentWarnings;
        [ProtoMember(6)]
        public readonly Dictionary<BoardType, ExternalBoardConfig> ExternalHardwareConfig;
        [ProtoMember(7)]
        public readonly string ConnTestOutputDir;

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor with default values.
        /// </summary>
        public JtagConfiguration(
            bool idCodeCheckEnabled = true,
            bool autoSkew = true,
            bool showPins = false,
            bool showLogicDebug = false,
            ConnTestConfig connTestConfig = null,
            bool showDevelopmentWarnings = false,
            Dictionary<BoardType, ExternalBoardConfig> externalHardwareConfig = null,
            string connTestOutputDir = null)
        {
            this.IdcodeCheckEnabled = idCodeCheckEnabled;
            this.ShowPins = showPins;
            this.ShowLogicDebug = showLogicDebug;
            this.ConnTestConfig = connTestConfig;
            this.ShowDevelopmentWarnings = showDevelopmentWarnings;
            this.ExternalHardwareConfig = externalHardwareConfig;
            this.ConnTestOutputDir = connTestOutputDir;
        }

        public JtagConfiguration Update(
            bool? idCodeCheckEnabled = null,
            bool? showPins = null,
            bool? showLogicDebug = null,
            ConnTestConfig connTestConfig = null,
            bool? showDevelopmentWarnings = null,
            Dictionary<BoardType, ExternalBoardConfig> externalHardwareConfig = null,
            string ctOutputDir = null)
        {
            // A null argument keeps the current value, so Update cannot set a reference field back
            // to null. The second argument, autoSkew, is ignored by the constructor.
            return new JtagConfiguration(
                idCodeCheckEnabled ?? this.IdcodeCheckEnabled,
                true,
                showPins ?? this.ShowPins,
                showLogicDebug ?? this.ShowLogicDebug,
                connTestConfig ?? this.ConnTestConfig,
                showDevelopmentWarnings ?? this.ShowDevelopmentWarnings,
                externalHardwareConfig ?? this.ExternalHardwareConfig,
                ctOutputDir ?? this.ConnTestOutputDir);
        }

        /// <summary>
        /// Fields are filled by RuntimeSerializer, not by the parameterised constructor.
        /// ProtoContract uses SkipConstructor for the same reason.
        /// </summary>
        protected JtagConfiguration(SerializationInfo info, StreamingContext context)
        {
            RuntimeSerializer.Merge(info, context, this);
        }

        #endregion

        #region ISerializable Members

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            RuntimeSerializer.Serialize(info, context, this);
        }

        #endregion
    }

    /// <summary>
    /// This class is used as parameters for OnMessageBox event to pass data form XJEase to UI.
    /// </summary>
    [Serializable]
    public class MessageBoxEventArgs : EventArgs, IImageMessageBoxParams
    {
        /// <summary>
        /// Gets a value indicating whether we should display the control box on message boxes.
        /// </summary>
        public bool ShowControlBox
        {
            get { return true; }
        }

        /// <summary>
        /// Constructs a new instance of the <see cref="MessageBoxEventArgs"/> class with all values provided.
        /// </summary>
        /// <param name="message">The message to display.</param>
        /// <param name="title">The title to display.</param>
        /// <param name="icon">The icon to display.</param>
        /// <param name="buttons">The buttons to display.</param>
        /// <param name="image">The image to display.</param>
        /// <param name="async">Whether this dialog was asyncronous.</param>
        public MessageBoxEventArgs(string message, string title, MessageBoxIcon icon, MessageBoxButtons buttons, MessageBoxImage image, bool async)
        {
            this.Message = message;
            this.Title = title;
            this.Icon = icon;
            this.Buttons = buttons;
            this.Asynchronous = async;
            this.Image = image;
        }

        #region IMessageBoxParams Members

        /// <summary>
        /// Gets the message.
        /// </summary>
        public string Message { get; private set; }

        /// <summary>
        /// Gets the title.
        /// </summary>
        public string Title { get; private set; }

        /// <summary>
        /// Gets the icon.
        /// </summary>
        public MessageBoxIcon Icon { get; private set; }

        /// <summary>
        /// Gets the buttons.
        /// </summary>
        public MessageBoxButtons Buttons { get; private set; }

        /// <summary>
        /// Gets a value indicating whether this message box is asynchronous.
        /// </summary>
        public bool Asynchronous { get; private set; }

        /// <summary>
        /// Gets the image to display on the message box.
        /// <note>
        /// Only used if <see cref="Icon"/> is set to <c>MessageBoxIcon.None</c>.
        /// </note>
        /// </summary>
        public MessageBoxImageBase Image { get; private set; }

        #endregion
    }

    /// <summary>
    /// Used to show a image within a message box.
    /// </summary>
    [Serializable]
    public class MessageBoxImage : MessageBoxImageBase
    {
        /// <summary>
        /// Shared instance with a null path, so HaveImage is false.
        /// </summary>
        public static MessageBoxImage Null { get; } = new MessageBoxImage(null);

        private MessageBoxImage(string path)
            : base(path)
        {
        }

        /// <summary>
        /// Returns an image with a null path when the input string is null or empty. Otherwise it
        /// throws XJEaseRuntimeException if the path, extension or file is invalid.
        /// </summary>
        public static MessageBoxImage CreateAndValidate(StringValue path, IIoContext projectIo)
        {
            var validation = new Validation(path, projectIo);
            return new MessageBoxImage(validation.ValidatePath());
        }

        private class Validation
        {
            private readonly string m_path;
            private readonly IIoContext m_projectIo;

            public Validation(StringValue path, IIoContext projectIo)
            {
                m_path = path.Value;
                m_projectIo = projectIo;
            }

            public string ValidatePath()
            {
                // An empty path means that no image is requested. It is not treated as an error.
                if (String.IsNullOrEmpty(m_path))
                    return null;

                // Checks run in this order so the extension and file-system checks only see a path
                // that is syntactically valid.
                ValidateBasicPath();
                ValidateExtension();
                ValidateFileExistance();

                return m_path;
            }

            private void ValidateBasicPath()
            {
                if (!PathUtils.IsPathValid(m_path))
                    throw new XJEaseRuntimeException("Invalid image path: " + m_path);
            }

            private void ValidateExtension()
            {
                string extension;
                if (!HasValidExtension(m_path, out extension))
                    throw new XJEaseRuntimeException("Invalid file extension " + extension);
            }

            private void ValidateFileExistance()
            {
                if (!DoesFileExist(m_path, m_projectIo))
                    throw new XJEaseRuntimeException("File does not exist: " + m_path);
            }
        }
    }

    [Serializable]
    public abstract class MessageBoxImageBase
    {
        /// <summary>
        /// Gets the absolute path of the image.
        /// </summary>
        public string ImagePath { get; private set; }

        /// <summary>
        /// Returns true if there's an image to display, else false.
        /// </summary>
        public bool HaveImage => String.IsNullOrEmpty(ImagePath) == false;

        protected MessageBoxImageBase(string imagePath)
        {
            ImagePath = imagePath;
        }

        protected static bool HasValidExtension(string path)
        {
            string extension;
            return HasValidExtension(path, out extension);
        }

        protected static bool HasValidExtension(string path, out string extension)
        {
            extension = GetExtension(path);
            return IsExtensionValid(extension);
        }

        private static string GetExtension(string path)
        {
            // For "logo.PNG" this gives ".png". For a path without an extension it gives an empty
            // string, which is then checked against the allowed list.
            return Path.GetExtension(path).ToLowerInvariant();
        }

        private static bool IsExtensionValid(string extension)
        {
            return MelmeliaFileType.MessageBoxImage.GetFileExtensions().Contains(extension, PathUtils.PathComparer);
        }

        protected static bool DoesFileExist(string path, IIoContext io)
        {
            // Checks read access through the project I/O context rather than the local file system
            // directly.
            return io.Access(path, AccessMode.Read, false);
        }
    }

    internal static class MethodInfoExtensions
    {
        /// <summary>
        /// A test function returns void and takes exactly one parameter, passed by ref, of type
        /// IntValue. For example, "void F(ref IntValue r)" matches and "void F(IntValue r)" does
        /// not.
        /// </summary>
        public static bool IsTestFunction(this MethodInfo method)
        {
            if (method.ReturnParameter.ParameterType != typeof(void))
                return false;

            var parameters = method.GetParameters();
            if (parameters.Length != 1)
                return false;
            var p1Type = parameters[0].ParameterType;

            if (!p1Type.IsByRef || (p1Type.GetElementType() != typeof(IntValue)))
                return false;

            return true;
        }
    }

    /// <summary>
    /// Output handler that simply passes on the received call to all the output handler it contains.
    /// </summary>
    public class MulticastOutputHandler : IOutputHandler, IOutputSource
    {
        public MulticastOutputHandler()
            : this(Enumerable.Empty<IOutputHandler>())
        {
        }

        public MulticastOutputHandler(IEnumerable<IOutputHandler> handlers)
        {
            // The handlers are copied into a private list. Calls are forwarded in insertion order,
            // and an exception from one handler stops the calls to the handlers after it.
            m_handlers = new List<IOutputHandler>(handlers);
        }

        public MulticastOutputHandler(params IOutputHandler[] handlers)
        {
            m_handlers = new List<IOutputHandler>(handlers);
        }

        public void TextOutput(OutputTextType type, OutputFormatSettings format, string text)
        {
            foreach (var handler in m_handlers)
            {
                handler.TextOutput(type, format, text);
            }
        }

        public void FormattedOutput(IHtmlFormatter formatter)
        {
            foreach (var handler in m_handlers)
            {
                handler.FormattedOutput(formatter);
            }
        }

        public void Stop()
        {
            foreach (var handler in m_handlers)
            {
                handler.Stop();
            }
        }

        public void AddOutputHandler(IOutputHandler handler)
        {
            m_handlers.Add(handler);
        }

        public void RemoveOutputHandler(IOutputHandler handler)
        {
            // Removes only the first matching occurrence if the same handler was added twice.
            m_handlers.Remove(handler);
        }

        public void ClearOutputHandlers()
        {
            m_handlers.Clear();
        }

        private readonly List<IOutputHandler> m_handlers;
    }

    /// <summary>
    /// An implementation of IUserInteraction that does nothing.
    /// </summary>
    public class NullUserInteraction : MarshalByRefObject, IXJEaseUserInteraction, IDisposable
    {
        private readonly Lazy<Keyboard> m_keyboard = new Lazy<Keyboard>(() => new Keyboard(new NullKeyboardSource()));

        private bool m_isDisposed;

        /// <summary>
        /// Gets a value indicating whether this instance supports keyboard interaction.
        /// </summary>
        public virtual bool KeyboardInteractionEnabled => false;
        /// <summary>
        /// Gets the object used for command line input.
        /// </summary>
        public virtual Keyboard Keyboard => m_keyboard.Value;

        /// <summary>
        /// Makes an alert sound.
        /// </summary>
        public virtual void Alert()
        {
        }

        /// <summary>
        /// Shows an input dialog
        /// </summary>
        /// <param name="a">Parameters for the input dialog</param>
        /// <returns>The response given by the user</returns>
        public virtual string InputBox(InputBoxEventArgs a)
        {
            return null;
        }

        /// <summary>
        /// Shows the open file dialog
        /// </summary>
        /// <param name="a">Parameters for the open file dialog</param>
        /// <returns>The selected path</returns>
        public virtual string ShowOpenFileDialog(FileDialogEventArgs a)
        {
            return null;
        }

        /// <summary>
        /// Shows the save file dialog
        /// </summary>
        /// <param name="a">Parameters for the save file dialog</param>
        /// <returns>The selected path</returns>
        public virtual string ShowSaveFileDialog(FileDialogEventArgs a)
        {
            return null;
        }

        /// <summary>
        /// Shows a message box.
        /// </summary>
        /// <param name="a">The parameters used to display the message box.</param>
        /// <returns>The DialogResult given by the user.</returns>
        public virtual DialogResult MessageBox(MessageBoxEventArgs a)
        {
            return DialogResult.None;
        }

        /// <summary>
        /// Called when the connection test is finished.
        /// </summary>
        /// <param name="errors">List of <see cref="SimpleConnTestError"/> representing connection test errors.</param>
        public virtual void ConnTestFinished(List<SimpleConnTestError> errors)
        {
        }

        /// <summary>
        /// Called when a waveform scan is available.
        /// </summary>
        /// <param name="pins">Collection of <see cref="WaveformScan"/>.</param>
        public virtual void WaveformScan(IEnumerable<WaveformScan> pins)
        {
        }

        /// <summary>
        /// Called when a appended waveform scan is available.
        /// </summary>
        /// <param name="pins">Collection of <see cref="WaveformScan"/>.</param>
        public virtual void WaveformScanAppend(IEnumerable<WaveformScan> pins)
        {
        }

        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
            // The keyboard is disposed only if it was ever created, so an unused Lazy never builds
            // one just to dispose it. A second Dispose does nothing.
            if (!m_isDisposed && disposing && m_keyboard.IsValueCreated)
                ((DeterministicMarshalByRefObject)m_keyboard.Value).Dispose();

            m_isDisposed = true;
        }

        #endregion
    }

    /// <summary>
    /// Evnetargs for the ouput events.
    /// </summary>
    public class OutputEventArgs : EventArgs
    {
        /// <summary>
        /// The text.
        /// </summary>
        public string Text { get; private set; }

        /// <summary>
        /// The type
        /// </summary>
        public OutputTextType Type { get; private set; }

        /// <summary>
        /// Creates a new instance of the class.
        /// </summary>
        /// <param name="text">The text of the output event.</param>
        /// <param name="type">The type of the event.</param>
        public OutputEventArgs(string text, OutputTextType type)
        {
            string t1 = text;
            OutputTextType t2 = type;

            this.Text = t1;
            this.Type = t2;
        }
    }

    /// <summary>
    /// Defines utility methods used with objects that implement <see cref="IOutputHandler"/>.
    /// </summary>
    public static class OutputHandler
    {
        /// <summary>
        /// Combines many handlers into a single handler representing the whole collection of handlers.
        /// </summary>
        /// <param name="handlers">The handler collection.</param>
        /// <returns>An object representing the combined handler.</returns>
        public static IOutputHandler Combine(IEnumerable<IOutputHandler> handlers)
        {
            // Count() may enumerate the sequence once, and the chosen branch may enumerate it
            // again, so a lazy sequence is walked more than once.
            switch (handlers.Count())
            {
                case 0:
                    // An empty collection yields a handler that discards output instead of null.
                    return new NullOutputHandler();
                case 1:
                    // A single handler is returned as is, with no wrapper around it.
                    return handlers.Single();
                default:
                    // The multicast handler copies the sequence into its own list, so later
                    // changes to the caller's collection are not seen.
                    return new MulticastOutputHandler(handlers);
            }
        }

        /// <summary>
        /// Combines many handlers into a single handler representing the whole collection of handlers.
        /// </summary>
        /// <param name="handlers">The handler collection.</param>
        /// <returns>An object representing the combined handler.</returns>
        public static IOutputHandler Combine(params IOutputHandler[] handlers)
        {
            return Combine(handlers.AsEnumerable());
        }
    }

    /// <summary>
    /// Class and methods used to manage Raw Jtag state.
    /// </summary>
    internal class RawJtagState : IDisposable
    {
        private readonly IRuntimeIo m_io;

        public int IrPendingCount;

        public int DrPendingCount;

        /// <summary>
        /// Used to signal to <see cref="WaitPending"/> that a scan has completed.
        /// </summary>
        private readonly AutoResetEvent m_scanCompleted = new AutoResetEvent(false);

        public DataSet LastIr;
        public readonly uint[] LastIrLengths;

        public DataSet LastDr;
        public readonly uint[] LastDrLengths;

        public ErrorCode LastStatus;

        public readonly uint[] IrLengths;
        public readonly uint[] DrLengths;

        public readonly int CompCount;

        public bool PioUsed;
        public bool DrScanned;
        public bool IrScanned;

        private bool m_isDisposed;

        #region Constructors
        /// <summary>
        /// Sets up the state to match the status of the JTAG chain. It must be
        /// a valid form with the IR and DR lengths possibly altered.
        /// </summary>
        public RawJtagState(JtagChain chain, IRuntimeIo io)
        {
            m_io = io;

            // The DR and IR data sets are cloned from the hardware interface, so later scans
            // replace these copies rather than the interface's own data sets.
            var hwif = chain.Hwif;

            LastDr = hwif.Dr.Clone(true);
            LastIr = hwif.Ir.Clone(true);

            CompCount = chain.ComponentCount;

            var drLengths = new Int32[CompCount];
            // drLengths must hold one entry per component, indexed in the same order as
            // ComponentScanOrder, for the loop below to line up.
            chain.GetLastDrLengths(drLengths);

            // These readonly arrays are always null at this point, so each is allocated with
            // CompCount entries.
            if (IrLengths == null)
                IrLengths = new UInt32[CompCount];
            if (LastIrLengths == null)
                LastIrLengths = new UInt32[CompCount];
            if (DrLengths == null)
                DrLengths = new UInt32[CompCount];
            if (LastDrLengths == null)
                LastDrLengths = new UInt32[CompCount];

            int j = 0;
            // Assumes ComponentScanOrder yields exactly CompCount components. A longer sequence
            // overruns the arrays.
            foreach (var cpt in chain.ComponentScanOrder)
            {
                IrLengths[j] = cpt.Bsdl.InstructionLen;
                DrLengths[j] = (UInt32)drLengths[j];
                ++j;
            }

            // The "last" length arrays start out equal to the current lengths.
            UpdateLastIrLengths();
            UpdateLastDrLengths();
        }

        #endregion

        #region IDisposable Members
        public void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!m_isDisposed && disposing)
            {
                if (m_scanCompleted != null)
                    m_scanCompleted.Dispose();
            }

            m_isDisposed = true;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Runs when a DR scan completes. On success it releases the previous DR buffers and keeps
        /// the new data set, setting KeepDataSet so the sender leaves it alone. On failure LastDr
        /// stays as it was and the status is recorded for WaitPending to report.
        /// </summary>
        public void DoneDr(object sender, ScanEventArgs e)
        {
            // Don't destroy things if the hwif discovered a scan error
            // since we want to return what was last captured correctly.
            if (e.Status == ErrorCode.Ok)
            {
                if (LastDr != null)
                {
                    // LastDr is cleared before ReleaseBuffers so the field never holds a data set
                    // whose buffers are already released, even if ReleaseBuffers throws.
                    var g = LastDr;
                    LastDr = null;
                    g.ReleaseBuffers();
                }

                LastDr = e.Data;
                e.KeepDataSet = true;
            }
            else LastStatus = e.Status;

            DrScanned = true;

            // Every completion must pair with an earlier increment of DrPendingCount. A completion
            // with nothing pending would drive the count negative, and ShouldWait would then stop
            // waiting too early.
            Trace.Assert(DrPendingCount > 0);
            // Decremented atomically because the callback may run on a different thread from the
            // one incrementing the count and waiting in WaitPending.
            Interlocked.Decrement(ref DrPendingCount);

            // The event may already be disposed when a late completion arrives after Dispose. The
            // signal is then simply lost, and the count decrement above still takes effect.
            try
            {
                m_scanCompleted.Set();
            }
            catch (ObjectDisposedException)
            {
            }
        }

        /// <summary>
        /// Runs when an IR scan completes and mirrors DoneDr for the instruction register: on
        /// success it swaps in the new data set, on failure it keeps the old one and records the
        /// status.
        /// </summary>
        public void DoneIr(object sender, ScanEventArgs e)
        {
            // Don't destroy things if the hwif discovered a scan error
            // since we want to return what was last captured correctly.
            if (e.Status == ErrorCode.Ok)
            {
                if (LastIr != null)
                {
                    var g = LastIr;
                    LastIr = null;
                    g.ReleaseBuffers();
                }

                LastIr = e.Data;
                e.KeepDataSet = true;
            }
            else LastStatus = e.Status;

            IrScanned = true;

            // Every completion must pair with an earlier increment of IrPendingCount, otherwise
            // the count goes negative and waiting stops too early.
            Trace.Assert(IrPendingCount > 0);
            Interlocked.Decrement(ref IrPendingCount);

            try
            {
                m_scanCompleted.Set();
            }
            catch (ObjectDisposedException)
            {
            }
        }

        public void UpdateLastIrLengths()
        {
            IrLengths.CopyTo(LastIrLengths, 0);
        }

        public void ClearIrLengths()
        {
            Array.Clear(IrLengths, 0, IrLengths.Length);
        }

        public void UpdateLastDrLengths()
        {
            DrLengths.CopyTo(LastDrLengths, 0);
        }

        public void ClearDrLengths()
        {
            Array.Clear(DrLengths, 0, DrLengths.Length);
        }

        /// <summary>
        /// Waits until there are no more pending DR or IR scans in the XJRAW system.
        /// </summary>
        public void WaitPending(bool isDr)
        {
            while (ShouldWait(isDr))
            {
                try
                {
                    // Index 0 is scan completion and index 1 is cancellation. The switch below
                    // depends on this order.
                    var handles = new WaitHandle[] { m_scanCompleted, m_io.Cancellation.WaitHandle };
                    // WaitAny is called without a timeout, so the WaitTimeout case is only reached
                    // if a timeout is added here.
                    switch (WaitHandle.WaitAny(handles))
                    {
                        // An AutoResetEvent can be set by either DR or IR completion, so the loop
                        // re-checks the pending count instead of assuming the awaited scan is
                        // done.
                        case 0:
                            // Wait until the scan has completed.
                            continue;
                        case 1:
                            // Throws OperationCanceledException once cancellation is requested, so
                            // the wait never outlives a cancelled run.
                            m_io.Cancellation.ThrowIfCancellationRequested();
                            continue;
                        case WaitHandle.WaitTimeout:
                            throw new HardwareTimeoutException("Timeout waiting for " +
                                                               (isDr ? "Data Register" : "Instruction Register") +
                                                               " scan to complete.");
                    }
                }
                catch (AbandonedMutexException e)
                {
                    throw new HardwareException(
                        "Error waiting for " + (isDr ? "Data Register" : "Instruction Register") +
                        " scan to complete.", e);
                }
                catch (ObjectDisposedException)
                {
                    // scanCompleted has been disposed; keep waiting until the pending scans are resolved.
                }
            }

            // Reached either when nothing is pending or when a scan failed. Resetting LastStatus
            // before throwing keeps the error from being raised a second time.
            if (LastStatus != ErrorCode.Ok)
            {
                ErrorCode scanError = LastStatus;
                LastStatus = ErrorCode.Ok;
                switch (scanError)
                {
                    case ErrorCode.NoJtagActivity:
                        throw new BrokenChainException("The JTAG chain appears to be broken.");
                    default:
                        throw new HardwareException("JTAG scan failed.");
                }
            }
        }

        /// <summary>
        /// Determines whether we should wait for a response for the appropriate scan.
        /// </summary>
        /// <param name="isDr">Whether we're waiting for DR.</param>
        /// <returns><c>true</c> if we should wait, else <c>false</c>.</returns>
        private bool ShouldWait(bool isDr)
        {
            if (LastStatus != ErrorCode.Ok)
                return false;
            // Only the count for the requested register type is checked. Pending scans of the
            // other type do not block this call.
            return (!isDr ? IrPendingCount : DrPendingCount) > 0;
        }

        #endregion
    }

    internal static class RTCircuitExtensions
    {
        public static RTComponent ResolveJtagComponent(this RTCircuit circuit, JtagDeviceDescriptor device)
        {
            // A non-null CoreName marks a multi-core device core. Otherwise the device is looked
            // up directly by board and reference.
            if (device.CoreName != null)
            {
                return FindMcdCore(circuit, device);
            }

            return circuit.GetComponent(device.BoardName, device.Reference);
        }

        /// <summary>
        /// Resolves a core by first finding the main component, then the MCD board whose main
        /// component matches it, then the core on that board. Returns null if any step finds
        /// nothing.
        /// </summary>
        public static RTComponent FindMcdCore(this RTCircuit circuit, JtagDeviceDescriptor coreDesc)
        {
            if (coreDesc.CoreName == null)
            {
                throw new ArgumentException("Expecting MCD core descriptor", nameof(coreDesc));
            }
            var mainCpt = circuit.GetComponent(coreDesc.BoardName, coreDesc.Reference);
            if (mainCpt == null)
            {
                return null;
            }

            var mainBoard = FindMcdBoard(circuit, mainCpt);
            if (mainBoard == null)
            {
                return null;
            }

            return circuit.GetComponent(mainBoard.Name, coreDesc.CoreName);
        }

        private static RTBoard FindMcdBoard(RTCircuit circuit, RTComponent cpt)
        {
            // If several MCD boards name the same main component, the first one in board order
            // wins.
            return circuit.Boards.Where(b => IsMcdBoardForComponent(b, cpt)).FirstOrDefault();
        }

        private static bool IsMcdBoardForComponent(RTBoard board, RTComponent cpt)
        {
            if (board.Type != BoardType.Mcd)
            {
                return false;
            }

            var extraInfo = board.ExtraInformation as MulticoreBoardInformation;
            if (extraInfo == null)
            {
                return false;
            }

            // Matching is by descriptor equality, not by object reference.
            return extraInfo.MainComponent.Equals(cpt.ToDescriptor());
        }
    }

    internal static class RTComponentExtensions
    {
        public static DeviceRef ToDeviceRef(this RTComponent cpt)
        {
            Guard.AgainstNull(cpt, nameof(cpt));

            return new DeviceRef(cpt.Board.Name, cpt.Reference);
        }
    }
}
