/*
 * Creates one layout form per form lifetime scope from an owned-instance factory. It names the
 * form after the board, shows it, wires its netlist tool-strip item to the scope's netlist
 * controller and hides the form's controls. LayoutForm reads OwnedForm, so CreateForm has to run
 * before it is used.
 */
using System;
using System.Windows.Forms;
using Autofac.Features.OwnedInstances;
using MELMELIA.Controls.Threading;
using MELMELIA.LayoutViewer.BusinessLayer;
using MELMELIA.LayoutViewer.PresentationLayer;

namespace MELMELIA.LayoutViewer.Controllers
{
    /// <summary>
    /// One launcher per form lifetime scope, so each new form scope that BoardEntry opens gets its
    /// own launcher.
    /// </summary>
    [Lifetime(Lifetime.InstancePerMatchingLifetimeScope, LifetimeScope.Form)]
    class LayoutFormLauncher
    {
        private readonly Func<Owned<ILayoutForm>> m_mainFormFactory;
        public Owned<ILayoutForm> OwnedForm;
        public LayoutViewerNetlistController NetlistController { get; }

        /// <summary>
        /// Cast assumes the factory produces a LayoutForm.
        /// </summary>
        public LayoutForm LayoutForm => (LayoutForm)OwnedForm.Value;

        public LayoutFormLauncher(Func<Owned<ILayoutForm>> mainFormFactory, LayoutViewerNetlistController netlistController)
        {
            this.m_mainFormFactory = mainFormFactory;
            this.NetlistController = netlistController;
        }
        public void CreateForm(string boardName = "")
        {
            this.OwnedForm = this.m_mainFormFactory();
            this.LayoutForm.Name = boardName;
            this.LayoutForm.Show();
            this.LayoutForm.NetlistToolStripItem.SetController(this.NetlistController);
            this.LayoutForm.ShowControls(false);
        }
    }
}
