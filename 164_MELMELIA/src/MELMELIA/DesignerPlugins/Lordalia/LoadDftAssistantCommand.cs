using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Autofac;
using MELMELIA.DesignerPlugins.Common.BusinessLayer;
using Lordalia.DE;
using Lordalia.StdAddin2;

namespace MELMELIA.DesignerPlugins.Lordalia
{
    [ComVisible(true)]
    public class LoadDftAssistantCommand: IZDG_AddinCommand, IDisposable
    {
        #region Fields

        /// <summary>
        /// Only the selected state opens the assistant; every other state returns the unknown code.
        /// </summary>
        private const int ZDG_MENU_COM_SELECTED = 1;
        private const int ZDG_INSIDE_DATA = 0;
        private const int ZDG_UNKNOWN = 2;

        /// <summary>
        /// All access to this object must be performed on the thread associated with the
        /// win32 message queue which the COM object was created on.
        /// </summary>
        static private AssistantForm m_assistantForm = null;
        static private ILifetimeScope m_projectScope = null;

        #endregion

        #region Properties

        public string Name
        {
            get { return "Load MELMELIA DFT Assistant"; }
        }

        public string Description
        {
            get { return "Opens the MELMELIA DFT Assistant main window.";  }
        }

        public string ToolTip
        {
            get { return "Opens the MELMELIA DFT Assistant main window."; }
        }

        // Unique command ID. See "ZDG_DEApp.idl" for first and next unique IDs..
         public int CommandId
        {
            get { return XjDftAssistantAddinCommandId; }
        }

         public ZDG_DEApplication App { get; set; }

         /// <summary>
         /// Part of the command's full name, so it must stay unique within the editor.
         /// </summary>
         private const int XjDftAssistantAddinCommandId = 11273;

        #endregion

        #region IZDG_AddinCommand interface

        /// <summary>
        ///  Addin Command function which execution status.
        /// </summary>
        /// <param name="state"> It's executed in form of (state) for command selected. ZDG_MENU_COM_SENSITIVE : On Drag > Check process. ZDG_MENU_COM_INSENSITIVE : Unselected (Disabled). ZDG_MENU_COM_SELECTED : Selected (Enabled). </param>
        public int DoCommand(int state)
        {
            // Called by the editor with the menu state; return values are the editor's status
            // codes.
            if (state == ZDG_MENU_COM_SELECTED)
            {
                LoadDftAssistant();
                return ZDG_INSIDE_DATA;
            }
            else
            {
                return ZDG_UNKNOWN;
            }
        }

        public void OnQueryHelpInfo(ref string pHelpFilenmae, ref int plHelpContextID)
        {
            // Not supported.
        }

        #endregion

        /// <summary>
        /// The form is static, so disposing any command instance closes the one shared assistant
        /// window.
        /// </summary>
        public void Dispose()
        { 
            if (m_assistantForm != null)
            {
                m_assistantForm.Dispose();
            }
            // We must call FinalReleaseComObject, because the reference count on our COM object may not actually drop to zero.
            // (If the Program is not unloaded.)
            Marshal.FinalReleaseComObject(App);
            App = null;
        }

        private void LoadDftAssistant()
        {
            // Only one assistant window exists; a repeat command restores and focuses it instead
            // of building a second one.
            if (m_assistantForm == null)
            {
                // Initialisation and the COM interface must be in place before the container is
                // first resolved, since the container hands out the interface.
                AppInitialisationTracker.Initialise();
                LordaliaApp.SetDesignEditorComInterface(App);
                // The assistant window and its panel work in the scope of the project they open.
                m_projectScope = LordaliaApp.Container.BeginLifetimeScope(LifetimeScope.Project);
                m_assistantForm = m_projectScope.Resolve<AssistantForm>();
                m_assistantForm.Disposed += AssistantForm_Disposed;
                m_assistantForm.Show();
            }
            else
            {
                if (m_assistantForm.WindowState == FormWindowState.Minimized)
                {
                    m_assistantForm.WindowState = FormWindowState.Normal;
                }
                m_assistantForm.Activate();
            }
        }

        /// <summary>
        /// Closing the window tears down the container and initialisation, so the next command
        /// rebuilds everything from scratch.
        /// </summary>
        private void AssistantForm_Disposed(object sender, EventArgs e)
        {
            m_assistantForm = null;         
            // The project scope ends with its window, before the container it was opened in.
            m_projectScope?.Dispose();
            m_projectScope = null;
            LordaliaApp.DisposeContainer();
            AppInitialisationTracker.Uninitialise();
        }
    }
}
