/*
 * Builds a Schematic Viewer menu item with Device, Net and Pin entries that pass their clicks to
 * an optional controller. The item and its drop-down stay disabled until SetController supplies a
 * controller whose EnableItems is true, and each handler does nothing while no controller is set.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using MELMELIA.AppsCommon.BusinessLayer;

namespace MELMELIA.AppsCommon.PresentationLayer
{
    public class ViewSchematicMenuItem : ToolStripMenuItem
    {
        private IViewSchematicMenuItemController m_controller;

        ToolStripMenuItem m_buttonDevice = new ToolStripMenuItem("&Device...");
        ToolStripMenuItem m_buttonNet = new ToolStripMenuItem("&Net...");
        ToolStripMenuItem m_buttonPin = new ToolStripMenuItem("&Pin...");

        public ViewSchematicMenuItem()
            : base()
        {
            InitializeComponent();

            DropDownItems.AddRange(new ToolStripItem[] { m_buttonDevice, m_buttonNet, m_buttonPin });

            m_buttonDevice.Click += new EventHandler(this.SelectDeviceClicked);
            m_buttonPin.Click += new EventHandler(this.SelectPinClicked);
            m_buttonNet.Click += new EventHandler(this.SelectNetClicked);
            // There is no controller yet at this point, so the item starts disabled.
            SetStates();
        }

        public ViewSchematicMenuItem(IContainer container)
            : this()
        {
            container.Add(this);
        }
        
        private void SetStates()
        {
            // EnableItems is read only here, which runs at construction and in SetController, so
            // later changes need another SetController call.
            Enabled = DropDown.Enabled = m_controller?.EnableItems ?? false;
        }
        

        /// <summary>
        /// Passing null disables the item again and makes the clicks do nothing.
        /// </summary>
        public void SetController(IViewSchematicMenuItemController controller)
        {
            m_controller = controller;
            SetStates();
        }

        void SelectDeviceClicked(object sender, EventArgs e)
        {
            m_controller?.SelectDevice();
        }

        void SelectNetClicked(object sender, EventArgs e)
        {
            m_controller?.SelectNet();
        }

        void SelectPinClicked(object sender, EventArgs e)
        {
            m_controller?.SelectPin();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null) components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        private IContainer components;

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            this.Image = Properties.Resources.schemviewer;
            this.Text = "&Schematic Viewer";
        }
    }
}
