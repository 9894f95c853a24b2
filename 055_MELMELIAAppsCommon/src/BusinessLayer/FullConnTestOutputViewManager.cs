using System;
using System.Windows.Forms;
using MELMELIA.AppsCommon.BusinessLayer.Controllers;
using MELMELIA.AppsCommon.PresentationLayer.Dialogs;
using MELMELIA.Common;
using MELMELIA.Controls;

namespace MELMELIA.AppsCommon.BusinessLayer
{
    /// <summary>
    /// Opens the full connection-test output of a data file in its view. The view's controller
    /// holds one view at a time, so a new Show closes the view shown before; the project scope's
    /// end (Dispose) closes the open one.
    /// </summary>
    [Lifetime(Lifetime.Scope, LifetimeScope.Project)]
    internal class FullConnTestOutputViewManager : IFullConnTestOutputViewManager
    {
        private readonly IFormLayoutSettings m_layoutSettings;
        private readonly IGlobalCommandKeyProcessor m_commandKeyProcessor;
        private readonly Func<IFullConnTestOutputController> m_controllerFactory;

        private FullConnTestOutputView m_view;

        public FullConnTestOutputViewManager(IFormLayoutSettings layoutSettings, IGlobalCommandKeyProcessor commandKeyProcessor,
                                             Func<IFullConnTestOutputController> controllerFactory)
        {
            m_layoutSettings = layoutSettings;
            m_commandKeyProcessor = commandKeyProcessor;
            m_controllerFactory = controllerFactory;
        }

        public void Show(IWin32Window parent, string filepath, int startingMode, string nets)
        {
            CloseView();

            IFullConnTestOutputController controller = m_controllerFactory();
            // The controller reports a file it cannot read itself.
            if (!controller.ReadDataFile(filepath))
                return;

            var view = new FullConnTestOutputView(m_layoutSettings, controller, m_commandKeyProcessor, filepath, startingMode, nets);
            if (!controller.InitialSetup(view, startingMode))
            {
                view.Dispose();
                return;
            }

            view.FormClosed += (s, e) =>
            {
                if (m_view == view)
                    m_view = null;
            };
            m_view = view;
            view.Show(parent);
        }

        private void CloseView()
        {
            FullConnTestOutputView view = m_view;
            m_view = null;
            if (view != null && !view.IsDisposed)
                view.Close();
        }

        public void Dispose()
        {
            CloseView();
        }
    }
}
