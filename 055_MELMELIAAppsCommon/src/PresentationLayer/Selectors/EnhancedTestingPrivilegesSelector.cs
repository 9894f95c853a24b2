/*
 * Shows six privilege checkboxes under a three-state master box and converts them to and from an
 * EnhancedTestingPrivileges value. Every change to a child box recomputes the master state,
 * whether it comes from a property setter, CheckAll or a user click: Checked when all six are on,
 * Unchecked when none are, Indeterminate otherwise. Clicking the master box pushes its state down
 * to all six children. CheckBoxClicked is raised only from the click handlers, so changes made
 * through the properties raise no event.
 */
using System;
using System.Windows.Forms;
using MELMELIA.ProjectClasses.Runner;

namespace MELMELIA.AppsCommon.PresentationLayer.Selectors
{
	public partial class EnhancedTestingPrivilegesSelector : UserControl
	{
		public EnhancedTestingPrivilegesSelector()
		{
			InitializeComponent();
		}

		/// <summary>
		/// True whenever at least one child is checked, because a partial selection leaves the
		/// master box Indeterminate.
		/// </summary>
		public bool EnhancedTestingEnabled => m_enhancedTestingCheckbox.CheckState != CheckState.Unchecked;

		public bool TestListEnabled
		{
			get => m_editTestListBox.Checked;
			set => SetProperty(m_editTestListBox, value);
		}

		public bool SetGlobalVariablesEnabled
		{
			get => m_setGlobVarBox.Checked;
			set => SetProperty(m_setGlobVarBox, value);
		}

		public bool SetFrequencyEnabled
		{
			get => m_setFreqBox.Checked;
			set => SetProperty(m_setFreqBox, value);
		}

		public bool ProjectOptionsEnabled
		{
			get => m_projectOptionsBox.Checked;
			set => SetProperty(m_projectOptionsBox, value);
		}

		public bool ConnectionTestEnabled
		{
			get => m_connTestBox.Checked;
			set => SetProperty(m_connTestBox, value);
		}

		public bool ExternalHardwareEnabled
		{
			get => m_extHardwareBox.Checked;
			set => SetProperty(m_extHardwareBox, value);
		}

		/// <summary>
		/// The getter builds a new snapshot on each call, so changing the returned object does not
		/// affect the boxes; assign it back to apply the changes.
		/// </summary>
		public EnhancedTestingPrivileges EnhancedTestingPrivileges
		{ 
			get => new EnhancedTestingPrivileges
			{ 
				TestListLooping = TestListEnabled,
				SetGlobalVariables = SetGlobalVariablesEnabled,
				SetFrequency = SetFrequencyEnabled,
				ProjectOptions = ProjectOptionsEnabled,
				ConnectionTest = ConnectionTestEnabled,
				ExternalHardware = ExternalHardwareEnabled
			};
			// Each assignment below recomputes the master box, so the master passes through
			// intermediate states before it settles on the final one.
			set
			{
				TestListEnabled = value.TestListLooping;
				SetGlobalVariablesEnabled = value.SetGlobalVariables;
				SetFrequencyEnabled = value.SetFrequency;
				ProjectOptionsEnabled = value.ProjectOptions;
				ConnectionTestEnabled = value.ConnectionTest;
				ExternalHardwareEnabled = value.ExternalHardware;
			}
		}

		private void SetProperty(CheckBox checkBox, bool value)
		{
			checkBox.Checked = value;
			SetEnhancedTestingCheckboxState();
		}

		public void CheckAll(bool isChecked)
		{
			// Checked is set directly rather than through SetProperty, so the master box is
			// recomputed only once, after all six are set.
			m_editTestListBox.Checked = m_setGlobVarBox.Checked = m_setFreqBox.Checked = m_projectOptionsBox.Checked = m_connTestBox.Checked = m_extHardwareBox.Checked = isChecked;
			SetEnhancedTestingCheckboxState();
		}

		private bool AllChecked => m_editTestListBox.Checked && m_setGlobVarBox.Checked && m_setFreqBox.Checked && m_projectOptionsBox.Checked && m_connTestBox.Checked && m_extHardwareBox.Checked;

		private bool NoneChecked => !m_editTestListBox.Checked && !m_setGlobVarBox.Checked && !m_setFreqBox.Checked && !m_projectOptionsBox.Checked && !m_connTestBox.Checked && !m_extHardwareBox.Checked;

		/// <summary>
		/// Example: four of six checked gives Indeterminate, and all six checked gives Checked.
		/// </summary>
		private void SetEnhancedTestingCheckboxState()
		{
			if (AllChecked)
			{
				m_enhancedTestingCheckbox.CheckState = CheckState.Checked;
			}
			else if (NoneChecked)
			{
				m_enhancedTestingCheckbox.CheckState = CheckState.Unchecked;
			}
			else
			{
				m_enhancedTestingCheckbox.CheckState = CheckState.Indeterminate;
			}
		}

		private void OnCheckBoxClicked()
		{
			SetEnhancedTestingCheckboxState();
			CheckBoxClicked?.Invoke(this, EventArgs.Empty);
		}

		private void m_enhancedTestingCheckbox_Click(object sender, EventArgs e)
		{
			// Any state other than Checked, including Indeterminate, clears all six boxes.
			// CheckAll then recomputes the master, so it ends as Checked or Unchecked and never
			// stays Indeterminate.
			CheckAll(m_enhancedTestingCheckbox.CheckState == CheckState.Checked);
			CheckBoxClicked?.Invoke(this, EventArgs.Empty);
		}

		private void m_editTestListBox_Click(object sender, EventArgs e)
		{
			OnCheckBoxClicked();
		}

		private void m_projectOptionsBox_Click(object sender, EventArgs e)
		{
			OnCheckBoxClicked();
		}

		private void m_setFreqBox_Click(object sender, EventArgs e)
		{
			OnCheckBoxClicked();
		}

		private void m_setGlobVarBox_Click(object sender, EventArgs e)
		{
			OnCheckBoxClicked();
		}

		private void m_connTestBox_Click(object sender, EventArgs e)
		{
			OnCheckBoxClicked();
		}

		private void m_extHardwareBox_Click(object sender, EventArgs e)
		{
			OnCheckBoxClicked();
		}

		public event EventHandler CheckBoxClicked;
	}
}
