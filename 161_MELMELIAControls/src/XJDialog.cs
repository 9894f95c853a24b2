/*
 * A base dialog that restores saved layout before it first appears and saves its bounds on
 * closing, both through the injected IFormLayoutSettings and both skipped in design mode. Modal
 * dialogs that don't remember their position are centred over the owner or the screen after the
 * restore. Each loaded dialog subscribes to a static event, so CloseAllDialogs can close them all;
 * the subscription is dropped on close or on disposal. The designer attributes point to a concrete
 * subclass, because the base is abstract.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using MELMELIA.Common;
using MELMELIA.Common.Extensions;
using MELMELIA.Controls.Settings;
using MELMELIA.WinForms;

namespace MELMELIA.Controls {

    [TypeDescriptionProvider(typeof(ConcreteClassProvider))]
    [ConcreteClass(typeof(ConcreteXJDialog))]
    public abstract class XJDialog : XJFormBase, IFormSettingsRoot {

        #region Static members

        /// <summary>
        /// Because the event is static, it keeps each subscribed dialog reachable until that dialog
        /// unsubscribes.
        /// </summary>
        private static event EventHandler ForceDialogToClose;

        /// <summary>
        /// Raises the event synchronously on the calling thread; each handler calls Close on its
        /// own dialog. Dialogs that have not reached OnLoad are not affected.
        /// </summary>
        public static void CloseAllDialogs() {

            ForceDialogToClose?.Invoke(null, EventArgs.Empty);
        }

        #endregion

        private readonly IFormLayoutSettings m_settings;
        private readonly CursorManager m_cursorManager;

        private bool m_disposed;

        [Browsable(true)]
        [Category("Layout")]
        [DefaultValue(false)]
        [Description("Should the dialog remember its last position?")]
        public bool RememberLastPosition { get; set; }


        protected XJDialog(IFormLayoutSettings settings) {
            this.InitializeComponent();
            this.m_settings = settings;
            this.m_cursorManager = new CursorManager(this);
        }

        protected override void OnCreateControl() {

            // Evaluated before the restore. Such dialogs still have their other properties
            // restored, but are then re-centred, which replaces any restored location.
            bool modalWithoutLayout = this.Modal && !this.RememberLastPosition;

            // Turn off visibility otherwise settings restore will be visible to user.
            this.Visible = false;

            if (!Melmelia.InDesignMode) {
                this.m_settings.RestoreFormProperties(this);

                if (modalWithoutLayout) {
                    if (this.Owner != null) {
                        this.CenterToParent();
                    }
                    else {
                        this.CenterToScreen();
                    }
                }
            }

            // Shown again only after the restore and any centring, so the user sees only the final
            // layout.
            this.Visible = true;
            base.OnCreateControl();
        }

        protected override void OnFormClosing(FormClosingEventArgs e) {

            if (!Melmelia.InDesignMode) {
                this.m_settings.SaveFormBounds(this);
            }

            base.OnFormClosing(e);
        }

        /// <summary>
        /// The m_disposed guard means components and the cursor manager are released once. The
        /// finally block sets the flag and runs base disposal even if releasing throws.
        /// </summary>
        protected override void Dispose(bool disposing) {
            try {
                if (!this.m_disposed && disposing) {
                    this.components?.Dispose();
                    this.m_cursorManager?.Dispose();

                    // Also unsubscribes here, so a dialog disposed without OnClosed running is not
                    // left referenced by the static event.
                    this.UnsubscribeFromForceClose();
                }
            }
            finally {
                this.m_disposed = true;
                base.Dispose(disposing);
            }
        }

        protected void SaveControlProperty(Control control, string propertyName, object value) {

            if (!Melmelia.InDesignMode) {
                this.m_settings.SaveControlProperty(control, propertyName, value);
            }
        }

        /// <summary>
        /// The explicit interface members forward to the protected versions, so callers through
        /// IFormSettingsRoot get the same design-mode guard.
        /// </summary>
        void IFormSettingsRoot.SaveControlProperty(Control control, string propertyName, object value) {
            this.SaveControlProperty(control, propertyName, value);
        }

        protected void RestoreControlProperties(Control topControl) {

            if (!Melmelia.InDesignMode) {
                this.m_settings.RestoreControlProperties(topControl);
            }
        }

        void IFormSettingsRoot.RestoreControlProperties(Control topControl) {
            this.RestoreControlProperties(topControl);
        }

        protected bool RestoreControlProperty(Control control, string propertyName) {

            // In design mode it reports false, meaning nothing was restored.
            return Melmelia.InDesignMode ? false : this.m_settings.RestoreControlProperty(control, propertyName);
        }

        bool IFormSettingsRoot.RestoreControlProperty(Control control, string propertyName) {
            return this.RestoreControlProperty(control, propertyName);
        }

        #region Support forcing all dialogs to close

        private void CloseDialog(object sender, EventArgs e) {
            this.Close();
        }

        /// <summary>
        /// Subscribing at load rather than in the constructor means only dialogs that have been
        /// loaded can be force-closed.
        /// </summary>
        protected override void OnLoad(EventArgs e) {
            base.OnLoad(e);
            this.SubscribeToForceClose();
        }
        protected override void OnClosed(EventArgs e) {
            base.OnClosed(e);
            this.UnsubscribeFromForceClose();
        }

        private void SubscribeToForceClose() {
            ForceDialogToClose += this.CloseDialog;
        }

        private void UnsubscribeFromForceClose() {
            ForceDialogToClose -= this.CloseDialog;
        }

        #endregion

        /// <summary>
        /// Only when HandleHelp reports success is the event marked handled. Base still runs, so
        /// HelpRequested subscribers are raised either way.
        /// </summary>
        protected override void OnHelpRequested(HelpEventArgs hevent) {

            // The last attempt to provide a help context-sensitive help was to use
            // the active control.
            if (!hevent.Handled && this.HandleHelp()) {
                hevent.Handled = true;
            }

            base.OnHelpRequested(hevent);
        }

        #region Region Generated by Designer

        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Designer defaults: no minimize or maximize boxes, no icon or taskbar entry, centred on
        /// the parent.
        /// </summary>
        private void InitializeComponent() {

            this.SuspendLayout();

            //
            // XJDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(292, 266);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "XJDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "XJDialog";
            this.ResumeLayout(false);
        }
        #endregion

    }

    /// <summary>
    /// A parameterless subclass named by ConcreteClass, so the designer can create an instance; it
    /// passes a NullFormLayoutSettings to the base.
    /// </summary>
    internal class ConcreteXJDialog : XJDialog {
        public ConcreteXJDialog() : base(new NullFormLayoutSettings()) {
        }
    }
}
