/*
 * A user control that keeps six privilege checkboxes in step with a three-state master checkbox.
 * Every setter and every child click passes through SetProjManCheckboxState, which recomputes the
 * master from the six flags. Clicking the master applies its new state to all six. User clicks
 * then raise CheckBoxClicked. The ProjectManagementPrivileges property copies the six flags to and
 * from a ProjectManagementPrivileges object.
 */
using System;
using System.Windows.Forms;
using MELMELIA.ProjectClasses.Runner;

namespace MELMELIA.AppsCommon.PresentationLayer.Selectors
{
	public partial class ProjectManagementPrivilegesSelector : UserControl
	{
		public ProjectManagementPrivilegesSelector()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Indeterminate also counts as enabled, so this is true while at least one of the six is
		/// checked.
		/// </summary>
		public bool ProjectManagementEnabled => (m_projManCheckbox.CheckState != CheckState.Unchecked);

		public bool TestOutputEnabled
		{
			get => m_testOutputBox.Checked;
			set => SetProperty(m_testOutputBox, value);
		}

		public bool FunctionsEnabled
		{
			get => m_functionsBox.Checked;
			set => SetProperty(m_functionsBox, value);
		}

		public bool LogFileEnabled
		{
			get => m_logFileBox.Checked;
			set => SetProperty(m_logFileBox, value);
		}

		public bool RuntimeDialogsEnabled
		{
			get => m_runtimeDialogsBox.Checked;
			set => SetProperty(m_runtimeDialogsBox, value);
		}

		public bool SerialNumberEnabled
		{
			get => m_serialNumberBox.Checked;
			set => SetProperty(m_serialNumberBox, value);
		}

		public bool FaultDictionaryEnabled
		{
			get => m_faultDictBox.Checked;
			set => SetProperty(m_faultDictBox, value);
		}

		public ProjectManagementPrivileges ProjectManagementPrivileges
		{
			// A new object is built on each read, so changing it later does not affect the
			// control.
			get => new ProjectManagementPrivileges
			{
				TestOutput = this.TestOutputEnabled,
				Functions = this.FunctionsEnabled,
				LogFile = this.LogFileEnabled,
				RuntimeDialogs = this.RuntimeDialogsEnabled,
				SerialNumber = this.SerialNumberEnabled,
				FaultDictionary = this.FaultDictionaryEnabled
			};

			// Each assignment recomputes the master, so it matches the last flag set.
			set
			{
				this.TestOutputEnabled = value.TestOutput;
				this.FunctionsEnabled = value.Functions;
				this.LogFileEnabled = value.LogFile;
				this.RuntimeDialogsEnabled = value.RuntimeDialogs;
				this.SerialNumberEnabled = value.SerialNumber;
				this.FaultDictionaryEnabled = value.FaultDictionary;
			}
		}

		/// <summary>
		/// Raised only from user clicks, not from property setters or CheckAll.
		/// </summary>
		public event EventHandler CheckBoxClicked = null;

		/// <summary>
		/// The master is recomputed here so that code-driven changes keep it consistent without
		/// raising CheckBoxClicked.
		/// </summary>
		private void SetProperty(CheckBox checkBox, bool value)
		{
			checkBox.Checked = value;
			SetProjManCheckboxState();
		}

		public void CheckAll(bool isChecked)
		{
			m_testOutputBox.Checked = m_functionsBox.Checked = m_logFileBox.Checked = m_runtimeDialogsBox.Checked =
				m_serialNumberBox.Checked = m_faultDictBox.Checked = isChecked;
			SetProjManCheckboxState();
		}

		private bool AllChecked =>
			TestOutputEnabled && FunctionsEnabled && LogFileEnabled && RuntimeDialogsEnabled && SerialNumberEnabled &&
			FaultDictionaryEnabled;

		private bool NoneChecked =>
			!TestOutputEnabled && !FunctionsEnabled && !LogFileEnabled && !RuntimeDialogsEnabled && !SerialNumberEnabled &&
			!FaultDictionaryEnabled;

		/// <summary>
		/// For example, two of six checked gives Indeterminate.
		/// </summary>
		private void SetProjManCheckboxState()
		{
			if (AllChecked)
			{
				m_projManCheckbox.CheckState = CheckState.Checked;
				return;
			}

			if (NoneChecked)
			{
				m_projManCheckbox.CheckState = CheckState.Unchecked;
				return;
			}

			m_projManCheckbox.CheckState = CheckState.Indeterminate;
		}

		private void m_projManCheckbox_Click(object sender, EventArgs e)
		{
			// Any state other than Checked after the click, including Indeterminate, clears all
			// six. CheckAll then sets the master to Unchecked to match.
			CheckAll(m_projManCheckbox.CheckState == CheckState.Checked);
			CheckBoxClicked?.Invoke(this, EventArgs.Empty);
		}

		private void OnCheckBoxClicked()
		{
			// The clicked box has already toggled when Click fires, so the recount sees its new
			// value.
			SetProjManCheckboxState();
			CheckBoxClicked?.Invoke(this, EventArgs.Empty);
		}

		private void m_testOutputBox_Click(object sender, EventArgs e) => OnCheckBoxClicked();
		private void m_runtimeDialogsBox_Click(object sender, EventArgs e) => OnCheckBoxClicked();
		private void m_functionsBox_Click(object sender, EventArgs e) => OnCheckBoxClicked();
		private void m_serialNumberBox_Click(object sender, EventArgs e) => OnCheckBoxClicked();
		private void m_logFileBox_Click(object sender, EventArgs e) => OnCheckBoxClicked();
		private void m_faultDictBox_Click(object sender, EventArgs e) => OnCheckBoxClicked();
	}
}
