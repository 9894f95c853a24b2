using System.Windows.Forms;
using MELMELIA.Test.Ui;

namespace MELMELIA.Common
{
	/// <summary>
	/// Callbacks that show a dialog, with and without returning its result.
	/// </summary>
	public delegate void DialogDisplayer();
    public delegate DialogResult DialogResultDisplayer();

    /// <summary>
    /// Lets a caller replay or record dialog results, so a run can go on without a user answering
    /// the dialog.
    /// </summary>
    public interface IDialogResultProvider
    {
        /// <summary>
        /// Offers an opportunity to store or supply a dialog result during execution where
        /// a dialog is normally displayed.
        /// </summary>
        /// <param name="result">Result with which to set the dialog's DialogResult.</param>
        /// <returns>True to avoid calling Form.ShowDialog() (or equivalent), for example when using the
        /// stored result from an earlier dialog run.</returns>
        bool GetDialogResult(ref DialogResult result);

        /// <summary>
        /// Offers an opportunity to store or supply a file dialog result during execution where
        /// a dialog is normally displayed.
        /// </summary>
        /// <param name="result">Result with which to set the dialog's DialogResult.</param>
        /// <returns>True to avoid calling Form.ShowDialog() (or equivalent), for example when using the
        /// stored result from an earlier dialog run.</returns>
        bool GetFileDialogResult(IFileDialog dialog, ref DialogResult result);

        PopupWindowType Suppress { get; }
        bool GetDialogResult(ref string result);
        bool GetColourDialogResult(ColorDialog dialog, ref DialogResult dialogResult);
    }
}
