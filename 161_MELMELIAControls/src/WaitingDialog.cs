/*
 * Modal wait dialog with a message, a marquee progress bar and an optional Cancel button; it is
 * closed by calling Finished or by cancelling. Finished can be called directly on the UI thread or
 * wired to an event raised on any thread, and it ends ShowDialog with OK. If Finished runs before
 * the dialog is shown, OnShown ends it at once. Each time the form becomes visible, it strips the
 * caption (only the first time) and sizes the progress bar to fill the status strip.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using MELMELIA.Common;
using MELMELIA.Controls.Dialogs;
using MELMELIA.DI.Containers;
using MELMELIA.Win32;
using MELMELIA.WinForms;

namespace MELMELIA.Controls
{
    [Lifetime( Lifetime.Transient )]
    public class WaitingDialog : Form, IWaitingDialog
    {
        /// <summary>
        /// Set by Finished so that a call made before the form is shown is not lost; OnShown checks
        /// it.
        /// </summary>
        private bool m_finished;
        private bool m_hiddenTitleBar;

        public string Message { get { return m_message.Text; } set { m_message.Text = value; } }

        /// <summary>
        /// Backed by the Cancel item's Visible, so this setting also decides whether Escape cancels
        /// and whether the progress bar leaves room for the button.
        /// </summary>
        [System.ComponentModel.DefaultValue( false )]
        public bool CancelButtonEnabled { get { return m_buttonCancel.Visible; } set { m_buttonCancel.Visible = value; } }

        public WaitingDialog()
        {
            InitializeComponent();
            // Documentation says that CenterParent is not guaranteed to work.
            // In this case there is a parent so the position is correct.
            StartPosition = FormStartPosition.CenterParent;
        }

        protected override void OnVisibleChanged( EventArgs e )
        {
            base.OnVisibleChanged( e );
            if( Visible )
            {
                HideTitleBar();

                // Set width of the progress bar to be the width of the status bar
                // minus the cancel button and margins
                int width = m_statusStrip.Width - m_progressBar.Margin.Left - m_progressBar.Margin.Right - 3;
                // Recomputed on every show, so a change to CancelButtonEnabled between shows is
                // reflected. The button's width and margins are subtracted only while it is
                // visible.
                if( m_buttonCancel.Visible )
                {
                    width -= ( m_buttonCancel.Width + m_buttonCancel.Margin.Left + m_buttonCancel.Margin.Right );
                }
                m_progressBar.Width = width;
            }
        }

        protected override void OnKeyDown( KeyEventArgs e )
        {
            // Escape is handled only while Cancel is shown, and it clicks the button so that the
            // same Cancel path runs.
            if( CancelButtonEnabled && e.KeyCode == Keys.Escape )
            {
                m_buttonCancel.PerformClick();
                e.Handled = true;
            }
            base.OnKeyDown( e );
        }

        public void Finished()
        {
            m_finished = true;
            // Setting DialogResult and hiding ends a modal ShowDialog with OK.
            DialogResult = DialogResult.OK;
            Hide();
        }

        public void Finished( object sender, EventArgs e )
        {
            if( InvokeRequired ) // If this action is attached to an event and the event happens on a different thread...
            {
                this.BeginInvoke( () => Finished() );
                return;
            }
            Finished();
        }

        protected override void OnShown( EventArgs e )
        {
            base.OnShown( e );
            if( m_finished )
            {
                DialogResult = DialogResult.OK;
                Hide();
            }
        }

        /// <summary>
        /// Removes the caption bar from the dialog to make it harder for users to close it accidentally
        /// </summary>
        private void HideTitleBar()
        {
            // OnVisibleChanged calls this on every show; the flag stops the caption height from
            // being subtracted a second time.
            if( m_hiddenTitleBar )
            {
                return;
            }

            // Remove the caption bar (title bar) from the dialog
            WindowStyle style = (WindowStyle)User.GetWindowLong( Handle, GetWindowLong.GWL_STYLE );
            style &= ~WindowStyle.WS_DLGFRAME;
            User.SetWindowLong( Handle, GetWindowLong.GWL_STYLE, (int)style );
            // Resize the dialog so that it has the same size as the client area
            Rectangle clientScreenRect = RectangleToScreen( ClientRectangle );
            // Subtracts the gap between the window top and the client area's screen top, which is
            // the caption and top frame that the removed style no longer draws. SWP_FRAMECHANGED
            // makes Windows apply the new style.
            int dialogHeight = Height - ( clientScreenRect.Top - Top );
            var swpFlags = SetWindowPosFlags.SWP_NOZORDER | SetWindowPosFlags.SWP_NOACTIVATE | SetWindowPosFlags.SWP_NOMOVE | SetWindowPosFlags.SWP_FRAMECHANGED;
            User.SetWindowPos( Handle, IntPtr.Zero, 0, 0, Width, dialogHeight, swpFlags );

            m_hiddenTitleBar = true;
        }

        private void m_buttonCancel_Click( object sender, EventArgs e )
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        protected override void Dispose( bool disposing )
        {
            if( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        private void InitializeComponent()
        {
            m_message = new Label();
            m_statusStrip = new StatusStrip();
            m_progressBar = new ToolStripProgressBar();
            m_buttonCancel = new ToolStripDropDownButton();
            m_statusStrip.SuspendLayout();
            SuspendLayout();
            //
            // m_message
            //
            m_message.Dock = DockStyle.Top;
            m_message.Location = new System.Drawing.Point( 0, 0 );
            m_message.Name = "m_message";
            m_message.Size = new System.Drawing.Size( 439, 126 );
            m_message.TabIndex = 0;
            m_message.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            //
            // m_statusStrip
            //
            m_statusStrip.Items.AddRange( new ToolStripItem[] { m_progressBar, m_buttonCancel } );
            m_statusStrip.Location = new System.Drawing.Point( 0, 129 );
            m_statusStrip.Name = "m_statusStrip";
            m_statusStrip.Size = new System.Drawing.Size( 439, 22 );
            m_statusStrip.SizingGrip = false;
            m_statusStrip.TabIndex = 2;
            m_statusStrip.Text = "statusStrip";
            //
            // m_progressBar
            //
            m_progressBar.AutoSize = false;
            m_progressBar.Name = "m_progressBar";
            m_progressBar.Overflow = ToolStripItemOverflow.Never;
            m_progressBar.Size = new System.Drawing.Size( 300, 16 );
            m_progressBar.Style = ProgressBarStyle.Marquee;
            //
            // m_buttonCancel
            //
            m_buttonCancel.Alignment = ToolStripItemAlignment.Right;
            m_buttonCancel.DisplayStyle = ToolStripItemDisplayStyle.Text;
            m_buttonCancel.ImageTransparentColor = System.Drawing.Color.Magenta;
            m_buttonCancel.Name = "m_buttonCancel";
            m_buttonCancel.ShowDropDownArrow = false;
            m_buttonCancel.Size = new System.Drawing.Size( 47, 20 );
            m_buttonCancel.Text = "Cancel";
            m_buttonCancel.Visible = false;
            m_buttonCancel.Click += m_buttonCancel_Click;
            //
            // WaitingDialog
            //
            AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size( 439, 151 );
            ControlBox = false;
            Controls.Add( m_statusStrip );
            Controls.Add( m_message );
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "WaitingDialog";
            ShowIcon = false;
            ShowInTaskbar = false;
            Text = "Waiting...";
            m_statusStrip.ResumeLayout( false );
            m_statusStrip.PerformLayout();
            ResumeLayout( false );
            PerformLayout();
        }

        System.Windows.Forms.DialogResult IWaitingDialog.ShowDialog()
        {
            return ShowDialog();
        }

        private System.ComponentModel.IContainer components = null;
        private Label m_message;
        private ToolStripProgressBar m_progressBar;
        private StatusStrip m_statusStrip;
        private ToolStripDropDownButton m_buttonCancel;
    }
}
