/*
 * Implements IMessageBox by showing errors through the WPF controls library's message box, always
 * captioned with the fixed ServerName text.
 */
using Melnotro.Controls.Wpf;
using LibraryMigrator.Server.Services.Interfaces;

namespace LibraryMigrator.Server.Dialogs
{
    internal class MessageBox : IMessageBox
    {
        #region Private fields

        private const string ServerName = "Library Migrator";

        #endregion Private fields

        #region Public methods

        public void ShowError(string text)
        {
            Melnotro.Controls.Wpf.MessageBox.ShowError(text, ServerName);
        }

        #endregion Public methods
    }
}
