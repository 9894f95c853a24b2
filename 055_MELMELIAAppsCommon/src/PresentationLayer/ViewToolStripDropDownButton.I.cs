/*
 * Provides a drop-down button labelled View whose items come from an IViewToolStripItems. Setting
 * ViewItems installs the items into this button with ViewItemsOptions.All and the -1 argument, and
 * reading ViewItems before it is set throws InvalidOperationException.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using MELMELIA.Controls;

namespace MELMELIA.AppsCommon.PresentationLayer
{
    public class ViewToolStripDropDownButton : ToolStripDropDownButton
    {
        private IViewToolStripItems m_viewItems;

        /// <summary>
        /// Hidden from the designer and its serialisation, so it must be set in code or through the
        /// second constructor.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IViewToolStripItems ViewItems
        {
            get
            {
                if (m_viewItems == null)
                {
                    throw new InvalidOperationException("Controllers must be set before getting ViewItems");
                }
                return m_viewItems;
            }
            set
            {
                m_viewItems = value;
                // Every set installs the new items into this button again.
                m_viewItems.Install(this, ViewItemsOptions.All, -1);
            }
        }

        public ViewToolStripDropDownButton()
            : base("View")
        {
        }

        public ViewToolStripDropDownButton(IViewToolStripItems items)
            : base("View")
        {
            ViewItems = items;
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
        }
    }
}
