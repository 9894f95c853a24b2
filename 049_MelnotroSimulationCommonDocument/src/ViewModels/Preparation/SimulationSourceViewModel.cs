/*
 * Wraps one simulation source for a list row, passing reads straight to the model and routing
 * edits and navigation through the repository. Setting Used marks the document modified before
 * notifying the view. The two commands navigate to the source's schematic component, or select it
 * temporarily while the properties panel is opened.
 */
using Melnotro.Dxp.Classes.Wpf;
using Melnotro.Controls.Wpf;
using System.Windows.Input;
using Melnotro.Simulation.Common.DocumentViews.Models.Preparation;
using DXP;
using Melnotro.Simulation.Common.DocumentViews.Repositories;
using RT_ClientServerInterface;
using SimpleCommand = Melnotro.Controls.Wpf.SimpleCommand;

namespace Melnotro.Simulation.Common.DocumentViews.ViewModels.Preparation
{
    public class SimulationSourceViewModel : NotifyPropertyChangedBase
    {
        private readonly IRepository repository;
        private readonly SimulationSource model;

        public SimulationSourceViewModel(SimulationSource model, IRepository repository)
        {
            this.repository = repository;
            this.model = model;
        }

        public bool Used
        {
            get { return model.Used; }
            set
            {
                // Used is the only editable property, and each change marks the document modified
                // through the repository so the edit is recorded.
                model.Used = value;
                repository.DocumentModified();
                OnPropertyChanged(nameof(Used));
            }
        }

        public string Name => model.Name;

        public string Value => model.Value;

        public string Kind => model.Kind;

        public SimulationSource Source => model;

        private ICommand selectComponentCommand;
        private ICommand showPropertiesCommand;

        public ICommand SelectComponentCommand =>
            selectComponentCommand ?? (selectComponentCommand = new SimpleCommand(SelectComponent));

        private void SelectComponent()
        {
            // When the source has no schematic component, both the document and the object passed
            // are null.
            repository.NavigateToObjectList(Source.SchComponent?.GetDocument(), Source.SchComponent);
        }

        public ICommand ShowPropertiesCommand =>
            showPropertiesCommand ?? (showPropertiesCommand = new SimpleCommand(ShowProperties));

        /// <summary>
        /// The component is selected before the properties panel command is sent and deselected
        /// right afterwards, so the panel shows this component's properties.
        /// </summary>
        private void ShowProperties()
        {
            Source.SchComponent?.SetState_Selection(true);
            var command = "InteractiveProperties:DisplayInteractivePropertiesPanel";
            var arg = "Action=Show|SetFocus=True|Mode=Dialog";
            var document = GlobalVars.Client?.GetCurrentView();
            Utils.MessageRouterSendCommandToModule(command, arg, document);
            Source.SchComponent?.SetState_Selection(false);
        }
    }
}
