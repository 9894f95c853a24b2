/*
 * Runs a command delegate, optionally inside a WaitCursor scope that ends when the command returns
 * or throws. It shows an information message when the result is NotAllowed and reports true only
 * for Succeeded.
 */
using Melnotro.Controls.Wpf;
using Melnotro.Edp.ComponentSearch.Interfaces;
using System;

namespace Melnotro.Edp.ComponentSearch.View.Utils
{
    internal static class CommandHelper
    {
        public static bool RunCommand(Func<CommandResult> command, bool useWaitCursor = true)
        {
            CommandResult commandResult;

            if (useWaitCursor)
            {
                using (new WaitCursor())
                {
                    commandResult = command();
                }
            }
            else
            {
                commandResult = command();
            }

            if (commandResult == CommandResult.NotAllowed)
            {
                MessageBox.ShowInfo("Operation is not allowed", "Information");
            }

            // Any other result, NotAllowed included, gives false.
            return commandResult == CommandResult.Succeeded;
        }
    }
}
