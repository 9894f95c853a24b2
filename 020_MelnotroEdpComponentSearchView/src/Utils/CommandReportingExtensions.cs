using System;
using System.Diagnostics;
using Melnotro.Controls.Wpf;

namespace Melnotro.Edp.ComponentSearch.View.Utils
{
    internal static class CommandReportingExtensions
    {
        /// <summary>
        /// A failure of the command's operation is traced with the command's and its owner's names
        /// and shown to the user, instead of ending the application.
        /// </summary>
        public static AsyncCommand<T> WithReporting<T>(this AsyncCommand<T> command, string commandName, object owner)
        {
            command.Failed += ex =>
            {
                Trace.TraceError($"{owner?.GetType().Name}.{commandName} failed: {ex}");
                MessageBox.ShowError(ex.Message, commandName);
            };
            return command;
        }
    }
}
