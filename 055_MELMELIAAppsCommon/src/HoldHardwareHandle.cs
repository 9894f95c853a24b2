using System;
using MELMELIA.Hwif;

namespace MELMELIA.AppsCommon
{
    /// <summary>
    /// A class that holds a <see cref="HardwareHandle"/>, used by the project state to provide
    /// a transient hardware handle
    /// </summary>
    [Lifetime(Lifetime.InstancePerDependency)]
    public class HoldHardwareHandle : IHoldHardwareHandle
    {
        /// <summary>
        /// Tag used by <see cref="IHoldHardwareHandle.ToString"/>
        /// </summary>
        public object Tag { get; set; }

        /// <summary>
        /// Create an instance of the HoldHardwareHandle class
        /// </summary>
        /// <param name="projectState">The project state to use to obtain the hardware configuration</param>
        /// <param name="hh">The hardware helper to manage the hardware handle</param>
        public HoldHardwareHandle(IProjectState projectState, IHardwareHelper hh)
        {
            m_projectState = projectState;
            m_hardwareHelper = hh;
        }

        #region IDisposable Support
        private bool m_isDisposed;

        /// <summary>
        /// Dispose of resources
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Dispose of resources
        /// </summary>
        /// <param name="disposing">Whether Dispose is currently running</param>
        protected virtual void Dispose(bool disposing)
        {
            if (!m_isDisposed)
            {
                if (disposing)
                {
                    // Releases the shared handle only if this holder still owns it, so disposing a
                    // former owner cannot take hardware from another.
                    if(m_hardwareHelper.CurrentOwner == this)
                    {
                        m_hardwareHelper.ReleaseHardwareHandle();
                    }
                }
            }
            m_isDisposed = true;
        }
        #endregion

        /// <summary>
        /// Raised before we give up our hardware handle
        /// </summary>
        public event EventHandler<ReleasingHandleEventArgs> ReleasingHandle;
        /// <summary>
        /// Raised after we've been given a hardware handle
        /// </summary>
        public event EventHandler HandleAcquired;
        /// <summary>
        /// Raised after we've given up the hardware handle
        /// </summary>
        public event EventHandler HandleReleased;

        /// <summary>
        /// Immediately releases hardware
        /// </summary>
        /// <returns>Whether the hardware could be released</returns>
        public bool ReleaseHandle()
        {
            bool released = m_hardwareHelper.ReleaseHardwareHandle();
            if (released)
            {
                m_handle = null;
            }
            return released;
        }

        /// <summary>
        /// Signal to the handle-holding object that hardware control should be given up soon, so
        /// it can tidy up before this happens
        /// </summary>
        /// <returns>True if the object can release control of the hardware</returns>
        public bool CanReleaseHandle()
        {
            // Any ReleasingHandle subscriber can veto by setting Cancel, and then HandleReleased
            // is not raised.
            if (ReleasingHandle != null)
            {
                var e = new ReleasingHandleEventArgs();
                ReleasingHandle(this, e);
                if (e.Cancel)
                {
                    return false;
                }
            }
            // Once release is agreed, HandleReleased fires and the local reference is dropped even
            // though the helper may keep the handle open.
            HandleReleased?.Invoke(this, EventArgs.Empty);
            m_handle = null;
            return true;
        }

        /// <summary>
        /// Acquire hardware handle using the default hardware configuration
        /// </summary>
        public HardwareHandle AcquireHandle()
        {
            return AcquireHandle(m_projectState.Preamble.Chain.HardwareConfig);
        }

        /// <summary>
        /// Acquire hardware handle using the specified hardware configuration
        /// </summary>
        /// <param name="config">The hardware configuration</param>
        public HardwareHandle AcquireHandle(HardwareConfig config)
        {
            try
            {
                m_handle = m_hardwareHelper.AcquireHardwareHandle(this, config);
                if (m_handle == null)
                {
                    // A null from the helper means no link or a refused release; it is reported as
                    // an exception like hardware errors.
                    throw new HardwareAcquisitionException("Could not create a hardware handle");
                }
                HandleAcquired?.Invoke(this, EventArgs.Empty);
                return m_handle;
            }
            catch (HardwareException ex)
            {
                throw new HardwareAcquisitionException(ex.Message, ex);
            }
        }

        /// <summary>
        /// Acquire hardware link, but not a hardware handle
        /// </summary>
        public XJLink AcquireHardware()
        {
            // The helper writes its cached handle, which may be null, straight into m_handle.
            if (!m_hardwareHelper.AcquireHardware(this, out m_handle))
            {
                throw new HardwareAcquisitionException("Could not acquire the hardware: it is in use.");
            }
            return Link;
        }

        /// <summary>
        /// Lends the hardware handle to another process. It's expected that we already have a handle.
        /// The optional targetProcessId parameter defaults to the owner of the current foreground window.
        /// This method may create a new foreground window if none exists.
        /// <para>Be careful not to call into other methods before returning the handle. Doing so may dispose
        /// of the hardware handle, or leave another process holding it.
        /// </para>
        /// </summary>
        /// <param name="targetProcessId">The id of the process to whom this hardware handle will first be
        /// lent</param>
        /// <returns>A ITeleportData instance that can be used only once. If the hardware handle is not held,
        /// or there was an error it returns null.</returns>
        public ITeleportData BorrowHandle(uint targetProcessId = 0)
        {
            if (m_hardwareHelper.CurrentOwner != this || m_handle == null)
            {
                return null;
            }

            // After teleporting, the local copy is closed in the helper, so no handle is held here
            // until ReturnHandle is called.
            ITeleportData data = m_handle.Teleport(targetProcessId, true);
            m_hardwareHelper.CloseHardwareHandle();
            return data;
        }

        /// <summary>
        /// Takes the teleport data as returned by BorrowHandle and reconstructs the hardware handle. This must
        /// be called in the same process that created the hardware handle.
        /// </summary>
        /// <param name="teleportData">Teleport data as returned by BorrowHandle</param>
        public void ReturnHandle(ITeleportData teleportData)
        {
            if (teleportData == null)
            {
                return;
            }
            // The rebuilt handle is given to the helper as its new cached handle.
            m_handle = teleportData.Materialise();
            m_hardwareHelper.SetHardwareHandle(m_handle);
        }

        /// <summary>
        /// Returns the last hardware handle used, if this object is the owner.
        /// </summary>
        public HardwareHandle Handle => m_handle;

        /// <summary>
        /// Returns the link currently of the handle.
        /// </summary>
        public XJLink Link
        {
            get
            {
                // Only the owner sees the link, so a holder that lost ownership gets null.
                return m_hardwareHelper.CurrentOwner != this
                           ? null
                           : m_hardwareHelper.CurrentLink;
            }
        }

        private readonly IHardwareHelper m_hardwareHelper;
        private readonly IProjectState m_projectState;
        private HardwareHandle m_handle;
        
        /// <summary>
        /// Makes the object printable in debug
        /// </summary>
        public override string ToString()
        {
            if (Tag == null)
            {
                return base.ToString();
            }
            return Tag.ToString();
        }
    }

    /// <summary>
    /// Event args for <see cref="IHoldHardwareHandle.ReleasingHandle"/> event
    /// </summary>
    public class ReleasingHandleEventArgs : EventArgs
    {
        /// <summary>
        /// Cancel the release of the hardware handle
        /// </summary>
        public bool Cancel { get; set; }
    }
}
