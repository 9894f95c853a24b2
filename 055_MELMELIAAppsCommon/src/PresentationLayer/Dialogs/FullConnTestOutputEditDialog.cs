using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using MELMELIA.AppsCommon.BusinessLayer;
using MELMELIA.AppsCommon.BusinessLayer.Controllers;

namespace MELMELIA.AppsCommon.PresentationLayer.Dialogs
{
    /// <summary>
    /// Edits the full connection test output view of the data set shown: which nets are frozen or
    /// hidden, whether tests without errors are hidden, and the net and test filters. Each change
    /// is made in the view at once.
    /// </summary>
    [Lifetime(Lifetime.InstancePerDependency)]
    public class FullConnTestOutputEditDialog : Form
    {
        private const int FrozenColumn = 1, HiddenColumn = 2;
        private readonly IFullConnTestOutputController m_controller;
        private readonly DataGridView m_nets = new DataGridView { Dock = DockStyle.Fill, AllowUserToAddRows = false, RowHeadersVisible = false, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill };
        private readonly ListBox m_filters = new ListBox { Dock = DockStyle.Fill, SelectionMode = SelectionMode.MultiExtended };
        private readonly ComboBox m_show = Choice("Show", "Hide");
        private readonly ComboBox m_kind = Choice("nets", "tests");
        private readonly ComboBox m_criteria = Choice(Enum.GetNames(typeof(FullConnTestOutputFilter.WRCriteria)));
        private readonly TextBox m_tests = new TextBox { Width = 80 };
        private readonly CheckBox m_eachTest = new CheckBox { Text = "each test on its own", AutoSize = true };
        private readonly ComboBox m_net;
        private bool m_updating;

        public FullConnTestOutputEditDialog(Dictionary<string, int> netColumnIndices, IFullConnTestOutputController controller)
        {
            m_controller = controller;
            string[] nets = netColumnIndices.OrderBy(n => n.Value).Select(n => n.Key).ToArray();
            m_net = Choice(nets);
            Text = "Edit Connection Test full output view";
            ClientSize = new System.Drawing.Size(560, 560);
            StartPosition = FormStartPosition.CenterParent;

            m_nets.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = "Net", ReadOnly = true });
            m_nets.Columns.Add(new DataGridViewCheckBoxColumn { HeaderText = "Frozen" });
            m_nets.Columns.Add(new DataGridViewCheckBoxColumn { HeaderText = "Hidden" });
            FullConnTestOutputDataViewSettings settings = controller.DataViewSettings;
            foreach (string net in nets)
                m_nets.Rows.Add(net, settings.FrozenPins.Any(p => p.Net == net), settings.HiddenPins.Any(p => p.Net == net));
            m_nets.CurrentCellDirtyStateChanged += (_, _) => m_nets.CommitEdit(DataGridViewDataErrorContexts.Commit);
            m_nets.CellValueChanged += NetCellChanged;

            var hideWithoutErrors = new CheckBox { Text = "Hide tests without errors", AutoSize = true, Checked = settings.HideTestsWithoutErrors };
            hideWithoutErrors.CheckedChanged += (_, _) => m_controller.FilterTestsWithoutErrors(hideWithoutErrors.Checked);
            m_filters.Items.AddRange(settings.Filters.ToArray<object>());

            var add = new Button { Text = "Add filter", AutoSize = true };
            add.Click += (_, _) => AddFilter();
            var delete = new Button { Text = "Delete filters", AutoSize = true };
            delete.Click += (_, _) => DeleteFilters();
            var close = new Button { Text = "Close", DialogResult = DialogResult.Cancel };
            close.Click += (_, _) => Close();
            CancelButton = close;

            var layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 1 };
            layout.RowStyles.Add(new RowStyle(SizeType.Percent, 60));
            layout.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            layout.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            layout.RowStyles.Add(new RowStyle(SizeType.Percent, 40));
            layout.Controls.Add(m_nets);
            layout.Controls.Add(hideWithoutErrors);
            layout.Controls.Add(Row(m_show, m_kind, new Label { Text = "that are", AutoSize = true }, m_criteria,
                new Label { Text = "in tests (nets)", AutoSize = true }, m_tests, m_eachTest, new Label { Text = "on net (tests)", AutoSize = true }, m_net, add));
            layout.Controls.Add(m_filters);
            layout.Controls.Add(Row(delete, close));
            Controls.Add(layout);
        }

        /// <summary>Shows a net frozen or unfrozen in the view.</summary>
        public void NetToggleFrozen(string netName) => Toggle(netName, FrozenColumn);

        /// <summary>Shows a net hidden or shown in the view.</summary>
        public void NetToggleHidden(string netName) => Toggle(netName, HiddenColumn);

        private void Toggle(string netName, int column)
        {
            DataGridViewRow row = m_nets.Rows.Cast<DataGridViewRow>().FirstOrDefault(r => (string)r.Cells[0].Value == netName);
            if (row == null)
                return;
            m_updating = true;
            row.Cells[column].Value = !(bool)row.Cells[column].Value;
            m_updating = false;
        }

        private void NetCellChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (m_updating || e.RowIndex < 0)
                return;
            var net = (string)m_nets.Rows[e.RowIndex].Cells[0].Value;
            if (e.ColumnIndex == FrozenColumn)
                m_controller.NetToggleFrozen(net, true);
            else if (e.ColumnIndex == HiddenColumn)
                m_controller.NetToggleHidden(net, true);
        }

        private void AddFilter()
        {
            bool visible = m_show.SelectedIndex == 0;
            var criteria = (FullConnTestOutputFilter.WRCriteria)m_criteria.SelectedIndex;
            FullConnTestOutputFilter filter;
            if (m_kind.SelectedIndex == 0)
            {
                List<int> tests = FullConnTestOutputController.ParseTestNumbers(m_tests.Text);
                if (tests == null || !m_controller.CheckTestNumberValidity(tests))
                {
                    MessageBox.Show(this, "Give the numbers of tests in this data set, for example 0,2-5.", Text);
                    return;
                }
                filter = new FullConnTestOutputNetFilter { Visible = visible, Driving = criteria, Tests = tests, RequiresAllTestsToMatchCriteria = m_eachTest.Checked };
            }
            else
                filter = new FullConnTestOutputTestFilter { Visible = visible, Driving = criteria, NetName = m_net.Text };
            m_controller.DataViewSettings.Filters.Add(filter);
            m_controller.ApplyFilter(filter);
            m_filters.Items.Add(filter);
        }

        private void DeleteFilters()
        {
            List<FullConnTestOutputFilter> selected = m_filters.SelectedItems.Cast<FullConnTestOutputFilter>().ToList();
            m_controller.DeleteFilters(selected);
            foreach (FullConnTestOutputFilter filter in selected)
                m_filters.Items.Remove(filter);
        }

        private static ComboBox Choice(params string[] items)
        {
            var box = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 110 };
            box.Items.AddRange(items);
            if (items.Length > 0)
                box.SelectedIndex = 0;
            return box;
        }

        private static FlowLayoutPanel Row(params Control[] controls)
        {
            var row = new FlowLayoutPanel { AutoSize = true, Dock = DockStyle.Fill };
            row.Controls.AddRange(controls);
            return row;
        }
    }
}
