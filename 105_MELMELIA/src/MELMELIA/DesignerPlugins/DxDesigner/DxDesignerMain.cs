/*
 * COM-visible entry point that the host calls to open the assistant window. State lives in static
 * fields, so every instance the host creates shares one window and one project scope. The first
 * call initialises the app, stores the COM object, opens a project scope and shows the form. Later
 * calls bring that form forward. When the form is disposed, its handler tears everything down so
 * the next call starts afresh.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Autofac;
using MELMELIA.DesignerPlugins.Common.BusinessLayer;
using MELMELIA.DesignerPlugins.DxDesigner.PresentationLayer;


namespace MELMELIA.DesignerPlugins.DxDesigner
{
    [ComVisible(true)]
    [ProgId("MelmeliaDxDesignerMain")]
    [Guid("1CC8A4DD-6743-4473-84ED-A71D1E851FAE")]
    public class DxDesignerMain
    {
        #region Private data
        private static AssistantForm m_assistantForm;
        private static ILifetimeScope m_projectScope;
        #endregion

        #region Public interface
        // Traditional managed Wrapper routine for each COM entry point.
        public void LoadMelmeliaDftAssistant(ViewDraw.IVdApp viewDrawApp)
        {
            // Checked before any state is touched, so an incompatible host leaves nothing to clean
            // up.
            if (!CheckVersion(viewDrawApp.Version))
            {
                MessageBox.Show("This version of DX Designer is incompatible with the MELMELIA DFT Assistant plugin. Please use VX.2.1 or later.", "Incompatible Version");
                return;
            }

            if (m_assistantForm == null)
            {
                AppInitialisationTracker.Initialise();
                // Must come before Container is first read, because the container's IVdApp
                // registration reads this object.
                DxDesignerApp.SetViewDrawComInterface(viewDrawApp);
                // The assistant window and its panel work in the scope of the project they open.
                m_projectScope = DxDesignerApp.Container.BeginLifetimeScope(LifetimeScope.Project);
                m_assistantForm = m_projectScope.Resolve<AssistantForm>();
                // Hooked before Show so that the teardown runs whenever the form is disposed.
                m_assistantForm.Disposed += AssistantForm_Disposed;

                m_assistantForm.Show();
            }
            else
            {
                // Restores a minimised window before Activate brings it forward.
                if (m_assistantForm.WindowState == FormWindowState.Minimized)
                {
                    m_assistantForm.WindowState = FormWindowState.Normal;
                }
                m_assistantForm.Activate();
            }
        }

        /// <summary>
        /// Only the minor part is compared: 2.18 and 2.18.3 pass, while 7.9 fails. A null string or
        /// one with no dot makes the Version constructor throw, which returns false.
        /// </summary>
        internal bool CheckVersion(string versionString)
        {
            try
            {
                Version v = new Version(versionString);

                return (v.Minor >= 18);
            }
            catch (Exception)
            {
                return false;
            }
        }

        #endregion


        private void AssistantForm_Disposed(object sender, EventArgs e)
        {
            // Cleared so that a later load creates a new form instead of reusing the disposed one.
            m_assistantForm = null;
            // The project scope ends with its window, before the container it was opened in.
            m_projectScope?.Dispose();
            m_projectScope = null;
            // Runs after the project scope is disposed, since that scope was opened from the
            // container.
            DxDesignerApp.DisposeContainer();
            AppInitialisationTracker.Uninitialise();
            // Helps to prevent some crashes when reopening the assistant plugin
            System.GC.Collect();
            System.GC.WaitForPendingFinalizers();
            System.GC.Collect();
            System.GC.WaitForPendingFinalizers();
        }
    }
}
