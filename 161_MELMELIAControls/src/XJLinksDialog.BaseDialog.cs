/*
 * Lets the user choose one licensed XJLink from a list kept in step with plug and unplug events.
 * SetLinks supplies the candidates, keeps only those with a hardware licence and fills the list.
 * OK becomes available once an entry is selected, and Exit returns Abort. On an OK close, the
 * selection is checked against the candidates again; if it is gone, the close is cancelled, an
 * error is shown and the list is rebuilt.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

using MELMELIA.Common;
using MELMELIA.DI;
using MELMELIA.Hwif;
using MELMELIA.WinForms;

namespace MELMELIA.Controls
{
    [TypeDescriptionProvider( typeof( ConcreteClassProvider ) )]
    [ConcreteClass( typeof( ConcreteXJLinksDialog ) )]
    public abstract class XJLinksDialog : XJDialog
    {
        /// <summary>
        /// Shared by all instances: set true by each constructor and set false in FormClosing only
        /// when the close goes ahead.
        /// </summary>
        public static bool CurrentlyOnDialog;

        public XJLink SelectedLink { get { return m_listView.Selected; } }

        protected System.Collections.Generic.IEnumerable<XJLink> XJLinks { get; set; }

        public XJLinksDialog( IAutowirer autowirer ) : base( new Settings.NullXJFormSettings() )
        {
            InitializeComponent();
            RegisterEvents();
            CurrentlyOnDialog = true;
            if( !Melmelia.InDesignMode )
            {
                // Wiring is skipped in design mode, where ConcreteXJLinksDialog passes a null
                // autowirer.
                autowirer.Wire( m_listView );
            }
        }

        public void SetLinks( System.Collections.Generic.IEnumerable<XJLink> links )
        {
            // Where is deferred, so XJLinks re-runs the filter over the passed sequence each time
            // it is enumerated: in PopulateDialog, in the Plugged handler and in the closing
            // check.
            XJLinks = links.Where( x => x.HasHardwareLicence );
            PopulateDialog();
        }

        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                UnregisterEvents();

                if( components != null )
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        private void RegisterEvents()
        {
            XJLink.Plugged += XJLink_Plugged;
            XJLink.Unplugged += XJLink_Unplugged;
        }

        private void UnregisterEvents()
        {
            XJLink.Plugged -= XJLink_Plugged;
            XJLink.Unplugged -= XJLink_Unplugged;
        }

        private void PopulateDialog()
        {
            m_listView.Items.Clear(); // flushes any out of date ports

            m_listView.AddRange( XJLinks );

            // OK stays disabled unless the refilled list ends up with a selected entry.
            m_buttonOK.Enabled = m_listView.Selected != null;
        }

        private void XJLink_Unplugged( object sender, XJLinkEventArgs e )
        {
            this.BeginInvoke( () =>
            {
                // Runs on the form's thread through BeginInvoke. RemoveLink only touches the list
                // view, so replugging the same link can add it back.
                m_listView.RemoveLink( e.SerialNumber );
            } );
        }

        private void XJLink_Plugged( object sender, XJLinkEventArgs e )
        {
            this.BeginInvoke( () =>
            {
                // Only a link among the licensed candidates is re-added; for a serial number not
                // in XJLinks, nothing happens.
                XJLink link = XJLinks.Where( x => x.SerialNumber == e.SerialNumber ).FirstOrDefault();
                if( link != null )
                {
                    // If a plugged XJLink is in the licenced list for this dlg, then add it
                    m_listView.AddLink( link );
                }
            } );
        }

        private void m_listView_SelectedIndexChanged( object sender, EventArgs e )
        {
            m_buttonOK.Enabled = m_listView.Selected != null;
        }

        private void m_listView_MouseDoubleClick( object sender, MouseEventArgs e )
        {
            // A double-click ends the dialog only when an entry is selected. Setting DialogResult
            // closes the modal form and runs the closing check.
            if( m_listView.Selected != null )
            {
                // If user selected a link, finish the dialog
                DialogResult = DialogResult.OK;
            }
        }

        private void XJLinksDialog_FormClosing( object sender, FormClosingEventArgs e )
        {
            // Exit, or any close other than OK, is never blocked.
            if( DialogResult != DialogResult.OK )
            {
                CurrentlyOnDialog = false;
                return;
            }

            bool found = false;
            // Check that the selected link is still plugged in
            foreach( var link in XJLinks )
            {
                if( link.SerialNumber == SelectedLink.SerialNumber )
                {
                    found = true;
                    break;
                }
            }

            if( found )
            {
                CurrentlyOnDialog = false;
                return; // we're good to carry on
            }

            DialogBoxHelper.Show( () => {
                MessageBox.Show( "Link no longer available. Please try again.",
                         "Error",
                         MessageBoxButtons.OK,
                         MessageBoxIcon.Error );
            } );

            PopulateDialog();

            // Cancelling keeps the dialog open with the refreshed list so the user can choose
            // again.
            e.Cancel = true; // restart the dialog
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            panel1 = new System.Windows.Forms.Panel();
            m_buttonOK = new System.Windows.Forms.Button();
            m_buttonExitCancel = new System.Windows.Forms.Button();
            m_listView = new XJLinkListView();
            panel1.SuspendLayout();
            SuspendLayout();
            //
            // panel1
            //
            panel1.BackColor = System.Drawing.Color.Transparent;
            panel1.Controls.Add( m_buttonOK );
            panel1.Controls.Add( m_buttonExitCancel );
            panel1.Dock = DockStyle.Bottom;
            panel1.Location = new System.Drawing.Point( 0, 174 );
            panel1.Name = "panel1";
            panel1.Size = new System.Drawing.Size( 262, 29 );
            panel1.TabIndex = 9;
            //
            // m_buttonOK
            //
            m_buttonOK.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            m_buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            m_buttonOK.Enabled = false;
            m_buttonOK.Location = new System.Drawing.Point( 94, 3 );
            m_buttonOK.Name = "m_buttonOK";
            m_buttonOK.Size = new System.Drawing.Size( 75, 23 );
            m_buttonOK.TabIndex = 0;
            m_buttonOK.Text = "OK";
            m_buttonOK.UseVisualStyleBackColor = true;
            //
            // m_buttonExitCancel
            //
            m_buttonExitCancel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            m_buttonExitCancel.DialogResult = System.Windows.Forms.DialogResult.Abort;
            m_buttonExitCancel.Location = new System.Drawing.Point( 175, 3 );
            m_buttonExitCancel.Name = "m_buttonExitCancel";
            m_buttonExitCancel.Size = new System.Drawing.Size( 75, 23 );
            m_buttonExitCancel.TabIndex = 1;
            m_buttonExitCancel.Text = "Exit";
            m_buttonExitCancel.UseVisualStyleBackColor = true;
            //
            // m_listView
            //
            m_listView.Dock = DockStyle.Fill;
            m_listView.HideSelection = false;
            m_listView.Location = new System.Drawing.Point( 0, 0 );
            m_listView.MultiSelect = false;
            m_listView.Name = "m_listView";
            m_listView.Size = new System.Drawing.Size( 262, 174 );
            m_listView.TabIndex = 10;
            m_listView.UseCompatibleStateImageBehavior = false;
            m_listView.View = System.Windows.Forms.View.Details;
            m_listView.MouseDoubleClick += m_listView_MouseDoubleClick;
            m_listView.SelectedIndexChanged += m_listView_SelectedIndexChanged;
            //
            // AvailableXJLinksDialog
            //
            AcceptButton = m_buttonOK;
            AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = m_buttonExitCancel;
            ClientSize = new System.Drawing.Size( 262, 203 );
            ControlBox = false;
            Controls.Add( m_listView );
            Controls.Add( panel1 );
            MinimumSize = new System.Drawing.Size( 270, 230 );
            Name = "AvailableXJLinksDialog";
            SizeGripStyle = SizeGripStyle.Show;
            Text = "Select XJLink";
            FormClosing += XJLinksDialog_FormClosing;
            panel1.ResumeLayout( false );
            ResumeLayout( false );
        }

        private System.ComponentModel.IContainer components = null;
        private Panel panel1;
        private Button m_buttonOK;
        protected Button m_buttonExitCancel;
        private XJLinkListView m_listView;
        #endregion
    }

    internal class ConcreteXJLinksDialog : XJLinksDialog
    {
        public ConcreteXJLinksDialog() : base( null )
        {
        }
    }
}
