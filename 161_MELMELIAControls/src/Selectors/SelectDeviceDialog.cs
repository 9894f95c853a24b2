using System;
using System.Linq;
using System.Windows.Forms;
using MELMELIA.Common;
using MELMELIA.Common.Container;
using MELMELIA.Controls.Settings;

namespace MELMELIA.Controls.Selectors
{
    /// <summary>
    /// A dialog around a device selector: OK takes the first selected device.
    /// </summary>
    public class SelectDeviceDialog : Forms.XJForm
    {
        protected readonly DeviceSelector m_deviceSelector = new ConcreteDeviceSelector();
        private readonly Button m_buttonOk = new Button { Text = "OK", DialogResult = DialogResult.OK, Enabled = false };
        private readonly Button m_buttonCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };

        public SelectDeviceDialog(IAutowirer autowirer, IXJFormSettings settings) : base(settings)
        {
            Text = "Select Device";
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
            buttons.Controls.AddRange(new Control[] { m_buttonCancel, m_buttonOk });
            m_deviceSelector.Dock = DockStyle.Fill;
            Controls.Add(m_deviceSelector);
            Controls.Add(buttons);
            AcceptButton = m_buttonOk;
            CancelButton = m_buttonCancel;

            autowirer.Wire(m_deviceSelector);
            m_deviceSelector.SelectionChanged += (s, e) => m_buttonOk.Enabled = m_deviceSelector.SelectedItems.Any();
        }

        public DeviceDescriptor SelectedDevice => m_deviceSelector.SelectedItems.FirstOrDefault();

        /// <summary>
        /// Only devices the filter passes are offered; null offers every device.
        /// </summary>
        protected void SetFilter(Predicate<DeviceDescriptor> filter)
        {
            m_deviceSelector.AdditionalFilter = filter;
        }
    }
}
