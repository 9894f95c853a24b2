using System.Collections.Generic;
using MELMELIA.Common.XJInteger;
using System.Linq;
using System.Windows.Forms;
using MELMELIA.Controls;
using MELMELIA.DeveloperCommon.BusinessLayer.Controllers.Interfaces;
using MELMELIA.ProjectClasses;
using MELMELIA.ProjectClasses.Config;
using Cell = SourceGrid.Cells.Cell;

namespace MELMELIA.DeveloperCommon.PresentationLayer.Dialogs
{
    /// <summary>
    /// Edits the configuration values of devices that use one device file: the grid from
    /// <see cref="IDeviceConfigurationController"/> has a row per variable, its description in
    /// column 0 and one column per device, each cell tagged with that device's value.
    /// </summary>
    [Lifetime(Lifetime.InstancePerDependency)]
    public class DeviceConfigurationDialog : Form
    {
        // Rows 0 and 1 hold the value-set selector and the device headers; variables follow.
        private const int FirstVariableRow = 2;

        private readonly IDeviceConfigurationController m_controller;
        private readonly ModelGridPanel m_configGridPanel = new ModelGridPanel { Dock = DockStyle.Fill };
        private List<DeviceDescriptor> m_devices = new List<DeviceDescriptor>();

        public DeviceConfigurationDialog(IQueryConfigValue queryConfig, IDeviceConfigurationController controller)
        {
            m_controller = controller;
            m_controller.QueryConfig = queryConfig;

            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 32 };
            var cancelButton = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            var okButton = new Button { Text = "OK", DialogResult = DialogResult.OK };
            buttons.Controls.Add(cancelButton);
            buttons.Controls.Add(okButton);
            Controls.Add(m_configGridPanel);
            Controls.Add(buttons);
            AcceptButton = okButton;
            CancelButton = cancelButton;
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            Text = "Device Configuration";
            Width = 600;
            Height = 400;
        }

        public void Populate(IEnumerable<DeviceDescriptor> devices, DeviceFile deviceFile)
        {
            m_devices = devices.ToList();
            Text = "Device Configuration - " + deviceFile.FileName.FileName;
            m_configGridPanel.Grid.SetModel(m_controller.GetGridCells(deviceFile, m_devices));
        }

        /// <summary>The values set in the device's column; variables left empty are not returned.</summary>
        public IEnumerable<ConfigValue> GetDeviceConfigValues(DeviceDescriptor device)
        {
            int column = m_devices.IndexOf(device) + 1;
            if (column == 0)
            {
                yield break;
            }

            var grid = m_configGridPanel.Grid;
            for (int row = FirstVariableRow; row < grid.RowsCount; row++)
            {
                if (grid[row, column] is Cell cell && cell.Tag is ConfigValue value && SetFromCell(value, cell.Value))
                {
                    yield return value;
                }
            }
        }

        /// <summary>Puts the cell's shown value into the config value; false when it is left empty.</summary>
        private static bool SetFromCell(ConfigValue configValue, object cellValue)
        {
            switch (configValue)
            {
                case StringConfigValue stringValue:
                    stringValue.Value = cellValue is EnumMember<string> stringMember ? stringMember.Value : cellValue?.ToString() ?? string.Empty;
                    return stringValue.Value.Length != 0;

                case IntegerConfigValue integerValue:
                    if (cellValue is bool isSet)
                    {
                        if (isSet)
                            integerValue.SetToTrue();
                        else
                            integerValue.SetToFalse();
                    }
                    else if (cellValue is EnumMember<IntValue> integerMember)
                    {
                        integerValue.Set(integerMember.Value.ToString());
                    }
                    else if (string.IsNullOrEmpty(cellValue?.ToString()) || !integerValue.TrySet(cellValue.ToString()))
                    {
                        integerValue.SetToEmpty();
                    }
                    return !integerValue.IsEmpty;

                default:
                    return false;
            }
        }
    }
}
