using System;
using System.Windows.Forms;
using MessageBox = System.Windows.Forms.MessageBox;

namespace MELMELIA.WinForms {
	/// <summary>
	/// Filters mnemonics that are pressed when a common dialog (like <see cref="MessageBox"/>) is open. This is because
	/// a common dialog does not respect mnemonics otherwise.
	/// Windows behavior:
	/// https://stackoverflow.com/questions/1819429/messagebox-suppresses-mnemonics-unexpectedly-for-buttons-in-windows-xp
	/// Search results for "mnemonics in modal windows don't work":
	/// https://duckduckgo.com/?q=mnemonics+in+modal+windows+don%27t+work&t=opera&ia=web
	/// Most complete answer:
	/// https://stackoverflow.com/a/3223456
	/// </summary>
	public class MnemonicKeystrokeFilter {
		/// <summary>
		/// The key code of the last recorded dialog key, without any modifiers such as Alt
		/// </summary>
		private Keys LatestDialogKeyCode => m_latestDialogKey & Keys.KeyCode;

		/// <summary>
		/// Whether the last recorded <see cref="Keys"/> had a <see cref="Keys.Alt"/> modifier set, i.e. Alt was part of
		/// the pressed combination.
		/// </summary>
		private bool LatestDialogKeyHadAlt => (m_latestDialogKey & Keys.Alt) != 0;

		/// <summary>
		/// Whether the Main Menu currently owns the focus
		/// </summary>
		private bool MenuBarIsActive { get; set; }

		/// <summary>
		/// The menu bar with all menus
		/// </summary>
		public MenuStrip MainMenuStrip {
			get => this.m_mainMenuStrip;
			set {
				// Unsubscribe from the old strip first, so it can no longer change MenuBarIsActive
				// after it is replaced. Setting null just detaches.
				if (this.m_mainMenuStrip != null) {
					this.m_mainMenuStrip.MenuActivate -= MenuBarActivated;
					this.m_mainMenuStrip.MenuDeactivate -= MenuBarDeactivated;
				}

				this.m_mainMenuStrip = value;

				if (this.m_mainMenuStrip != null) {
					this.m_mainMenuStrip.MenuActivate += MenuBarActivated;
					this.m_mainMenuStrip.MenuDeactivate += MenuBarDeactivated;
				}

				// These local functions capture only this, so the delegates made on each set are
				// equal and the -= above removes them.
				void MenuBarActivated (object _, EventArgs __) => MenuBarIsActive = true;

				void MenuBarDeactivated (object _, EventArgs __) => MenuBarIsActive = false;
			}
		}

		/// <summary>
		/// Stores the full key data including modifiers, and only the latest one. It stays until
		/// the next key is recorded.
		/// </summary>
		public void RecordDialogKey (Keys keyData) {
			m_latestDialogKey = keyData;
		}

		/// <summary>
		/// Determines whether the received character (from the <see cref="Control.OnKeyPress"/> should be consumed or not.
		/// </summary>
		/// <param name="charCode">The character received inside of <see cref="Control.OnKeyPress"/></param>
		/// <returns>true to let the character be consumed (into the text), otherwise false to mark it as handled</returns>
		public bool ShouldAllowDialogChar (char charCode) {
			// The captured key-down key code and the character must match and the Alt modifier must have been held
			// OR the menu bar must be active
			return char.ToUpperInvariant(charCode) == (int)LatestDialogKeyCode
				   && (LatestDialogKeyHadAlt || MenuBarIsActive);
		}

		/// <summary>
		/// The menu bar with all menus
		/// </summary>
		private MenuStrip m_mainMenuStrip;

		/// <summary>
		/// The latest <see cref="Keys"/> that were captured when the dialog was open
		/// </summary>
		private Keys m_latestDialogKey;
	}
}
