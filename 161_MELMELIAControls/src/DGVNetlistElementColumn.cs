/*
 * Defines a grid column whose cells are DGVNetlistElementComboBoxCell instances and which carries
 * an injected netlist element controller. Cells and editing controls reach that controller by
 * reading column 1 of the grid as this type. After injection, the controller is set to show
 * devices and pins on nets.
 */
using System;
using System.Windows.Forms;
using MELMELIA.DI;
using MELMELIA.Controls.NetlistElement;

namespace MELMELIA.Controls
{
    public class DGVNetlistElementColumn : DataGridViewColumn
    {
        public INetlistElementController Controller { get { return m_controller; } }
        /// <summary>
        /// Set by Autowire injection, so Controller stays null until the injector has run.
        /// </summary>
        [Autowire] readonly INetlistElementController m_controller;

        public DGVNetlistElementColumn() : base(new DGVNetlistElementComboBoxCell())
        {
        }

        [PostAutowire]
        private void PostAutowire()
        {
            m_controller.Display = NetlistElementDisplay.Devices | NetlistElementDisplay.PinOnNets;
        }

        public override DataGridViewCell CellTemplate
        {
            get
            {
                return base.CellTemplate;
            }
            set
            {
                // Accepts null, or a template whose type DGVNetlistElementComboBoxCell can be
                // assigned to; any other cell type throws.
                if (value != null && !value.GetType().IsAssignableFrom(typeof(DGVNetlistElementComboBoxCell)))
                    throw new InvalidCastException("Must be a ComboBoxCell");
                base.CellTemplate = value;
            }
        }

        public override object Clone()
        {
            return base.Clone();
        }
    }
}
