/*
 * Shows a modal licence prompt with a message, Retry and Cancel buttons and a support link, and
 * returns its DialogResult through ILicenceDialog. Once shown outside design mode, it listens for
 * XJLink.Plugged, and a plug event closes it with Retry as if that button had been pressed.
 * Dispose removes that handler. Subclasses can call OpenXJLinkManager, which starts the manager
 * executable and then polls for its window on a worker task to bring it forward.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

using MELMELIA.Common;
using MELMELIA.Hwif;
using MELMELIA.WinForms;

namespace MELMELIA.Controls
{
    [TypeDescriptionProvider( typeof( ConcreteClassProvider ) )]
    [ConcreteClass( typeof( ConcreteLicenceDialog ) )]
    public abstract class LicenceDialog : Form, ILicenceDialog
    {
        /// <summary>
        /// True only between subscribing in OnShown and unsubscribing in Dispose, so Dispose never
        /// detaches a handler that was never attached, such as when the form was only shown in
        /// design mode or never shown.
        /// </summary>
        private bool m_eventRegistered;

        [Description( "The message displayed in the dialog" )]
        [Browsable( true )]
        [Editor( typeof( MultilineStringEditor ), typeof( System.Drawing.Design.UITypeEditor ) )]
        public string Message
        {
            get { return m_labelMessage.Text; }
            set
            {
                m_labelMessage.Text = value ?? throw new ArgumentNullException();
            }
        }

        protected LicenceDialog()
        {
            InitializeComponent();
        }

        protected override void OnShown( EventArgs e )
        {
            base.OnShown( e );
            if( !Melmelia.InDesignMode )
            {
                XJLink.Plugged += DevicePlugged;
                m_eventRegistered = true;
            }
        }

        /// <summary>
        /// The executable is looked up next to this assembly's file, not on the PATH or in the
        /// working directory. Disposing the Process object only releases its handle, and the
        /// started manager keeps running.
        /// </summary>
        protected static void OpenXJLinkManager()
        {
            string folder = Path.GetDirectoryName( typeof( LicenceDialog ).Assembly.Location );
            var process = new Process
            {
                StartInfo = new ProcessStartInfo
                {
                    FileName = Path.Combine( folder, "xjlinkmgr.exe" ),
                    Arguments = "--display"
                }
            };
            using( process )
            {
                process.Start();
            }

            // The window search runs on a worker task because it can sleep for about two seconds,
            // which would freeze the dialog if done on this thread.
            Task.Factory.StartNew( () => { BringXJLinkManagerToFront(); } );
        }

        protected void AutoRetry()
        {
            DialogResult = DialogResult.Retry;
            Close();
        }

        private void DevicePlugged( object source, XJLinkEventArgs e )
        {
            // BeginInvoke queues the close onto the form's own thread, so DialogResult and Close
            // never run on the thread raising Plugged.
            this.BeginInvoke( () => { AutoRetry(); } );
        }

        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                components?.Dispose();

                if( m_eventRegistered )
                {
                    XJLink.Plugged -= DevicePlugged;
                    m_eventRegistered = false;
                }
            }
            base.Dispose( disposing );
        }

        private static void BringXJLinkManagerToFront()
        {
            try
            {
                IntPtr hWnd = FindXJLinkManagerWindow();

                // A zero handle means no window appeared in time. Any exception from the search or
                // from SetForegroundWindow is swallowed, so the background task ends quietly.
                if( hWnd != IntPtr.Zero )
                    Win32.User.SetForegroundWindow( hWnd );
            }
            catch
            {
            }
        }

        private static IntPtr FindXJLinkManagerWindow()
        {
            var waitBetween = TimeSpan.FromMilliseconds( 100 );
            var waitTotal = TimeSpan.FromSeconds( 2 );
            // 2000 ms / 100 ms gives 20 attempts 100 ms apart, so the search stops after about two
            // seconds. Only a process with a non-zero MainWindowHandle counts, because the process
            // can exist before its window does.
            for( int i = 0; i < ( waitTotal.TotalMilliseconds / waitBetween.TotalMilliseconds ); i++ )
            {
                var foundProcess = Array.Find( Process.GetProcessesByName( "xjlinkmgr" ), p => p.MainWindowHandle != IntPtr.Zero );
                if( foundProcess != null )
                {
                    return foundProcess.MainWindowHandle;
                }
                Thread.Sleep( waitBetween );
            }
            return IntPtr.Zero;
        }

        private void m_labelSupport_LinkClicked( object sender, LinkLabelLinkClickedEventArgs e )
        {
            Website.OpenSupportForm( this, null );
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LicenceDialog));
            m_labelMessage = new System.Windows.Forms.Label();
            m_buttonCancel = new System.Windows.Forms.Button();
            m_buttonRetry = new System.Windows.Forms.Button();
            Panel m_imagePanel = new System.Windows.Forms.Panel();
            LinkLabel m_labelSupport = new LinkLabel();
            SuspendLayout();

            m_imagePanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel1.BackgroundImage")));
            m_imagePanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            m_imagePanel.Location = new System.Drawing.Point(12, 12);
            m_imagePanel.Name = "panel1";
            m_imagePanel.Size = new System.Drawing.Size(48, 48);
            m_imagePanel.TabIndex = 7;
            m_labelMessage.Location = new System.Drawing.Point(81, 12);
            m_labelMessage.Name = "m_labelMessage";
            m_labelMessage.Size = new System.Drawing.Size(313, 39);
            m_labelMessage.TabIndex = 6;
            m_labelMessage.Text = "Line1\r\nLine2\r\nLine3";
            m_buttonCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            m_buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            m_buttonCancel.Location = new System.Drawing.Point(319, 100);
            m_buttonCancel.Name = "m_buttonCancel";
            m_buttonCancel.Size = new System.Drawing.Size(75, 23);
            m_buttonCancel.TabIndex = 9;
            m_buttonCancel.Text = "Cancel";
            m_buttonCancel.UseVisualStyleBackColor = true;
            m_buttonRetry.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            m_buttonRetry.DialogResult = System.Windows.Forms.DialogResult.Retry;
            m_buttonRetry.Location = new System.Drawing.Point(238, 100);
            m_buttonRetry.Name = "m_buttonRetry";
            m_buttonRetry.Size = new System.Drawing.Size(75, 23);
            m_buttonRetry.TabIndex = 8;
            m_buttonRetry.Text = "&Retry";
            m_buttonRetry.UseVisualStyleBackColor = true;
            m_labelSupport.AutoSize = true;
            m_labelSupport.LinkArea = new System.Windows.Forms.LinkArea(39, 52);
            m_labelSupport.Location = new System.Drawing.Point(81, 64);
            m_labelSupport.Name = "m_labelSupport";
            m_labelSupport.Size = new System.Drawing.Size(278, 17);
            m_labelSupport.TabIndex = 10;
            m_labelSupport.TabStop = true;
            m_labelSupport.Text = "For further assistance, please contact MELMELIA Support.";
            m_labelSupport.UseCompatibleTextRendering = true;
            m_labelSupport.LinkClicked += m_labelSupport_LinkClicked;
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(406, 135);
            Controls.Add(m_labelSupport);
            Controls.Add(m_buttonCancel);
            Controls.Add(m_buttonRetry);
            Controls.Add(m_imagePanel);
            Controls.Add(m_labelMessage);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            Name = "LicenceDialog";
            StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            Text = "MELMELIA";
            ResumeLayout(false);
            PerformLayout();
        }

        DialogResult ILicenceDialog.ShowDialog()
        {
            return ShowDialog();
        }

        DialogResult ILicenceDialog.ShowDialog( IWin32Window owner )
        {
            return ShowDialog( owner );
        }

        private System.ComponentModel.IContainer components = null;
        private Button m_buttonCancel;
        private Button m_buttonRetry;
        private Label m_labelMessage;
        #endregion
    }

    internal class ConcreteLicenceDialog : LicenceDialog
    {
        public ConcreteLicenceDialog()
        {
        }
    }
}
