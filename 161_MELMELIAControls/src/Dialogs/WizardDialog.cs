/*
 * Hosts a page-by-page wizard whose navigation is decided by an IWizardController. The constructor
 * subscribes to the controller's page-state event, asks Start for the first page and swaps it into
 * the content panel. The Back and Next buttons ask the controller for another page and show it if
 * one is returned. On the last page Next reads "Finish" and closes the form with OK when Finish
 * succeeds. The buttons are disabled during each controller call and then re-evaluated. Next stays
 * disabled while the current page reports that an action is required.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using CommonCS.Extensions;
using CommonCS.Extensions.Meta;

using MELMELIA.Controls.Controllers;
using MELMELIA.Controls.Settings;
using MELMELIA.Common.Utility;

namespace MELMELIA.Controls.Dialogs
{
    [TypeDescriptionProvider( typeof( ConcreteClassProvider ) )]
    [ConcreteClass( typeof( ConcreteWizardDialog ) )]
    public abstract partial class WizardDialog : XJDialog
    {
        private readonly IWizardController m_controller;

        private const string m_nextText = "Next >";
        private const string m_finishText = "Finish";

        /// <summary>
        /// The page whose WizardControl currently fills m_panel; every navigation replaces it
        /// before ShowNewPage runs.
        /// </summary>
        protected IWizardPage m_currentPage;

        // For the designer
        internal WizardDialog()
            : base( new NullXJFormSettings() )
        {
            // This constructor throws at run time, so real instances must come through the
            // controller constructor.
            if( !MELMELIA.Common.Melmelia.InDesignMode )
            {
                throw new InvalidOperationException( "Constructor exists only for the designer" );
            }
        }

        public WizardDialog( IWizardController controller )
            : base( new NullXJFormSettings() )
        {
            InitializeComponent();

            m_controller = controller;
            // Whenever the controller reports a page-state change, the buttons are re-evaluated,
            // for example to enable Next once a required action is done; Dispose removes this
            // subscription.
            m_controller.CurrentPageStateUpdated += CurrentPageStateUpdatedHandler;
            m_currentPage = m_controller.Start();

            ShowNewPage();
            SetButtons( true );

            m_buttonHelp.Visible = ShouldDisplayHelpButton();
        }

        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if( m_controller != null )
                {
                    // Unsubscribing stops the controller from calling into this form after it is
                    // disposed.
                    m_controller.CurrentPageStateUpdated -= CurrentPageStateUpdatedHandler;
                }

                components?.Dispose();
            }

            base.Dispose( disposing );
        }

        /// <summary>
        /// Hook that subclasses can override; it runs after every page swap so the title can follow
        /// the page.
        /// </summary>
        protected virtual void SetTitle()
        { }

        protected void CurrentPageStateUpdatedHandler( object sender, EventArgs e )
        {
            SetButtons( true );
        }

        private void ShowNewPage()
        {
            using( new ControlUpdater() )
            {
                // Controls.Clear detaches the previous page's control without disposing it.
                m_panel.Controls.Clear();
                m_panel.Controls.Add( m_currentPage.WizardControl );

                m_currentPage.WizardControl.Dock = DockStyle.Fill;
                // The panel takes the page's minimum size so the auto-sized form cannot shrink
                // below what the page needs.
                m_panel.MinimumSize = m_currentPage.WizardControl.MinimumSize;
                m_buttonBack.Enabled = !m_controller.AtStart;
                m_buttonNext.Text = m_controller.AtEnd ? m_finishText : m_nextText;

                SetTitle();
            }
        }

        private bool ShouldDisplayHelpButton()
        {
            HelpAttribute helpAttribute = this.GetHelpAttribute();
            return helpAttribute != null;
        }

        private void m_buttonBack_Click( object sender, EventArgs e )
        {
            SetButtons( false );

            IWizardPage page = m_controller.Back();
            // A null page from the controller means no move, so the current page stays shown.
            if( page != null )
            {
                m_currentPage = page;
                ShowNewPage();
            }

            SetButtons( true );
        }

        private void m_buttonNext_Click( object sender, EventArgs e )
        {
            SetButtons( false );

            if( m_controller.AtEnd )
            {
                // If Finish returns false, the dialog stays open on the last page.
                if( m_controller.Finish() )
                {
                    // Setting DialogResult on a modal form closes it.
                    DialogResult = DialogResult.OK;
                }
            }
            else
            {
                IWizardPage page = m_controller.Next();
                if( page != null )
                {
                    m_currentPage = page;
                    ShowNewPage();
                }
            }

            SetButtons( true );
        }

        private void WizardDialog_FormClosing( object sender, FormClosingEventArgs e )
        {
            // Switching to GrowOnly keeps the auto-sized form from shrinking while the page is
            // removed during closing.
            AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowOnly;
            m_panel.Controls.Clear();
        }

        private void SetButtons( bool enable )
        {
            m_buttonNext.Text = m_controller.AtEnd ? m_finishText : m_nextText;
            // For example, with enable true but the page's ActionRequired true, Next stays
            // disabled until a page-state update arrives.
            m_buttonNext.Enabled = enable && !m_currentPage.ActionRequired;
            m_buttonBack.Enabled = enable && !m_controller.AtStart;
        }

        private void m_buttonCancel_Click( object sender, EventArgs e )
        {
            // The button's DialogResult is Cancel, so the form closes after the controller has
            // been told.
            m_controller.Cancel();
        }

        private void m_buttonHelp_Click( object sender, EventArgs e )
        {
            this.HandleHelp();
        }
    }

    /// <summary>
    /// Uses the designer-only constructor, so it can be created only in design mode.
    /// </summary>
    internal class ConcreteWizardDialog : WizardDialog
    {
        public ConcreteWizardDialog()
        { }
    }
}
