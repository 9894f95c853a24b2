using System.Collections.Generic;

namespace DXP
{
    public static partial class Utils
    {
        /// <summary>Runs "Server:Process" in the current view; results come back in the parameters.</summary>
        public static void RunCommand(string argIdString, ref string argParameters)
        {
            MessageRouterSendCommandToModule(argIdString, ref argParameters, GlobalVars.Client.GetCurrentView());
        }

        /// <summary>Runs "Server:Process" with the parameters and no view.</summary>
        public static void MessageRouterSendCommandToModule(string process, string parameters)
        {
            MessageRouterSendCommandToModule(process, parameters, null);
        }

        /// <summary>
        /// A task dialog with command buttons only; with noCancel the dialog cannot be dismissed
        /// without choosing one.
        /// </summary>
        public static TaskDialogResult RunTaskDialog(string title, string instruction, List<string> commandButtons, TaskDialogIcon icon, bool noCancel)
        {
            return RunTaskDialog(title, instruction, string.Empty, commandButtons, icon, null,
                noCancel ? TaskDialogFlags.tfNone : TaskDialogFlags.tfAllowDialogCancellation);
        }
    }
}
