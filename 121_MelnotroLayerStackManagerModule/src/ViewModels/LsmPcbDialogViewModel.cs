/*
 * View model for the PCB layer stack dialog. It identifies its view by a fixed id and tells the
 * base editor view model to use LsmPcbDialogSettings, creating fresh ones when none exist. It adds
 * a cancel command that closes the dialog only when the base agrees the document can be closed.
 */
using Melnotro.Infrastructure;
using Melnotro.Infrastructure.Composition;
using Melnotro.Infrastructure.Interactivity;
using Melnotro.Infrastructure.Wpf.Commands;
using Melnotro.LayerStackManager.Services;
using Melnotro.LayerStackManager.UI.Editors;
using Melnotro.LayerStackManager.UI.ViewModels;
using Melnotro.LayerStackManager.Module.Settings;
using Melnotro.LayerStackManager.UI.Settings;
using System;
using System.Windows.Input;

namespace Melnotro.LayerStackManager.Module.ViewModels
{
    public class LsmPcbDialogViewModel : LsmDocumentEditorViewModelBase
    {
        /// <summary>
        /// Returned by ViewId and used as the view's identifier.
        /// </summary>
        public const string CViewId = "LsmPcbDialogEditor";

        public LsmPcbDialogViewModel(IDIContainer documentUIContainer)
            : base(documentUIContainer)
        {
            // nothing
        }

        public override string ViewId
        {
            get { return CViewId; }
        }

        /// <summary>
        /// Together with CreateDefaultSettings, this makes the base hold an LsmPcbDialogSettings
        /// instance, which the typed Settings property below relies on.
        /// </summary>
        protected override Type RequiredSettingsType
        {
            get { return typeof(LsmPcbDialogSettings); }
        }

        public LsmPcbDialogSettings Settings
        {
            // A direct cast, which throws if the base ever holds settings of another type.
            get { return (LsmPcbDialogSettings)base.Settings; }
        }

        protected override object CreateDefaultSettings()
        {
            return new LsmPcbDialogSettings();
        }

        protected override void InitializeCommands()
        {
            // The base commands are set up first, and these two are then added alongside them.
            base.InitializeCommands();

            this.CancelCommand = new SimpleCommand(this.CancelExecuted, this.CancelCanExecute);
            this.TestCommand = new SimpleCommand(this.TestExecuted, this.TestCanExecute);
        }

        public ICommand CancelCommand { get; private set; }

        private void CancelExecuted()
        {
            // PrepareToClose can refuse, and in that case no close event is raised and the dialog
            // stays open.
            if (this.PrepareToClose())
                this.OnCloseEvent();
        }

        private bool CancelCanExecute()
        {
            // Cancel is always enabled.
            return true;
        }

        public ICommand TestCommand { get; private set; }

        private void TestExecuted()
        {
            throw new Exception("Test exception");
        }

        private bool TestCanExecute()
        {
            return true;
        }
    }
}
