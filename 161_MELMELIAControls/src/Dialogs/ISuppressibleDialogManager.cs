namespace MELMELIA.Controls.Dialogs
{
	/// <summary>
	/// Interface for SuppressibleDialogManager
	/// </summary>
	public interface ISuppressibleDialogManager
	{
		/// <summary>
		/// Returns the suppression setting kept for the given dialog type.
		/// </summary>
		SuppressibleDialogSetting Get(System.Type dialog);

		void Clear();

		void Save();
	}
}
