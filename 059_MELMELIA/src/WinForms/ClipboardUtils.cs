using System;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using MELMELIA.Common;

namespace MELMELIA.WinForms {
	/// <summary>
	/// Wrapper around Windows clipboard functions with user-friendly error handling
	/// </summary>
	public static class ClipboardUtils {
		/// <summary>
		/// Attempts to clear the text contents from the user's clipboard silently and ignores any clipboard error
		/// </summary>
		public static void Clear() {
			// Best effort: no dialog is shown, and a locked clipboard is ignored.
			SilentOperation(Clipboard.Clear);
		}

		/// <summary>
		/// Attempts to set the text contents of the user's clipboard silently and ignores any clipboard error
		/// </summary>
		public static void SetText(string text) {
			// Clipboard.SetText rejects null or empty text, so empty input clears the clipboard
			// instead.
			if (string.IsNullOrEmpty(text)) {
				SilentOperation(Clipboard.Clear);
			} else {
				SilentOperation(() => Clipboard.SetText(text));
			}
		}

		/// <summary>
		/// Attempts to check whether the user's clipboard contains supported text format
		/// </summary>
		public static bool ContainsText(IWin32Window parent, TextDataFormat format) {
			// A cancelled retry also gives false, so "no text" and "could not read" look the same
			// to the caller.
			if (AccessCore(parent, () => Clipboard.ContainsText(format), out bool result)) {
				return result;
			}

			return false;
		}

		/// <summary>
		/// Attempts to set the text contents of the user's clipboard and returns a boolean to indicate
		/// whether the operation succeeded.
		/// This will handle clipboard errors and show a dialog box
		/// </summary>
		public static bool TrySetText(IWin32Window parent, string text) {
			// Empty text clears the clipboard and always returns false, whether or not the clear
			// succeeded.
			if (string.IsNullOrEmpty(text)) {
				SetCore(parent, Clipboard.Clear);
				return false;
			} else {
				return SetCore(parent, () => Clipboard.SetText(text));
			}
		}

		/// <summary>
		/// Attempts to set data contents of the user's clipboard and returns a boolean to indicate
		/// whether the operation succeeded.
		/// This will handle clipboard errors and show a dialog box
		/// </summary>
		public static bool TrySetDataObject(IWin32Window parent, object data) {
			// Only clipboard-open failures are retried. Any other exception, such as one for null
			// data, reaches the caller.
			return SetCore(parent, () => Clipboard.SetDataObject(data));
		}

		/// <summary>
		/// Attempts to set the image contents of the user's clipboard and returns a boolean to indicate
		/// whether the operation succeeded.
		/// This will handle clipboard errors and show a dialog box
		/// </summary>
		public static bool TrySetImage(IWin32Window parent, Image image) {
			return SetCore(parent, () => Clipboard.SetImage(image));
		}

		/// <summary>
		/// Attempts to retrieve the text contents of the user's clipboard and returns a boolean to indicate
		/// whether the operation succeeded.
		/// This will handle clipboard errors and show a dialog box
		/// </summary>
		public static bool TryGetText(IWin32Window parent, out string text) {
			// If the user cancels, text is the default value, which is null, not an empty string.
			return AccessCore(parent, Clipboard.GetText, out text);
		}

		/// <summary>
		/// Attempts to retrieve the text contents of the user's clipboard and returns a boolean to indicate
		/// whether the operation succeeded.
		/// This handle clipboard errors and show a dialog box
		/// </summary>
		public static bool TryGetText(IWin32Window parent, TextDataFormat format, out string text) {
			return AccessCore(parent, () => Clipboard.GetText(format), out text);
		}

		/// <summary>
		/// Attempts to retrieve the requested data format of the user's clipboard and returns a boolean to indicate
		/// whether the operation succeeded.
		/// This handle clipboard errors and show a dialog box
		/// </summary>
		public static bool TryGetData(IWin32Window parent, string format, out object data) {
			return AccessCore(parent, () => Clipboard.GetData(format), out data);
		}

		/// <summary>
		/// Determines whether this is a clipboard exception.
		/// </summary>
		/// <param name="ee">The exception to check.</param>
		/// <returns><c>true</c> if the clipboard could not be opened, <c>false</c> otherwise.</returns>
		public static bool IsClipboardException(this ExternalException ee) {
			// The value is too large for a positive int, so unchecked is needed to store this
			// HRESULT as the negative ErrorCode.
			const int ClipboardCantOpen = unchecked((int)0x800401D0);
			return ee.ErrorCode == ClipboardCantOpen;
		}

		/// <summary>
		/// Shows a dialog box to the user to indicate there was a problem accessing the clipboard.
		/// </summary>
		/// <param name="parent">The dialog box's parent</param>
		/// <param name="showRetry">If true, the dialog will offer "Retry/Cancel", otherwise just "OK"</param>
		/// <returns>cancel if the user wants to cancel the operation, otherwise retry if they'd like to retry</returns>
		public static DialogResult ShowClipboardError(IWin32Window parent, bool showRetry = false) {
			MessageBoxButtons buttons = showRetry ? MessageBoxButtons.RetryCancel : MessageBoxButtons.OK;
			// The fallback result matches the buttons shown: Cancel when Retry/Cancel is offered,
			// OK otherwise.
			DialogResult defaultResult = showRetry ? DialogResult.Cancel : DialogResult.OK;
			return DialogBoxHelper.Show(
				() => MessageBox.Show(parent,
					"Failed to access the clipboard. Another application may have the clipboard locked.",
					"Clipboard",
					buttons,
					MessageBoxIcon.Warning),
				defaultResult,
				PopupWindowType.MessageBox);
		}

		/// <summary>
		/// Sets the text in the given delegate, handling any clipboard problems and reporting them to the user
		/// and allowing the user to choose to retry the setter, or cancel it.
		/// </summary>
		/// <param name="parent">The parent form.</param>
		/// <param name="setter">The code to call to set the data on the clipboard</param>
		/// <returns>true if the operation succeeds, false if the user chose to cancel it</returns>
		private static bool SetCore(IWin32Window parent, Action setter) {
			// Loops until the setter succeeds or the user picks anything but Retry. Other
			// ExternalExceptions are not caught and propagate.
			do {
				try {
					setter.Invoke();
					return true;
				} catch (ExternalException ee) when (IsClipboardException(ee)) {
					if (ShowClipboardError(parent, showRetry: true) != DialogResult.Retry) {
						return false;
					}
				}
			} while (true);
		}

		/// <summary>
		/// Gets the text in the given delegate, handling any clipboard problems and reporting them to the user
		/// and allowing the user to choose to retry the getter, or cancel it.
		/// </summary>
		/// <param name="parent">The parent form.</param>
		/// <param name="action">The code to call to retrieve the clipboard data</param>
		/// <param name="result">The output result</param>
		/// <returns>true if the operation succeeds, false if the user chose to cancel it</returns>
		private static bool AccessCore<T>(IWin32Window parent, Func<T> action, out T result) {
			// Set before the loop so the out value is the default whenever the user cancels.
			result = default;
			do {
				try {
					result = action.Invoke();
					return true;
				} catch (ExternalException) {
					DialogResult userResponse = DialogBoxHelper.Show(
						() => MessageBox.Show(
							parent,
							"Failed to access the clipboard. Another application may have the clipboard locked.",
							"Clipboard",
							MessageBoxButtons.RetryCancel,
							MessageBoxIcon.Warning),
						DialogResult.Cancel,
						PopupWindowType.MessageBox);
					if (userResponse != DialogResult.Retry) {
						return false;
					}
				}
			} while (true);
		}

		/// <summary>
		/// Performs the given action, silently swallowing any clipboard errors.
		/// </summary>
		/// <param name="action">The operation to perform</param>
		private static void SilentOperation(Action action) {
			// Only ExternalException is swallowed; any other exception still propagates.
			try {
				action.Invoke();
			} catch (ExternalException) {
				// Silently handle the error because this is best effort
			}
		}
	}
}
