/*
 * A top-level form that restores layout after creation and saves its bounds on closing through the
 * injected IFormLayoutSettings, skipping both in design mode. When marked as an independent
 * top-level window, it resists being disabled: WndProc re-enables it after a disabling WM_ENABLE,
 * unless the message arrives while an action runs inside InvokeWithModalDialogs or its async form,
 * which set a flag for the action's duration. It also tracks activation, enumerates its controls
 * recursively, and leaves Ctrl+A and Ctrl+C to focused combo boxes and text boxes.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using MELMELIA.Common;
using MELMELIA.Controls.Settings;
using MELMELIA.Win32;
using MELMELIA.WinForms;

namespace MELMELIA.Controls {
    public class XJForm : XJFormBase, IFormSettingsRoot {

        /// <summary>
        /// In the designer this skips InitializeComponent and leaves m_formSettings null. That is
        /// harmless there, because every settings call is guarded by InDesignMode.
        /// </summary>
        public XJForm() {

            if (!Melmelia.InDesignMode) {
                // Some code in the designer creates a XJForm initially, and then creates modal forms.  If there's
                // an XJForm as the owner of a modal form, these modal forms become ghosted windows.  Make sure
                // XJForm's default ctor is only used in the designer.
                throw new System.InvalidOperationException("Ctor for use in VS designer only");
            }
        }

        public XJForm(IFormLayoutSettings formSettings) {
            this.InitializeComponent();
            this.m_formSettings = formSettings;
            m_cursorManager = new CursorManager(this);
        }

        /// <summary>
        /// Enables the re-enable handling in WndProc and makes InvokeWithModalDialogs raise the
        /// allow-disable flag.
        /// </summary>
        public bool IsIndependentTopLevelWindow { get; set; }

        public bool IsActivated { get; private set; }

        /// <summary>
        /// Restores a minimized window through the Win32 call with drawing suspended. It then shows
        /// a hidden form, or brings a visible one to the front and activates it.
        /// </summary>
        public void EnsureVisible() {

            if (this.WindowState == FormWindowState.Minimized) {
                using (new SuspendDraw(this)) {
                    User.ShowWindow(this.Handle, ShowWindowCommand.SW_RESTORE);
                }
            }
            
            if (!this.Visible) {
                using (new SuspendDraw(this)) {
                    this.Show();
                }
            }
            else {
                this.BringToFront();
                this.Activate();
            }
        }

        public IEnumerable<Control> EnumerateControls() {
            return EnumerateControls(this);
        }

        /// <summary>
        /// Lazy depth-first pre-order: the control itself, then each child's whole subtree in
        /// Controls order; the result selector just passes each descendant through. For example,
        /// for a form holding panel P (containing button B) followed by label L, it yields the
        /// form, P, B, L.
        /// </summary>
        private IEnumerable<Control> EnumerateControls(Control control) {

            yield return control;

            IEnumerable<Control> subcontrols = control.Controls
                                                      .OfType<Control>()
                                                      .SelectMany(x => EnumerateControls(x), (x, y) => y);
            foreach (Control subcontrol in subcontrols) {
                yield return subcontrol;
            }
        }

        /// <summary>
        /// The finally block clears the flag even if the action throws, so WndProc resumes
        /// re-enabling the form afterwards. For windows that are not independent, the action simply
        /// runs.
        /// </summary>
        public void InvokeWithModalDialogs(System.Action action) {

            if (this.IsIndependentTopLevelWindow) {

                try {
                    this.m_allowDisableForModalDialog = true;
                    action();
                }
                finally {
                    this.m_allowDisableForModalDialog = false;
                }
            }
            else {
                action();
            }
        }

        /// <summary>
        /// Here the flag stays set across every await, so a disable at any point during the
        /// asynchronous action is allowed.
        /// </summary>
        public async Task InvokeWithModalDialogsAsync(System.Func<Task> action) {

            if (this.IsIndependentTopLevelWindow) {

                try {
                    this.m_allowDisableForModalDialog = true;
                    await action();
                }
                finally {
                    this.m_allowDisableForModalDialog = false;
                }
            }
            else {
                await action();
            }
        }

        /// <summary>
        /// Virtual, so subclasses can restore extra state; OnCreateControl calls it after base
        /// creation.
        /// </summary>
        protected virtual void RestoreSettings() {

            if (!Melmelia.InDesignMode) {
                this.m_formSettings.RestoreFormProperties(this);
            }
        }


        public virtual void SaveSettings() {

            if (!Melmelia.InDesignMode) {
                this.m_formSettings.SaveFormBounds(this);
            }
        }


        protected void SaveControlProperty(Control control, string propertyName, object value) {

            if (!Melmelia.InDesignMode) {
                this.m_formSettings.SaveControlProperty(control, propertyName, value);
            }
        }


        void IFormSettingsRoot.SaveControlProperty(Control control, string propertyName, object value) {
            this.SaveControlProperty(control, propertyName, value);
        }


        protected void RestoreControlProperties(Control topControl) {

            if (!Melmelia.InDesignMode) {
                this.m_formSettings.RestoreControlProperties(topControl);
            }
        }


        void IFormSettingsRoot.RestoreControlProperties(Control topControl) {
            this.RestoreControlProperties(topControl);
        }


        protected bool RestoreControlProperty(Control control, string propertyName) {

            return Melmelia.InDesignMode ? false : this.m_formSettings.RestoreControlProperty(control, propertyName);
        }


        bool IFormSettingsRoot.RestoreControlProperty(Control control, string propertyName) {
            return this.RestoreControlProperty(control, propertyName);
        }

        protected override void OnCreateControl() {
            base.OnCreateControl();
            this.RestoreSettings();
        }

        protected override void OnFormClosing(FormClosingEventArgs e) {

            // Saved before base raises FormClosing, so the bounds are stored even if a handler
            // then cancels the close.
            this.SaveSettings();
            base.OnFormClosing(e);
        }

        protected override void OnActivated (System.EventArgs e) {
            base.OnActivated (e);

            // Kept in step with the Activated and Deactivate events, so callers can query it
            // without tracking those events.
            this.IsActivated = true;
        }

        protected override void OnDeactivate(System.EventArgs e) {
            base.OnDeactivate (e);

            this.IsActivated = false;
        }

        protected override void WndProc(ref System.Windows.Forms.Message m) {

            // Base runs first so the default WM_ENABLE handling happens; a WParam of zero means
            // the window is being disabled.
            base.WndProc(ref m);

            WindowsMessage msg = (WindowsMessage)m.Msg;

            if (msg == WindowsMessage.WM_ENABLE &&
                (this.IsIndependentTopLevelWindow && !this.m_allowDisableForModalDialog) &&
                m.WParam == System.IntPtr.Zero) {
                // Something has tried to disable this form when opening a modal form but it's not part of the
                // single application top level window design.  Need to force re-enable the style.  Standard
                // mechanisms such as Enabled = true don't work for modal child windows, so need to do manually.
                this.SetStyleDisabled(false);
            }
        }

        protected override void OnHelpRequested(HelpEventArgs hevent) {

            // The last attempt to provide a help context-sensitive help was to use
            // the active control.
            if (!hevent.Handled && this.HandleHelp()) {
                hevent.Handled = true;
            }

            base.OnHelpRequested(hevent);
        }

        protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, Keys keyData) {

            // FromChildHandle maps the focused handle, such as a combo box's inner edit, to its
            // owning control.
            Control currFocusCtrl = Control.FromChildHandle(User.GetFocus());
            bool eatShortcut =
                ((currFocusCtrl is System.Windows.Forms.ComboBox || currFocusCtrl is TextBoxBase) &&
                 (keyData == (Keys.A | Keys.Control) || keyData == (Keys.C | Keys.Control)));

            // For Ctrl+A or Ctrl+C in a combo box or text box, base is skipped and false is
            // returned. Form-level shortcuts therefore don't consume the key, and it reaches the
            // control's own handling.
            return eatShortcut ? false : base.ProcessCmdKey(ref msg, keyData);
        }


        #region Region Generated by Designer

        private System.ComponentModel.IContainer components;
        private readonly IFormLayoutSettings m_formSettings;
        private readonly CursorManager m_cursorManager;

        private bool m_allowDisableForModalDialog;
        private bool m_isDisposed;

        private void InitializeComponent() {

            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Text = "XJForm";
        }

        /// <summary>
        /// The guard releases components and the cursor manager only once. Base disposal runs on
        /// every call.
        /// </summary>
        protected override void Dispose(bool disposing) {

            if (disposing && !this.m_isDisposed) {
                this.components?.Dispose();
                this.m_cursorManager?.Dispose();
                this.m_isDisposed = true;
            }

            base.Dispose(disposing);
        }
        #endregion

    }
}
