/*
 * Shows the warnings and errors raised by a warnings controller in a list pane, and lets the user
 * hide selected warnings or open a dialog listing hidden ones. The controller pushes changes
 * through its WarningAdded, WarningRemoved and WarningsHidden events, and the handlers add or
 * remove rows while keeping a local list of what is shown. When hiding is allowed, each project
 * open or close passes the project state (null on close) and that list back to the controller.
 * Hide requests from the toolbar or context menu go to the controller and then out through this
 * class's own WarningsHidden event.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Linq;

using Autofac.Features.OwnedInstances;
using MELMELIA.AppsCommon.PresentationLayer.Utils;
using MELMELIA.AppsCommon.ApplicationLayer;
using MELMELIA.AppsCommon.PresentationLayer.Dialogs;
using MELMELIA.AppsCommon.Properties;
using MELMELIA.AppsCommon.BusinessLayer.Controllers;
using MELMELIA.ProjectClasses;

using MELMELIA.Common;
using MELMELIA.Common.Container;
using MELMELIA.Common.Help;
using MELMELIA.Controls;
using MELMELIA.Help;

namespace  MELMELIA.AppsCommon.PresentationLayer.Controls
{
    /// <summary>
    /// List pane whose rows are built by the static GetControl, which is passed to the base
    /// constructor.
    /// </summary>
    [HelpTopic("HelperPanes/warningspane.html")]
    public class Warnings : WarningsBase
    {
        /// <summary>
        /// Source of warning events and target of hide requests; null only through the designer
        /// constructor, where no controller events are hooked.
        /// </summary>
        private readonly IWarningsController m_controller;
        /// <summary>
        /// Optional callback for help on the selected row; when null, help requests do nothing.
        /// </summary>
        private readonly Action<ExtendedListBoxItem, System.Windows.Forms.HelpEventArgs> m_helpHandler;
        /// <summary>
        /// Called once per click; the using block in the click handler disposes the Owned wrapper
        /// after the dialog closes.
        /// </summary>
        private readonly Func<Owned<HiddenWarningsDialog>> m_hiddenWarningsDialogFactory;
        /// <summary>
        /// Fixed at construction; it alone decides whether project listeners, the toolbar and the
        /// hide menu entries are active.
        /// </summary>
        private readonly bool m_canHideWarnings;

        private bool m_disposed = false;
        private ToolStripMenuItem m_menuItemHideWarnings;
        /// <summary>
        /// Sits under the hide menu entry, and its visibility is always set together with that
        /// entry's.
        /// </summary>
        private ToolStripSeparator m_contextMenuSeparator = new ToolStripSeparator();
        /// <summary>
        /// Warnings currently shown, kept free of duplicates by the add handler and handed to the
        /// controller on every project open and close.
        /// </summary>
        private List<Warning> m_currentDisplayedWarnings = new List<Warning>();
        /// <summary>
        /// An event that is fired when warnings are hidden. When the Warning object exists in another class, it is
        /// only this class that is notified when warnings have been hidden so using this event to listen out for
        /// that is the only way of finding out about these warnings.
        /// </summary>
        public event EventHandler<WarningsHiddenEventArgs> WarningsHidden;

        /// <summary>
        /// Fields are stored before RegisterEvents runs because it checks m_controller for null
        /// before hooking controller events.
        /// </summary>
        public Warnings(IScopeManager projectScopeManager, IWarningsController controller, Action<ExtendedListBoxItem, System.Windows.Forms.HelpEventArgs> helpHandler,
                        Func<Owned<HiddenWarningsDialog>> hiddenWarningsDialogFactory, bool linksEnabled, bool canHideWarnings)
            : base("Warnings", projectScopeManager, GetControl, linksEnabled)
        {
            m_controller = controller;
            m_helpHandler = helpHandler;
            m_hiddenWarningsDialogFactory = hiddenWarningsDialogFactory;
            m_canHideWarnings = canHideWarnings;

            InitializeComponent();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(Warnings));
            Icon = Resources.IconWarnings;

            m_list.ForeColor = MelmeliaColours.GreyText;
            m_list.LinkColor = MelmeliaColours.Hyperlink;
            m_list.Font = new Font("Arial", 9, FontStyle.Bold);
            RegisterEvents();


            // Project listeners are only attached when hiding is allowed, because only then does
            // the controller need the project state.
            if (m_canHideWarnings)
            {
                projectScopeManager.AddOpenListener<IProjectState>( SetProjectState );
                projectScopeManager.Closed += ( s, e ) => SetProjectState( null );
                // InitializeComponent creates the toolbar hidden, so it appears only in this
                // branch.
                m_toolStrip.Visible = true;
            }
        }

        /// <summary>
        /// With canHideWarnings false the null scope manager is never used, and RegisterEvents
        /// skips the null controller, so construction completes for the designer; outside design
        /// mode it then throws.
        /// </summary>
        public Warnings() : this(null, null, null, null, false, false)
        {
            if (!Melmelia.InDesignMode)
            {
                throw new InvalidOperationException("Constructor only exists for the designer");
            }
        }

        private void SetProjectState( IProjectState projState )
        {
            // On close projState is null, so the controller receives no project together with the
            // current list.
            m_controller.SetupHiddenWarnings( projState, m_currentDisplayedWarnings );
        }

        /// <summary>
        /// Inserting at positions 0 and 1 puts the hide entry and its separator ahead of the items
        /// already in the menu.
        /// </summary>
        protected override void AddContextMenuItems()
        {
            m_menuItemHideWarnings = new ToolStripMenuItem("Hide Selected Warnings");
            // Only the initial state; ContextMenuStrip_Opening resets visibility from the
            // selection each time the menu opens.
            m_menuItemHideWarnings.Visible = m_contextMenuSeparator.Visible = m_canHideWarnings;
            m_menuItemHideWarnings.Click += m_menuItemHideWarnings_Click;

            m_list.ContextMenuStrip.Items.Insert(0, m_menuItemHideWarnings);
            m_list.ContextMenuStrip.Items.Insert(1, m_contextMenuSeparator);

            base.AddContextMenuItems();
        }

        private void RegisterEvents()
        {
            ProjectUpdater.SuppressNotificationChanged += ProjectUpdater_SuppressNotificationsChanged;
            HelpRequested += Warnings_HelpRequested;

            // List events.
            m_list.SelectionChanged += m_list_SelectionChanged;

            // Controller events.
            if (m_controller != null)
            {
                m_controller.WarningAdded += m_controller_WarningAdded;
                m_controller.WarningRemoved += m_controller_WarningRemoved;
                m_controller.WarningsHidden += m_controller_WarningsHidden;
            }
        }

        internal void UnregisterEvents()
        {
            ProjectUpdater.SuppressNotificationChanged -= ProjectUpdater_SuppressNotificationsChanged;
            HelpRequested -= Warnings_HelpRequested;

            // Controller events.
            if (m_controller != null)
            {
                m_controller.WarningAdded -= m_controller_WarningAdded;
                m_controller.WarningRemoved -= m_controller_WarningRemoved;
                m_controller.WarningsHidden -= m_controller_WarningsHidden;
            }
        }

        private void ProjectUpdater_SuppressNotificationsChanged(object sender, SuppressNotificationsEventArgs e)
        {
            // Rows stop updating visibly while notifications are suppressed and resume when
            // suppression ends.
            DisplayChanges = !e.SuppressNotifications;
        }

        void m_controller_WarningAdded(object sender, Warning w)
        {
            // The row is added on every event, but the local list takes each warning once even if
            // it is raised twice.
            AddItem(w);
            if(!m_currentDisplayedWarnings.Contains(w))
            {
                m_currentDisplayedWarnings.Add(w);
            }
        }

        void m_controller_WarningRemoved(object sender, Warning warning)
        {
            RemoveWarning(warning);
        }

        void m_controller_WarningsHidden(object sender, WarningsHiddenEventArgs e)
        {
            // Hidden warnings leave the list and the local tracking the same way a removed warning
            // does.
            foreach (var warning in e.Warnings)
            {
                RemoveWarning(warning);
            }
        }

        private void RemoveWarning(Warning warning)
        {
            RemoveItem(warning);
            if (m_currentDisplayedWarnings.Contains(warning))
            {
                m_currentDisplayedWarnings.Remove(warning);
            }
        }

        private void Warnings_HelpRequested(object sender, System.Windows.Forms.HelpEventArgs e)
        {
            // Only the first selected item gets help; if it has no row control or there is no
            // handler, the request is ignored.
            m_list.TryGetControl(m_list.SelectedItems.FirstOrDefault(), out ExtendedListBoxItem item);
            if (item != null && m_helpHandler != null)
            {
                m_helpHandler(item, e);
            }
        }

        protected override void ContextMenuStrip_Opening(object sender, CancelEventArgs e)
        {
            if (m_canHideWarnings)
            {
                // An empty selection hides the entry and separator; one selected item shows "Hide
                // Warning", while three show "Hide Selected Warnings".
                m_menuItemHideWarnings.Visible = m_contextMenuSeparator.Visible = m_list.SelectedItemsCount != 0;

                if (m_list.SelectedItemsCount == 1)
                {
                    m_menuItemHideWarnings.Text = "Hide Warning";
                }
                else
                {
                    m_menuItemHideWarnings.Text = "Hide Selected Warnings";
                }
            }

            base.ContextMenuStrip_Opening(sender, e);
        }

        private void m_list_SelectionChanged(object sender, EventArgs e)
        {
            // The Hide button follows the selection: enabled for one or more items, disabled for
            // none.
            if(m_list.SelectedItems.Any())
            {
                m_toolStripButtonHide.Enabled = true;
            }
            else
            {
                m_toolStripButtonHide.Enabled = false;
            }
        }

        private void m_menuItemHideWarnings_Click(object sender, EventArgs e)
        {
            HideSelectedWarnings();
        }

        private void m_toolStripButtonHide_Click(object sender, EventArgs e)
        {
            HideSelectedWarnings();
        }

        private void m_toolStripButtonHiddenWarnings_Click(object sender, EventArgs e)
        {
            using( var dialog = m_hiddenWarningsDialogFactory() )
            {
                dialog.Value.ShowDialog( this );
            }
        }

        private void HideSelectedWarnings()
        {
            // The TooManyWarnings item is never passed on to be hidden. The query is lazy, so the
            // filter runs each time the controller or an event handler enumerates it.
            var warnings = m_list.SelectedItems.Where(w => w.Id != WarningId.TooManyWarnings);

            m_controller.HideWarnings(warnings);
            // Listeners hear about the hide only after the controller has processed it, and get
            // the same filtered sequence.
            if (WarningsHidden != null)
            {
                WarningsHidden(this, new WarningsHiddenEventArgs(warnings));
            }
        }

        private static ExtendedListBoxItem GetControl(ErrorBase item, ToolTip tt)
        {
            // Warning items get a WarningListBoxItem; any other ErrorBase gets an
            // ErrorListBoxItem.
            var warning = item as Warning;
            if (warning == null)
            {
                return new ErrorListBoxItem(item, tt);
            }
            else
            {
                return new WarningListBoxItem(warning, tt);
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">True if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {            
            // The finally block makes sure base.Dispose runs even if unhooking events or disposing
            // the controller throws.
            try
            {
                // Repeated Dispose calls skip this cleanup once m_disposed is set, but still reach
                // base.Dispose.
                if (!m_disposed)
                {
                    if (disposing)
                    {
                        // Unregister the events before we release the controller as we want to
                        // reset the display to the default state and not have it think it has
                        // a controller to get project information from.
                        UnregisterEvents();

                        // Dispose of the components and disconnect event handlers.
                        if (components != null)
                        {
                            components.Dispose();
                        }

                        // The controller is disposed only if it implements IDisposable; otherwise
                        // it is just left unhooked.
                        if (m_controller != null)
                        {
                            (m_controller as IDisposable)?.Dispose();
                        }
                    }
                    m_disposed = true;
                }
            }
            finally
            {
                // This MUST always be be called.
                base.Dispose(disposing);
            }
        }


        #region Designer Content

        /// <summary>
        /// This method is required for Windows Forms designer support.
        /// Do not change the method contents inside the source code editor. The Forms designer might
        /// not be able to load this method if it was changed manually.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(Warnings));
            m_toolStrip = new System.Windows.Forms.ToolStrip();
            m_toolStripButtonHide = new System.Windows.Forms.ToolStripButton();
            toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            m_toolStripButtonHiddenWarnings = new System.Windows.Forms.ToolStripButton();
            m_toolStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_toolStrip
            // 
            m_toolStrip.GripStyle = ToolStripGripStyle.Hidden;
            this.m_toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_toolStripButtonHide,
            this.toolStripSeparator1,
            this.m_toolStripButtonHiddenWarnings});
            this.m_toolStrip.Location = new System.Drawing.Point(0, 0);
            this.m_toolStrip.Name = "m_toolStrip";
            this.m_toolStrip.Size = new System.Drawing.Size(376, 25);
            this.m_toolStrip.TabIndex = 0;
            this.m_toolStrip.Text = "toolStrip1";
            this.m_toolStrip.Visible = false;
            // 
            // m_toolStripButtonHide
            // 
            this.m_toolStripButtonHide.Click += new System.EventHandler(this.m_toolStripButtonHide_Click);
            this.m_toolStripButtonHide.Enabled = false;
            this.m_toolStripButtonHide.Image = global::MELMELIA.AppsCommon.Properties.Resources.delete_remove;
            this.m_toolStripButtonHide.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.m_toolStripButtonHide.Name = "m_toolStripButtonHiddenWarnings";
            this.m_toolStripButtonHide.Size = new System.Drawing.Size(52, 22);
            this.m_toolStripButtonHide.Text = "Hide";
            this.m_toolStripButtonHide.ToolTipText = "Hide the selected warnings";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // m_toolStripButtonHiddenWarnings
            // 
            this.m_toolStripButtonHiddenWarnings.Click += new System.EventHandler(this.m_toolStripButtonHiddenWarnings_Click);
            this.m_toolStripButtonHiddenWarnings.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.m_toolStripButtonHiddenWarnings.Image = ((System.Drawing.Image)(resources.GetObject("m_toolStripButtonHide.Image")));
            this.m_toolStripButtonHiddenWarnings.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.m_toolStripButtonHiddenWarnings.Name = "m_toolStripButtonHide";
            this.m_toolStripButtonHiddenWarnings.Size = new System.Drawing.Size(112, 22);
            this.m_toolStripButtonHiddenWarnings.Text = "Hidden Warnings...";
            this.m_toolStripButtonHiddenWarnings.ToolTipText = "View hidden warnings";
            // 
            // Warnings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(376, 262);
            this.Controls.Add(this.m_toolStrip);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,
            ((byte)(0)));
            this.Name = "Warnings";
            m_toolStrip.ResumeLayout(false);
            m_toolStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        private System.ComponentModel.IContainer components;
        private ToolStrip m_toolStrip;
        private ToolStripButton m_toolStripButtonHiddenWarnings;
        private ToolStripButton m_toolStripButtonHide;
        private ToolStripSeparator toolStripSeparator1;


#endregion
    }
}
