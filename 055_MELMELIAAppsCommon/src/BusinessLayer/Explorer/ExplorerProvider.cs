using System;
using System.Collections.Generic;
using System.Linq;
using MELMELIA.AppsCommon.PresentationLayer.Explorer;
using MELMELIA.Common;

namespace MELMELIA.AppsCommon.BusinessLayer.Explorer
{
    /// <summary>
    /// Brings items of the open project into view in the explorer window, which it opens on first
    /// use. Registered by AppsCommonModule (which announces each instance to the notifier).
    /// </summary>
    [Lifetime(Lifetime.Scope, LifetimeScope.Project, ManualRegistration = true)]
    public class ExplorerProvider : IExplorerProvider
    {
        private readonly IProjectState m_projectState;
        private ExplorerForm m_form;

        public ExplorerProvider(IProjectState projectState)
        {
            m_projectState = projectState;
        }

        public event EventHandler Activated;

        public bool Available => true;

        public bool IsActivated => m_form != null && !m_form.IsDisposed && m_form.ContainsFocus;

        public void ShowAndEnsureVisible()
        {
            ExplorerForm form = GetForm();
            if (!form.Visible)
            {
                form.Show();
            }
            form.BringToFront();
            form.Activate();
        }

        public void Refresh()
        {
            if (m_form != null && !m_form.IsDisposed)
            {
                m_form.RefreshView();
            }
        }

        public void Show(PinDescriptor pinDesc) => Show((IDescriptor)pinDesc);

        public void Show(NetDescriptor netDesc) => Show((IDescriptor)netDesc);

        public void Show(DeviceDescriptor deviceDesc) => Show((IDescriptor)deviceDesc);

        public void Show(IEnumerable<PinDescriptor> chain)
        {
            GetForm().ResetCurrentView(chain.ToList());
            ShowAndEnsureVisible();
        }

        public void Show(IDescriptor descriptor)
        {
            GetForm().ResetCurrentView(descriptor);
            ShowAndEnsureVisible();
        }

        private ExplorerForm GetForm()
        {
            if (m_form == null || m_form.IsDisposed)
            {
                m_form = new ExplorerForm(m_projectState.ProjectName);
                m_form.Activated += (s, e) => Activated?.Invoke(this, EventArgs.Empty);
            }
            return m_form;
        }
    }
}
