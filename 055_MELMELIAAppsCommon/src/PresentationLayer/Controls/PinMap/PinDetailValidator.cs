/*
 * Ties one editable control in the pin details table to the pin mapping, validating its text and
 * committing it to the model. Initialise links the control and the mapping control, then hooks
 * their events. After that, every text change runs Validate, which sets ErrorMessage. The value is
 * then committed straight away, or after a one-second timer when the mapping control is in live
 * mode. Leaving the control, the timer firing, or the selected pin changing commits through
 * PerformImmediateUpdate, which calls the subclass's SaveOrDiscardSetting. LatestValidString holds
 * the last loaded or committed text, and subclasses fall back to it when ErrorMessage is not
 * empty.
 */
using System;
using System.Windows.Forms;
using MELMELIA.Common;
using MELMELIA.Controls;
using MELMELIA.PinMap;

namespace MELMELIA.AppsCommon.PresentationLayer.Controls.PinMap
{
    /// <summary>
    /// Classes which implement PinDetailValidator provide a means of validating a particular editable control
    /// contained within the <see cref="PinDetailsTable"/>. 
    /// </summary>
    /// <remarks>
    /// <para>The concrete validator implementations process user input or the value of the attached editable 
    /// control to a range of Pin properties, for example PIO names.</para>
    /// 
    /// <para>They can also prevent <see cref="PinDetailsTable"/> text displaying invalid values and ensure a 
    /// safe update is performed.</para>
    /// </remarks>
    public abstract class PinDetailValidator : IDisposable
    {
        /// <summary>
        /// Makes a second Dispose call do nothing, so handlers are only detached once.
        /// </summary>
        private bool m_disposed;

        /// <summary>
        /// Drives the deferred commit in live mode. It is only started by ScheduleDeferredUpdate.
        /// </summary>
        private Timer m_deferredUpdateTimer = new Timer();
        /// <summary>
        /// Starts empty, meaning no error. Subclasses compare ErrorMessage with "" to choose
        /// between the control's text and LatestValidString.
        /// </summary>
        private string m_errorMessage = "";

        protected IPinMappingCtrl PinMappingControl { get; private set; }

        protected Control AttachedControl { get; private set; }

        protected string LatestValidString { get; private set; }
        protected int CurrentPinNumber { get; private set; }
        /// <summary>
        /// The setter also sends the message to the mapping control for display against the
        /// attached control, so it needs Initialise to have run first.
        /// </summary>
        protected string ErrorMessage { 
            get
            {
                return m_errorMessage;
            }
            set
            {
                m_errorMessage = value;
                PinMappingControl.DisplayError(AttachedControl, m_errorMessage);
            }
        }

        /// <summary>
        /// Initialise compares the exact runtime type, so a subclass of this type is rejected.
        /// </summary>
        protected abstract Type RequiredControlType { get; }
        protected abstract PinUsage RequiredUsage { get; }
        protected abstract bool RepaintConnectorAfterUpdate { get; }

        protected abstract void Validate();
        /// <summary>
        /// Returns true only when the model was changed. True makes PerformImmediateUpdate record
        /// the text as LatestValidString and report the modification.
        /// </summary>
        protected abstract bool SaveOrDiscardSetting();

        public PinDetailValidator()
        {
            m_deferredUpdateTimer.Tick += Handler_DeferredUpdateNowDue;
        }

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Each call adds the event handlers again, so call this once per validator. Subclass hooks
        /// may rely on both properties being set.
        /// </summary>
        public void Initialise(Control controlToValidate, IPinMappingCtrl mappingControl)
        {
            AttachedControl = Guard.AgainstNull(controlToValidate, nameof(controlToValidate));
            PinMappingControl = Guard.AgainstNull(mappingControl, nameof(mappingControl));

            if (controlToValidate.GetType() != RequiredControlType)
            {
                throw new ArgumentException($"This validator requires the attached control to be of type {RequiredControlType}.");
            }

            AttachedControl.Leave += Handler_Leave;
            AttachedControl.TextChanged += Handler_TextChanged;

            PinMappingControl.SelectedPinChanging += Handler_SelectedPinChanging;
            PinMappingControl.SelectedPinChanged += Handler_SelectedPinChanged;

            // Runs last, so overrides can configure AttachedControl and read PinMappingControl.
            OnControlAttached();
        }

        protected virtual void OnControlAttached()
        {
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!m_disposed)
            {
                if (disposing)
                {
                    m_deferredUpdateTimer.Tick -= Handler_DeferredUpdateNowDue;

                    // The null checks cover a validator that was disposed without ever being
                    // initialised.
                    if (PinMappingControl != null)
                    {
                        PinMappingControl.SelectedPinChanging -= Handler_SelectedPinChanging;
                        PinMappingControl.SelectedPinChanged -= Handler_SelectedPinChanged;
                    }

                    if (AttachedControl != null)
                    {
                        AttachedControl.Leave -= Handler_Leave;
                        AttachedControl.TextChanged -= Handler_TextChanged;
                    }
                }

                m_disposed = true;
            }
        }

        private void PerformImmediateUpdate()
        {
            // Rows hidden for the current pin never write to the model.
            if (!AttachedControl.Visible)
            {
                return;
            }

            // Stops a pending timer so the same edit is not committed a second time when it ticks.
            CancelAnyDeferredUpdate();

            if (SaveOrDiscardSetting())
            {
                UpdateLatestValidString();

                // Commits caused by programmatic filling through ControlUpdater do not mark the
                // mapping as modified.
                if (!ControlUpdater.Updating)
                {
                    PinMappingControl.OnModified();
                }
            }

            // Repaints even when SaveOrDiscardSetting returned false.
            if (RepaintConnectorAfterUpdate)
            {
                PinMappingControl.RepaintConnector();
            }
        }

        private void UpdateLatestValidString()
        {
            if (AttachedControl != null)
            {
                LatestValidString = AttachedControl.Text;
            }
        }

        private void ScheduleDeferredUpdate()
        {
            // Stop then Start restarts the countdown. For example, keys typed 300 ms apart give a
            // single commit 1000 ms after the last one.
            m_deferredUpdateTimer.Stop();
            m_deferredUpdateTimer.Interval = 1000;
            m_deferredUpdateTimer.Start();
        }

        private void CancelAnyDeferredUpdate()
        {
            m_deferredUpdateTimer.Stop();
        }

        private void Handler_Leave(object sender, EventArgs e)
        {
            PerformImmediateUpdate();
        }

        private void Handler_TextChanged(object sender, EventArgs e)
        {
            // While ControlUpdater is filling the control, the new text becomes the baseline and
            // is validated but not saved.
            if (ControlUpdater.Updating)
            {
                UpdateLatestValidString();
                Validate();
                return;
            }

            if (!AttachedControl.Visible)
            {
                return;
            }

            Validate();

            if (PinMappingControl.LiveMode)
            {
                ScheduleDeferredUpdate();
            }
            else
            {
                PerformImmediateUpdate();
            }
        }

        void Handler_DeferredUpdateNowDue(object sender, EventArgs e)
        {
            PerformImmediateUpdate();
        }

        /// <summary>
        /// Flushes the edit to the old pin before the selection moves, while CurrentPinNumber still
        /// identifies that pin. It is skipped when LatestValidString is the empty string.
        /// </summary>
        void Handler_SelectedPinChanging(object sender, EventArgs e)
        {
            if (LatestValidString != "")
            {
                PerformImmediateUpdate();
            }
        }

        void Handler_SelectedPinChanged(object sender, SelectedPinChangedEventArgs e)
        {
            // Pin numbers are 1-based and 0 means no pin. Pin 5, for example, is read from
            // Pins[4]. Only pins whose usage matches this validator reload the baseline and
            // re-validate.
            CurrentPinNumber = e.PinNumber;
            if (CurrentPinNumber != 0 
                && PinMappingControl.PinMapping.Pins[CurrentPinNumber-1].Usage == RequiredUsage)
            {
                UpdateLatestValidString();
                Validate();
            }
        }
    }
}
