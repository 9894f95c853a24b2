using System;
using System.IO;
using wf = System.Windows.Forms;

using Melnotro.Dxp.Interfaces;

namespace DXP
{
    /// <summary>
    /// Assigns key events handlers to a given WinForms controls to provide context dialog help.
    /// </summary>
    public class WindowWithHelpBehaviour
    {
        protected wf.Form container { get; }
        string defaultServerName;

        /// <summary>
        /// Returns the behaviour with F1 handling already attached to the form.
        /// </summary>
        public static WindowWithHelpBehaviour Apply(wf.Form control, String defaultServerName = "") {
            var result = new WindowWithHelpBehaviour(control, defaultServerName);
            result.Apply();
            return result;
        }

        public void Apply()
        {
            // KeyPreview lets the form receive F1 before the focused child control gets it.
            container.KeyPreview = true;
            container.KeyDown += FormWithHelp_KeyDown;
        }

        protected WindowWithHelpBehaviour(wf.Form control, string defaultServerName)
        {
            container = control;
            this.defaultServerName = defaultServerName;
        }

        public void FormWithHelp_KeyDown(object sender, wf.KeyEventArgs e)
        {

            // The sender is the form itself, because of KeyPreview, so help is resolved for the
            // whole dialog and not for the focused control.
            if (e.KeyCode.ToString() == "F1")
            {
                if (sender is wf.Control)
                {
                    DisplayDialogHelp(sender as wf.Control);
                }
            }
        }

        private void DisplayDialogHelp(wf.Control control)
        {
            if (control != null)
            {
                string topicName = string.Empty;
                bool success = GetControlHelpTopic(control, ref topicName);
                if (success)
                    ShowHelpTopic(topicName);
            }
        }

        private bool GetControlHelpTopic(wf.Control control, ref string topicName)
        {
            return control != null && DxpImports.ClientApiGetHelpTopic(GetControlHelpAliasName(control), out topicName);
        }

        //The default control help alias name is constructed of the form name and a hierarchy of parent controls (but not including them and stopping before form).
        //Optionally, this can be overriden here to serve a better controlled alias chain, but then the help HLP file has to be appropriately updated,
        //usually by a system-wide search and replace.
        protected virtual string GetControlHelpAliasName(wf.Control control)
        {
            if (control == null)
                control = container;

            // If the server name is not resolved, it falls back to the name passed to Apply.
            DxpImports.ClientApiGetServerName(Path.GetFileNameWithoutExtension(container.GetType().Assembly.GetModules()[0].Name), out string serverName);          //resolve actual server name from package file name
            if (serverName == null)
                serverName = defaultServerName;

            if (control == container)
            {
                return serverName + ".Dlg." + GetControlHelpName(container);
            }
            else
            {
                string result = GetControlHelpName(control);
                wf.Control parent = control.Parent;
                // Builds the path from inner to outer controls. For example, button "Ok" in panel
                // "P" on form "F" gives Server.Dlg.F.P.Ok.
                while ((parent != null) && !(parent is wf.Form) && (parent != container))
                {
                    result = GetControlHelpName(parent) + "." + result;
                    parent = parent.Parent;
                }
                return serverName + ".Dlg." + GetControlHelpName(container) + "." + result;
            }
        }

        private string GetControlHelpName(wf.Control control)
        {
            string result = control.Name;
            if (result == string.Empty)
                result = GetControlName(control);
            return result;
        }

        //there are indications that the old software used control type class names, excluding the "Sys" or "Vcl" prefixes
        private string GetControlName(wf.Control control)
        {
            string result = control.GetType().Name;
            // Strips the first two characters when the second one is 'T'. A type name of one
            // character would throw here.
            if (result[1] == 'T')           // special case for compatibility with Delphi vTSys* class names
                result = result.Substring(2);
            return result;
        }

        private void ShowHelpTopic(string topicName)
        {
            // The topic name is handed to the shell as is, so it must be something the shell can
            // open.
            System.Diagnostics.Process.Start(topicName);
        }
    }
}
