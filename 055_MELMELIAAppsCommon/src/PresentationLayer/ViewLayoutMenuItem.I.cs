/*
 * Builds a Layout Viewer menu item with Select and Add to Selection submenus, each holding Device,
 * Net and Pin entries, plus a checkable Always Show Linked Nets entry, and passes every click to
 * an optional controller. Until SetController supplies a controller, the item and its drop-down
 * are disabled and the clicks do nothing. SetStates reads the enabled state and the linked-nets
 * flag from the controller only when the constructor or SetController calls it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using MELMELIA.AppsCommon.BusinessLayer;

namespace MELMELIA.AppsCommon.PresentationLayer
{
    public class ViewLayoutMenuItem : ToolStripMenuItem
    {
        private IViewLayoutMenuItemController m_controller;

        ToolStripMenuItem m_buttonSelectDevice = new ToolStripMenuItem("&Device...");
        ToolStripMenuItem m_buttonSelectNet = new ToolStripMenuItem("&Net...");
        ToolStripMenuItem m_buttonSelectPin = new ToolStripMenuItem("&Pin...");

        ToolStripMenuItem m_buttonAddDevice = new ToolStripMenuItem("&Device...");
        ToolStripMenuItem m_buttonAddNet = new ToolStripMenuItem("&Net...");
        ToolStripMenuItem m_buttonAddPin = new ToolStripMenuItem("&Pin...");

        ToolStripMenuItem m_buttonSelect = new ToolStripMenuItem("&Select");
        ToolStripMenuItem m_buttonAdd = new ToolStripMenuItem("&Add to Selection");
        
        ToolStripMenuItem m_buttonLinkedNets = new ToolStripMenuItem("&Always Show Linked Nets");

        public ViewLayoutMenuItem()
            : base()
        {
            InitializeComponent();

            m_buttonSelect.DropDownItems.AddRange(new ToolStripItem[] { m_buttonSelectDevice, m_buttonSelectNet, m_buttonSelectPin });
            m_buttonAdd.DropDownItems.AddRange(new ToolStripItem[] { m_buttonAddDevice, m_buttonAddNet, m_buttonAddPin });

            // CheckOnClick lets the entry toggle itself, which raises CheckedChanged and writes
            // the new value to the controller.
            m_buttonLinkedNets.CheckOnClick = true;

            DropDownItems.AddRange(new ToolStripItem[] { m_buttonSelect, m_buttonAdd, m_buttonLinkedNets });

            m_buttonSelectDevice.Click += new EventHandler(this.SelectDeviceClicked);
            m_buttonSelectPin.Click += new EventHandler(this.SelectPinClicked);
            m_buttonSelectNet.Click += new EventHandler(this.SelectNetClicked);

            m_buttonAddDevice.Click += new EventHandler(this.AddDeviceClicked);
            m_buttonAddPin.Click += new EventHandler(this.AddPinClicked);
            m_buttonAddNet.Click += new EventHandler(this.AddNetClicked);

            m_buttonLinkedNets.CheckedChanged += new EventHandler(this.AlwaysShowLinkedNetsCheckedChanged);
            // No controller exists yet at this point, so this call disables the item.
            SetStates();
        }

        public ViewLayoutMenuItem(IContainer container)
            : this()
        {
            // Adding the item to the container means disposing the container also disposes this
            // item.
            container.Add(this);
        }

        private void SetStates()
        {
            // Both the item and its drop-down take the same value, and a null controller gives
            // false.
            Enabled = DropDown.Enabled = m_controller?.EnableItems ?? false;
            if (m_controller is null)
            {
                return;
            }
            // When this value differs from the current one, setting Checked raises CheckedChanged,
            // which writes the same value back to the controller.
            m_buttonLinkedNets.Checked = m_controller.AlwaysShowLinkedNets;
        }


        public void SetController(IViewLayoutMenuItemController controller)
        {
            m_controller = controller;
            SetStates();
        }

        /// <summary>
        /// The null check lets the entry toggle without effect while no controller is set.
        /// </summary>
        void AlwaysShowLinkedNetsCheckedChanged(object sender, EventArgs e)
        {
            if (m_controller != null)
            {
                m_controller.AlwaysShowLinkedNets = m_buttonLinkedNets.Checked;
            }
        }

        void SelectDeviceClicked(object sender, EventArgs e)
        {
            m_controller?.SelectDevice();
        }

        void SelectPinClicked(object sender, EventArgs e)
        {
            m_controller?.SelectPin();
        }

        void SelectNetClicked(object sender, EventArgs e)
        {
            m_controller?.SelectNet();
        }

        void AddDeviceClicked(object sender, EventArgs e)
        {
            m_controller?.AddDevice();
        }

        void AddPinClicked(object sender, EventArgs e)
        {
            m_controller?.AddPin();
        }

        void AddNetClicked(object sender, EventArgs e)
        {
            m_controller?.AddNet();
        }

        /// <summary>
        /// Releases the private container created in InitializeComponent before the base item is
        /// disposed.
        /// </summary>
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
            this.Image = Properties.Resources.layoutviewer;
            this.Text = "&Layout Viewer";
        }
    }
}
