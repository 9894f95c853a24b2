/*
 * Tracks the XJLink debug probes attached to the system and reports changes to subscribers through
 * a set of events. Device arrival and removal handlers update the device tables, then raise
 * Plugged or Unplugged. Name and firmware changes run through updater objects that start on their
 * own; their completion, error and warning events are passed on through small forwarding methods.
 * Errors raised before anyone subscribes to Message are queued and replayed to the first
 * subscriber. Disposal closes the mutex first and then the monitor window, with the window closed
 * even if the mutex disposal throws.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using Microsoft.Win32;
using Microsoft.Win32.SafeHandles;
using MELMELIA.Common;
using MELMELIA.Hwif;

namespace MELMELIA.XJLinkManager
{
    public partial class XJLinkMgr : IXJLinkMgr, IDisposable
    {
        #region Constants

        /// <summary>
        /// Maximum number of XJLinks that may be attached to the system.
        /// </summary>
        private const int MAX_XJLINKS = 144;

        /// <summary>
        /// Maximum length of the XJLink nickname, including null termination;
        /// </summary>
        public static int MaxXJLinkNameLength = 32;

        private const int INACTIVITY_TIMEOUT = 1000;
        private const int INACTIVITY_COUNT = 15;

        #endregion

        #region Fields

        // pointer to shared memory
        private SafeWaitHandle m_mutex;
        private unsafe void* m_sharedMem;
        private unsafe uint* m_offsets;
        private unsafe XJLINK_INFO* m_xjlinkInfo;

        // IS-Manager GUI
        private readonly ManagerMonitorWindow m_window;

        // Number of XJLinks currently plugged into the system
        private int m_xjlinkCount;

        /// <summary>
        /// Receives a log line for each plug, unplug, rename and firmware request. Internal code
        /// reads it through the Log property.
        /// </summary>
        private IXJLinkMgrLog m_log;

        // The ISmanager expiry date
        private readonly ExpiryData m_expiry;

        /// <summary>
        /// Backing delegate for the Message event. Its accessors are hand-written so that adding a
        /// subscriber can also flush m_queuedErrors under the same lock.
        /// </summary>
        private EventHandler<MessageEventArgs> m_generalError;

        // Collections of errors that were generated before the manager was
        // connected to main application
        private readonly List<MessageEventArgs> m_queuedErrors;

        /// <summary>
        /// Keyed by a string. FindXJLink scans its values by serial number, and FaultyXJLinks
        /// exposes them directly.
        /// </summary>
        private readonly Dictionary<string, FaultyXJLink> m_faultyXJLinks;

        // The time of recent pings to devices with failed fpga id reads.
        private readonly Dictionary<string, DateTime> m_fpgaIdReadFailures;

        /// <summary>
        /// Plain backing field for FaultyXJLinkWindow; any TimeSpan is accepted, with no range
        /// check.
        /// </summary>
        private TimeSpan faultyXJLinkWindow;

        /// <summary>
        /// Private delegates behind the public events below. Each public event has explicit
        /// accessors, and each delegate has a matching raise_ method.
        /// </summary>
        private event EventHandler exit;
        private event EventHandler<XJLinkEventArgs> plugged;
        private event EventHandler<XJLinkEventArgs> unplugged;
        private event EventHandler<FaultyXJLinkEventArgs> faultyPlugged;
        private event EventHandler<XJLinkChangedEventArgs> authCodesChanged;
        private event EventHandler<XJLinkErrorEventArgs> authCodesError;
        private event EventHandler<XJLinkChangedEventArgs> nameChanged;
        private event EventHandler<XJLinkErrorEventArgs> nameError;
        private event EventHandler<XJLinkChangedEventArgs> firmwareProgrammed;
        private event EventHandler<XJLinkErrorEventArgs> firmwareError;
        private event EventHandler<FirmwareUpdateWarningEventArgs> firmwareWarning;

        #endregion

        #region Properties

        /// <summary>
        /// MethodImplOptions.Synchronized on instance accessors locks on this, which is the same
        /// lock the Message accessors take with lock (this). All subscriptions are therefore
        /// serialised against each other.
        /// </summary>
        public virtual event EventHandler Exit
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { exit += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { exit -= value; }
        }

        /// <summary>
        /// Copies the delegate to a local before the null check. A subscriber removed on another
        /// thread between the check and the call cannot then cause a NullReferenceException.
        /// Handlers run synchronously on the raising thread, and the same pattern is used by every
        /// raise_ method below.
        /// </summary>
        protected virtual void raise_Exit(object value0, EventArgs value1)
        {
            var handler = exit;

            if (handler != null)
            {
                handler(value0, value1);
            }
        }

        public virtual event EventHandler<XJLinkEventArgs> Plugged
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { plugged += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { plugged -= value; }
        }

        /// <summary>
        /// Raised by XJLinkAttached only when DeviceAdded returned a device, and before the other
        /// applications are notified.
        /// </summary>
        protected virtual void raise_Plugged(object value0, XJLinkEventArgs value1)
        {
            var handler = plugged;

            if (handler != null)
            {
                handler(value0, value1);
            }
        }

        public virtual event EventHandler<XJLinkEventArgs> Unplugged
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { unplugged += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { unplugged -= value; }
        }

        /// <summary>
        /// Raised by XJLinkDetached only when DeviceRemoved returned a device.
        /// </summary>
        protected virtual void raise_Unplugged(object value0, XJLinkEventArgs value1)
        {
            var handler = unplugged;

            if (handler != null)
            {
                handler(value0, value1);
            }
        }

        public virtual event EventHandler<FaultyXJLinkEventArgs> FaultyPlugged
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { faultyPlugged += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { faultyPlugged -= value; }
        }

        protected virtual void raise_FaultyPlugged(object value0, FaultyXJLinkEventArgs value1)
        {
            var handler = faultyPlugged;

            if (handler != null)
            {
                handler(value0, value1);
            }
        }

        public virtual event EventHandler<XJLinkChangedEventArgs> AuthCodesChanged
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { authCodesChanged += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { authCodesChanged -= value; }
        }

        /// <summary>
        /// Reached through OnAuthCodesChanged, which passes the sender and arguments through
        /// unchanged.
        /// </summary>
        protected virtual void raise_AuthCodesChanged(object value0, XJLinkChangedEventArgs value1)
        {
            var handler = authCodesChanged;

            if (handler != null)
            {
                handler(value0, value1);
            }
        }

        public virtual event EventHandler<XJLinkErrorEventArgs> AuthCodesError
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { authCodesError += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { authCodesError -= value; }
        }

        /// <summary>
        /// The three auth-code error wrappers all end here. Each one builds a new argument object
        /// whose message carries an operation-specific prefix.
        /// </summary>
        protected virtual void raise_AuthCodesError(object value0, XJLinkErrorEventArgs value1)
        {
            var handler = authCodesError;

            if (handler != null)
            {
                handler(value0, value1);
            }
        }

        public virtual event EventHandler<XJLinkChangedEventArgs> NameChanged
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { nameChanged += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { nameChanged -= value; }
        }

        /// <summary>
        /// Raised through FireNameChanged when a NameUpdater started by SetName reports completion.
        /// </summary>
        protected virtual void raise_NameChanged(object value0, XJLinkChangedEventArgs value1)
        {
            var handler = nameChanged;

            if (handler != null)
            {
                handler(value0, value1);
            }
        }

        public virtual event EventHandler<XJLinkErrorEventArgs> NameError
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { nameError += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { nameError -= value; }
        }

        /// <summary>
        /// Raised through FireNameError when the NameUpdater reports a failure.
        /// </summary>
        protected virtual void raise_NameError(object value0, XJLinkErrorEventArgs value1)
        {
            var handler = nameError;

            if (handler != null)
            {
                handler(value0, value1);
            }
        }

        public virtual event EventHandler<XJLinkChangedEventArgs> FirmwareProgrammed
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { firmwareProgrammed += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { firmwareProgrammed -= value; }
        }

        /// <summary>
        /// Raised through FireFirmwareProgrammed when the FirmwareUpdater started by UpdateFirmware
        /// completes.
        /// </summary>
        protected virtual void raise_FirmwareProgrammed(object value0, XJLinkChangedEventArgs value1)
        {
            var handler = firmwareProgrammed;

            if (handler != null)
            {
                handler(value0, value1);
            }
        }

        public virtual event EventHandler<XJLinkErrorEventArgs> FirmwareError
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { firmwareError += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { firmwareError -= value; }
        }

        /// <summary>
        /// Raised through FireFirmwareError when the FirmwareUpdater reports a failure.
        /// </summary>
        protected virtual void raise_FirmwareError(object value0, XJLinkErrorEventArgs value1)
        {
            var handler = firmwareError;

            if (handler != null)
            {
                handler(value0, value1);
            }
        }

        public virtual event EventHandler<FirmwareUpdateWarningEventArgs> FirmwareWarning
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { firmwareWarning += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { firmwareWarning -= value; }
        }

        /// <summary>
        /// Raised through FireFirmwareWarning when the FirmwareUpdater reports a warning.
        /// </summary>
        protected virtual void raise_FirmwareWarning(object value0, FirmwareUpdateWarningEventArgs value1)
        {
            var handler = firmwareWarning;

            if (handler != null)
            {
                handler(value0, value1);
            }
        }

        public virtual event EventHandler<MessageEventArgs> Message
        {
            add
            {
                // The lock on this is held while the queued errors are replayed. Synchronized
                // subscriptions to the other events therefore wait until all queued handlers have
                // returned.
                lock (this)
                {
                    m_generalError = (EventHandler<MessageEventArgs>)
                        Delegate.Combine(m_generalError, value);

                    // The replay calls the combined delegate, so every current subscriber sees
                    // each queued error in order. The list is then cleared, so each error goes out
                    // once: with two errors queued, the first subscriber receives both and a later
                    // subscriber receives neither.
                    if (m_queuedErrors.Count > 0)
                    {
                        foreach (var e in m_queuedErrors)
                        {
                            m_generalError(this, e);
                        }

                        m_queuedErrors.Clear();
                    }
                }
            }
            remove
            {
                lock (this)
                {
                    // Delegate.Remove returns null once the last handler is gone. m_generalError
                    // is then null again, just as it is before anyone subscribes.
                    m_generalError = (EventHandler<MessageEventArgs>)
                        Delegate.Remove(m_generalError, value);
                }
            }
        }

        public virtual IEnumerable<FaultyXJLink> FaultyXJLinks
        {
            // Returns the dictionary's live Values view, not a copy. Later additions and removals
            // show through it, and enumerating it while the dictionary changes throws
            // InvalidOperationException.
            get { return m_faultyXJLinks.Values; }
        }

        /// <summary>
        /// The minimum time window used to report faulty 
        /// XJLinks.
        /// </summary>
        public virtual TimeSpan FaultyXJLinkWindow
        {
            get { return faultyXJLinkWindow; }
            set { faultyXJLinkWindow = value; }
        }

        /// <summary>
        /// Get the registered filename of the maintenance list.
        /// </summary>
        public virtual unsafe string MaintenanceListFileName
        {
            get
            {
                // Queries the default registry view first.
                sbyte* filename = HWIF_GetMaintenanceListFileName(
                    (int)RegistryView.Default);

                // Falls back only when nothing was found and the OS is 64-bit. A 64-bit process
                // then retries the 32-bit view, and a 32-bit process running under WOW64 retries
                // the 64-bit view.
                if (filename == null && Environment.Is64BitOperatingSystem)
                {
                    // We might be in WOW64 - try 32/64-bit key
                    RegistryView view = (Environment.Is64BitProcess
                        ? RegistryView.Registry32
                        : RegistryView.Registry64);

                    filename = HWIF_GetMaintenanceListFileName((int)view);
                }

                GC.KeepAlive(this);
                return InteropUtils.ConvertUnmanagedString(filename);
            }
        }

        #endregion

        #region XJLinkMgr Methods

        /// <summary>
        /// Gets the object that receives log messages for the manager traffic.
        /// </summary>
        internal IXJLinkMgrLog Log
        {
            get { return m_log; }
        }

        /// <summary>
        /// Clean up resources associated with the instance.
        /// </summary>
        public void Dispose()
        {
            // Suppressing finalization after an explicit dispose follows the standard dispose
            // pattern.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Release the manager mutex.
        /// </summary>
        internal unsafe void ReleaseMutex()
        {
            // DangerousGetHandle takes no reference on the SafeWaitHandle. KeepAlive after the
            // native call keeps this instance, and with it m_mutex, reachable, so the handle
            // cannot be finalized and closed mid-call.
            IntPtr h = m_mutex.DangerousGetHandle();
            Kernel32.ReleaseMutex(h.ToPointer());
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Enumerates XJLink devices which may have been connected before the
        /// manager was started, and so do not trigger any Plug&Play activities.
        /// </summary>
        private void EnumerateInitialXJLinks()
        {
            // Enumerates the three device classes in a fixed order, so devices that were attached
            // before the manager started are picked up for each type.
            EnumerateDeviceClass(XJLinkType.XJLink1);
            EnumerateDeviceClass(XJLinkType.XJLink2Usb);
            EnumerateDeviceClass(XJLinkType.XJLink2Pxi);
        }

        /// <summary>
        /// Live entries take priority: if the serial number is found in the device info, a fresh
        /// XJLink is built from its parameters even if a faulty entry has the same number. Faulty
        /// entries are searched linearly only when includeFaulty is true, and the method returns
        /// null if neither lookup matches.
        /// </summary>
        private unsafe XJLink FindXJLink(uint serialNo, bool includeFaulty)
        {
            XJLINK_INFO* i = FindXJLinkInfo(serialNo);

            if (i != null)
            {
                return new XJLink(XJLinkParamsFactory.Create(i));
            }

            if (includeFaulty)
            {
                foreach (var xjp in m_faultyXJLinks.Values)
                {
                    if (xjp.SerialNumber == serialNo)
                    {
                        return xjp;
                    }
                }
            }

            return null;
        }

        private unsafe void XJLinkAttached(object sender, DeviceEventArgs e)
        {
            // Only HardwareException is caught, so any other exception raised by DeviceAdded or by
            // a Plugged handler still reaches the caller.
            try
            {
                m_log.Log("XJLink plugged:   devName={0}", e.DeviceName);

                // The device name is converted to an unmanaged string before DeviceAdded is
                // called; a null result means no Plugged event and no application notification.
                var device = DeviceAdded(
                    InteropUtils.ConvertManagedString(e.DeviceName), e.Type);

                var type = e.Type;

                if (device != null)
                {
                    raise_Plugged(this, new XJLinkEventArgs(device.SerialNumber,
                        device.Name, type));

                    // Other applications are notified only after the in-process Plugged
                    // subscribers have run, and only with the device's serial number.
                    NotifyApps(m_window.MsgDeviceAdded, device.SerialNumber);
                }
            }
            catch (HardwareException)
            {
                // This could be a faulty XJLink which is already in the faulty
                // XJLink collection the list.
            }
        }

        /// <summary>
        /// Unlike XJLinkAttached, this handler has no try block, so exceptions from DeviceRemoved
        /// or from Unplugged handlers reach the caller.
        /// </summary>
        private void XJLinkDetached(object sender, DeviceEventArgs e)
        {
            m_log.Log("XJLink unplugged: devName={0}", e.DeviceName);

            XJLink device = DeviceRemoved(e.DeviceName);

            if (device != null)
            {
                raise_Unplugged(this, new XJLinkEventArgs(device));
            }
        }

        /// <summary>
        /// These forwarders re-raise updater events with the updater's sender and argument objects
        /// unchanged. Subscribers therefore see the updater, not the manager, as the sender.
        /// </summary>
        private void FireNameChanged(object sender, XJLinkChangedEventArgs e)
        {
            raise_NameChanged(sender, e);
        }

        private void FireNameError(object sender, XJLinkErrorEventArgs e)
        {
            raise_NameError(sender, e);
        }

        private void FireFirmwareProgrammed(object sender, XJLinkChangedEventArgs e)
        {
            raise_FirmwareProgrammed(sender, e);
        }

        private void FireFirmwareError(object sender, XJLinkErrorEventArgs e)
        {
            raise_FirmwareError(sender, e);
        }

        private void FireFirmwareWarning(object sender, FirmwareUpdateWarningEventArgs e)
        {
            raise_FirmwareWarning(sender, e);
        }

        private void OnAuthCodesChanged(object sender, XJLinkChangedEventArgs e)
        {
            raise_AuthCodesChanged(sender, e);
        }

        private void OnInstallAuthCodeError(object sender, XJLinkErrorEventArgs e)
        {
            // The device is kept and only the message changes. For example, a message of "timeout"
            // becomes "Failed to install new authorisation code: timeout".
            raise_AuthCodesError(sender, new XJLinkErrorEventArgs(e.Device,
                "Failed to install new authorisation code: " + e.Message));
        }

        private void OnRemoveAuthCodeError(object sender, XJLinkErrorEventArgs e)
        {
            raise_AuthCodesError(sender, new XJLinkErrorEventArgs(e.Device,
                "Failed to remove authorisation code: " + e.Message));
        }

        private void OnUpdateAuthCodesError(object sender, XJLinkErrorEventArgs e)
        {
            raise_AuthCodesError(sender, new XJLinkErrorEventArgs(e.Device,
                "Failed to update authorisation codes: " + e.Message));
        }

        /// <summary>
        /// Set the nickname of the specified XJLink.
        /// </summary>
        /// <param name="link">The XJLink to address</param>
        /// <param name="name">The new name for the XJLink</param>
        public unsafe virtual void SetName(XJLink link, string name)
        {
            // Logs before validating, so rejected names are logged too.
            m_log.Log("Set name {0}: {1}", link.SerialNumber, name);

            string reason = null;

            // A null name throws ArgumentNullException from ValidateName; a name that is too long
            // throws ArgumentException carrying the returned reason.
            if (!ValidateName(name, out reason))
            {
                throw new ArgumentException(reason);
            }

            // Only live device info is searched here, so a device that is held only in the faulty
            // collection cannot be renamed.
            var i = FindXJLinkInfo(link.SerialNumber);

            if (i == null)
            {
                throw new HardwareException(
                    "XJLink with serial number {0} was not found.",
                    link.SerialNumber);
            }

            // Start the name update thread
            NameUpdater nameUpdater = new NameUpdater(i, name);
            // Handlers are attached before Start so that a quickly finishing update cannot report
            // before anyone is listening. The method returns without waiting, and the result
            // arrives through NameChanged or NameError.
            nameUpdater.UpdateComplete += FireNameChanged;
            nameUpdater.UpdateError += FireNameError;
            nameUpdater.Start();
        }

        /// <summary>
        /// Check the validity of a name. An exception is thrown if the name
        /// is null.
        /// </summary>
        /// <param name="name">The name to check</param>
        /// <param name="reason">Why the name is invalid, or null</param>
        public static bool ValidateName(string name, out string reason)
        {
            // A null name throws rather than returning false, so callers must check for null
            // themselves.
            if (name == null)
            {
                throw new ArgumentNullException();
            }

            // Compares the UTF-16 character count with the public, writable MaxXJLinkNameLength.
            // At its initial value of 32, a 32-character name passes and a 33-character name fails
            // with "The name is too long".
            if (name.Length > MaxXJLinkNameLength)
            {
                reason = "The name is too long";
                return false;
            }

            reason = null;
            return true;
        }

        /// <summary>
        /// Update the firmware image in the specified XJLink.
        /// </summary>
        /// <param name="serialNo">Serial number of the XJLink to update</param>
        /// <param name="xjfFilename">Full path to the XJF firmware file</param>
        public virtual void UpdateFirmware(uint serialNo, string xjfFilename,
            bool force)
        {
            m_log.Log("Update firmware {0}", serialNo);

            // Passing includeFaulty as true means an entry held only in the faulty collection can
            // also be targeted for a firmware update.
            var xjLink = FindXJLink(serialNo, true);

            if (xjLink == null)
            {
                throw new HardwareException(
                    "XJLink with serial number {0} was not found.", serialNo);
            }

            FirmwareUpdater fwUpdater = FirmwareUpdater.Get(xjLink, xjfFilename);
            // Force and all three handlers are set before Start, so the run uses the flag and none
            // of its outcomes go unreported. Completion, errors and warnings surface through the
            // firmware events.
            fwUpdater.Force = force;
            fwUpdater.UpdateComplete += FireFirmwareProgrammed;
            fwUpdater.UpdateError += FireFirmwareError;
            fwUpdater.UpdateWarning += FireFirmwareWarning;
            fwUpdater.Start();
        }

        #endregion

        /// <summary>
        /// Returns the raw handle without keeping anything alive. Callers must keep this instance
        /// reachable while they use the pointer.
        /// </summary>
        private unsafe void* MutexHandle
        {
            get
            {
                IntPtr h = m_mutex.DangerousGetHandle();
                return h.ToPointer();
            }
        }

        /// <summary>
        /// Queries if ISmanager has already been started.
        /// </summary>
        public static bool IsAlreadyRunning()
        {
            // Any nonzero result from the native query counts as already running.
            return HWIF_IsManagerStarted(1) != 0;
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose(bool disposing)
        {
            // A call with disposing false does nothing. When disposing, the finally block makes
            // sure the monitor window is disposed even if disposing the mutex throws.
            if (disposing)
            {
                try
                {
                    DoDispose();
                }
                finally
                {
                    m_window.Dispose();
                }
            }
        }

        private void DoDispose()
        {
            // Checks for null because m_mutex may never have been assigned. The field is not
            // cleared afterwards, but disposing a SafeHandle again is harmless.
            SafeWaitHandle mutex = m_mutex;
            if (mutex != null)
            {
                mutex.Dispose();
            }
        }
    }
}
