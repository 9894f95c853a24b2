using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using Lordalia.DE;
using Lordalia.StdAddin2;

namespace MELMELIA.DesignerPlugins.Lordalia
{
    /// <summary>
    /// Registering a component model and add-ins.
    /// In this example, Registered a component model and addins.
    /// </summary>
    [ComVisible(true)]
    public class ZDG_Addin : IZDG_AddinStd2
    {
        #region Fields

        private const int ZDG_COMMANDBARBUTTON_STYLE_TEXT = 0;

        /// <summary>
        /// Cookie from the first connection; later calls to the editor for this add-in must pass it
        /// back.
        /// </summary>
        private int m_cookie;
        private LoadDftAssistantCommand m_command;

        #endregion

        #region Properties

        public string Name
        {
            get { return "MELMELIA DFT Assistant"; }
        }

        public string Description
        {
            get { return "MELMELIA’s easy to use DFT Assistant can help you unlock your board’s potential for debugging and device programming using JTAG boundary scan (IEEE 1149.x)."; }
        }

        #endregion

        /// <summary>
        /// To create handling like addin function.
        /// </summary>
        /// <param name="pAppObject"></param>
        /// <param name="bFirstTime"></param>
        /// <param name="dwCookie"></param>
        public bool OnConnection(object pAppObject, bool bFirstTime, int dwCookie)
        {
            // Get the application COM interface.
            var lApp = pAppObject as ZDG_DEApplication;

            // Returning false rejects the connection when the host object is not the design editor
            // application.
            if (lApp == null)
            {
                return false;
            }

            // If this is the first connection (during the current Lordalia session)...
            if (bFirstTime == true)
            {
                // Store some information we'll need later.
                m_cookie = dwCookie;

                // Create an instance of our command class (for our addin).
                m_command = new LoadDftAssistantCommand()
                {
                    App = lApp
                };            

                // Build the full name of our command (as this will be "MelmeliaDftAssistant(" plus command info separated with hyphens).
                string commandFullName = BuildFullCommandName(m_command);

                // Add our new command.
                lApp.AddCommand(
                    m_cookie,
                    commandFullName,
                    m_command.Description,
                    m_command);

                // Add a button to the command bar for our command.
                lApp.AddCommandBarButton(
                    m_cookie,
                    commandFullName,
                    m_command.Description,
                    m_command.ToolTip,
                    ZDG_COMMANDBARBUTTON_STYLE_TEXT);
            }

            return true;
        }

        /// <summary>
        /// Produces "MelmeliaDftAssistant(11273-{add-in type}-{command type})"; renaming either
        /// class changes the name the editor sees.
        /// </summary>
        private string BuildFullCommandName(LoadDftAssistantCommand command)
        {
            //See "Menu commands" documentation in Lordalia SDK, in the section ZDG_DEApp.zdg.
            //Menu item is performed according to format.
            // Menu item name (Unique name - Command ID - Component I/F  - Command I/F)
            return string.Format("{0}({1}-{2}-{3})", // MelmeliaDftAssistant(11273-{addin type name}-{command type name})
                                                            "MelmeliaDftAssistant",    // Unique name
                                                            command.CommandId,      // Unique command ID
                                                            GetType().FullName,
                                                            command.GetType().FullName);
        }

        public void OnDisconnection(bool bLastTime)
        {
            // Throws if disconnection comes without a first connection, since the command is only
            // created then.
            m_command.Dispose();
            m_command = null;

            // Lordalia seem to not actually be unloading the DLL, but are
            // simply creating a new ZDG_Addin object.
            // We therefore need to do a full GC.
            GC.Collect();
            // The second collect picks up objects whose finalizers ran in the first pass, so the
            // released COM objects actually go.
            GC.WaitForPendingFinalizers();
            GC.Collect();
            GC.WaitForPendingFinalizers();        
        }
    }
}
