/*
 * Base form that uses the injected IXJFormSettings to restore settings when its control is created
 * and to save them when it is closing; it also tracks whether it is activated. When marked as an
 * independent top-level window, it calls SetStyleDisabled(false) whenever it receives a disabling
 * WM_ENABLE. The exception is a WM_ENABLE that arrives inside InvokeWithModalDialogs, which raises
 * a flag for the duration of its action. It records the window state at a minimize command so
 * EnsureVisible can restore to maximized or normal, and it offers a depth-first walk over all its
 * controls.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using MELMELIA.Common;
using MELMELIA.Controls.Settings;
using MELMELIA.Win32;
using MELMELIA.WinForms;

namespace MELMELIA.Controls.Forms
{
    public class XJForm : Form
    {
        private const int SC_MINIMIZE = 0xF020;

        private readonly IXJFormSettings m_formSettings;
        private readonly CursorManager m_cursorManager;
        private bool m_maximizedBeforeMinimise;
        /// <summary>
        /// Raised only while InvokeWithModalDialogs runs its action; WndProc skips its WM_ENABLE
        /// handling while this is true.
        /// </summary>
        private bool m_allowDisableForModalDialog;
        private bool m_isDisposed;

        /// <summary>
        /// The settings object stays null here. RestoreSettings and SaveSettings check InDesignMode
        /// before using it, so the designer never reaches it.
        /// </summary>
        public XJForm()
        {
            // For use in VS designer only
            if (!Melmelia.InDesignMode)
            {
                throw new InvalidOperationException("Ctor for use in VS designer only");
            }
        }

        public XJForm(IXJFormSettings formSettings)
        {
            InitializeComponent();
            m_formSettings = formSettings;
            // The cursor manager is given this form and is released in Dispose.
            m_cursorManager = new CursorManager(this);
        }

        public bool IsIndependentTopLevelWindow { get; set; }

        public bool IsActivated { get; private set; }

        /// <summary>
        /// Uses the flag that WndProc set at the last minimize command to choose between maximized
        /// and normal.
        /// </summary>
        public void EnsureVisible()
        {
            if (WindowState == FormWindowState.Minimized)
            {
                if (m_maximizedBeforeMinimise)
                {   
                    WindowState = FormWindowState.Maximized;
                }
                else
                {
                    WindowState = FormWindowState.Normal;
                }
            }

            BringToFront();

            if (!Visible)
            {
                Show();                
            }
        }

        public System.Collections.Generic.IEnumerable<Control> EnumerateControls()
        {
            return EnumerateControls(this);
        }

        /// <summary>
        /// Lazy and pre-order: it yields the control itself, then each child's whole subtree in
        /// collection order. ControlCollection is non-generic, which is why the cast and OfType are
        /// needed; the SelectMany result selector passes each descendant through unchanged.
        /// </summary>
        private System.Collections.Generic.IEnumerable<Control> EnumerateControls(Control control)
        {
            yield return control;
            var allOthers = ((System.Collections.IEnumerable)control.Controls).OfType<Control>().SelectMany(x => EnumerateControls(x), (x, y) => y);
            foreach (var other in allOthers)
            {
                yield return other;
            }
        }

        /// <summary>
        /// The flag is cleared in finally, so WM_ENABLE handling resumes even if the action throws.
        /// Forms not marked independent run the action without changing the flag.
        /// </summary>
        public void InvokeWithModalDialogs(System.Action action)
        {
            if (IsIndependentTopLevelWindow)
            {
                try
                {
                    m_allowDisableForModalDialog = true;
                    action();
                }
                finally
                {
                    m_allowDisableForModalDialog = false;
                }
            }
            else
            {
                action();
            }
        }

        public async System.Threading.Tasks.Task InvokeWithModalDialogsAsync(Func<System.Threading.Tasks.Task> action)
        {
            if (IsIndependentTopLevelWindow)
            {
                try
                {
                    m_allowDisableForModalDialog = true;
                    // Without ConfigureAwait, this resumes on the captured context, if there is
                    // one, before finally clears the flag.
                    await action();
                }
                finally
                {
                    m_allowDisableForModalDialog = false;
                }
            }
            else
            {
                await action();
            }
        }

        protected virtual void RestoreSettings()
        {
            if (!Melmelia.InDesignMode)
            {
                m_formSettings.RestoreSettings(this, true);
            }
        }

        public virtual void SaveSettings()
        {
            if (!Melmelia.InDesignMode)
            {
                m_formSettings.SaveSettings(this);
            }
        }

        protected override void OnCreateControl()
        {
            base.OnCreateControl();

            RestoreSettings();
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // Settings are saved before base raises FormClosing, so they are written even if a
            // FormClosing handler then cancels the close.
            SaveSettings();
            base.OnFormClosing(e);
        }

        protected override void OnActivated(EventArgs e)
        {
            base.OnActivated(e);
            IsActivated = true;
        }

        protected override void OnDeactivate(EventArgs e)
        {
            base.OnDeactivate(e);
            IsActivated = false;
        }


        protected override void WndProc(ref Message m)
        {
            // The base processes the message first; the cases below only react afterwards.
            base.WndProc(ref m);

            var message = (WindowsMessage)m.Msg;
            switch (message)
            {
                case WindowsMessage.WM_ENABLE:
                    // For WM_ENABLE, a zero wParam means the window is being disabled.
                    if (IsIndependentTopLevelWindow && !m_allowDisableForModalDialog && m.WParam == IntPtr.Zero)
                    {
                        this.SetStyleDisabled(false);
                    }
                    break;

                case WindowsMessage.WM_SYSCOMMAND:
                    // Records whether WindowState reads Maximized when the minimize system command
                    // is handled; EnsureVisible reads this later.
                    if (m.WParam == (IntPtr)SC_MINIMIZE)
                    {
                        m_maximizedBeforeMinimise = WindowState == FormWindowState.Maximized;
                    }
                    break;
            }
        }

        protected override void OnHelpRequested(HelpEventArgs hevent)
        {
            // HandleHelp is tried only if no earlier handler set Handled. Base still runs in
            // either case and raises HelpRequested.
            if (!hevent.Handled && this.HandleHelp())
            {
                hevent.Handled = true;
            }
            base.OnHelpRequested(hevent);
        }

        protected override void Dispose(bool disposing)
        {
            // m_isDisposed makes repeated disposing calls skip the owned components and cursor
            // manager; base.Dispose is still called every time.
            if (disposing && !m_isDisposed)
            {
                components?.Dispose();
                m_cursorManager?.Dispose();
                m_isDisposed = true;
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Text = "XJForm";
        }

        // Container for IDisposables to dispose of at closedown
        private IContainer components = null;
        #endregion
    }
}
