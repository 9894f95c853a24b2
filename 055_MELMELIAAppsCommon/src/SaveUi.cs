/*
 * Answers save-as errors for the save manager. It first lists the errors in a dialog owned by the
 * main form, then asks whether to keep the new project or revert to the original one.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using MELMELIA.AppsCommon.BusinessLayer.SaveAs;
using MELMELIA.Autofac;
using MELMELIA.Common;
using MELMELIA.Controls;
using MELMELIA.Errors;

namespace MELMELIA.AppsCommon
{
	public class SaveUi : ISaveUi
	{
		private readonly IMainForm m_owner;

		public SaveUi(IMainForm owner)
		{
			m_owner = owner;
		}

		public bool OnSaveAsError(IEnumerable<Error> errors)
		{
			ErrorHelper.ShowErrorMessages(m_owner, "Save Project As", "The following errors occurred during the save:", errors);

			// MessageBoxDefaultButton.Button2 makes Cancel the default, so accepting with Enter
			// reverts to the original project.
			DialogResult dialogResult = DialogBoxHelper.Show(() => MessageBox.Show(m_owner,
			                                                                       "Errors occurred during the save, so the new project may not be usable. Would you like to continue to open the new project anyway?\r\nOK - try to use the new project\r\nCancel - revert to the original project",
			                                                                       "Warning",
			                                                                       MessageBoxButtons.OKCancel,
			                                                                       MessageBoxIcon.Warning,
			                                                                       MessageBoxDefaultButton.Button2),
			                                                 DialogResult.OK,
			                                                 PopupWindowType.Default);

			// True keeps the new project; any other result makes ProjectSaveManager.SaveAs undo
			// the save and return false.
			return dialogResult == DialogResult.OK;
		}
	}
}
