/*
 * Row view model for one stored simulation result. It exposes the result's type, name, local date
 * and lock state, and forwards each command to the repository. Lock changes are written to the
 * model first and then passed to the repository.
 */
using System.Windows.Input;
using Melnotro.Controls.Wpf;
using Melnotro.Simulation.Common.DocumentViews.Models.Results;
using Melnotro.Simulation.Common.DocumentViews.Repositories;

namespace Melnotro.Simulation.Common.DocumentViews.ViewModels.Results
{
    public class SimulationResultViewModel : NotifyPropertyChangedBase
    {
        private readonly SimulationResult model;
        private readonly IRepository repository;

        private ICommand resultCommand;
        private ICommand loadCommand;
        private ICommand renameCommand;
        private ICommand deleteCommand;

        public SimulationResultViewModel(SimulationResult model, IRepository repository)
        {
            this.model = model;
            this.repository = repository;
        }

        public SimulationResultType Type => model.Type;

        public string Name => model.Name;

        /// <summary>
        /// The date is converted to local time and formatted with the general short pattern of the
        /// current culture, which gives date and time without seconds.
        /// </summary>
        public string Date => $"{model.Date.LocalDateTime:g}";

        public bool IsLocked
        {
            get { return model.IsLocked; }
            // The model is updated and the view notified before repository.LockResult runs, so the
            // repository sees the new lock state.
            set
            {
                model.IsLocked = value;
                OnPropertyChanged(nameof(IsLocked));
                OnLockChanged();
            }
        }

        /// <summary>
        /// Re-raises IsLocked so the view re-reads the lock state after the model was changed
        /// elsewhere.
        /// </summary>
        public void UpdateStatus()
        {
            OnPropertyChanged(nameof(IsLocked));
        }

        /// <summary>
        /// The command is enabled only while repository.CanShowResult accepts this result.
        /// </summary>
        public ICommand ResultCommand =>
            resultCommand ?? (resultCommand = new SimpleCommand(OnShowResult, CanShowResult));

        public ICommand LoadCommand => loadCommand ?? (loadCommand = new SimpleCommand(OnLoad));
        public ICommand RenameCommand => renameCommand ?? (renameCommand = new SimpleCommand(OnRename));
        public ICommand DeleteCommand => deleteCommand ?? (deleteCommand = new SimpleCommand(OnDelete));

        private void OnShowResult()
        {
            repository.ShowResult(model);
        }

        private bool CanShowResult()
        {
            return repository.CanShowResult(model);
        }

        private void OnLoad()
        {
            repository.LoadProfile(model);
        }

        private void OnRename()
        {
        }

        private void OnDelete()
        {
            repository.RemoveResult(model);
        }

        private void OnLockChanged()
        {
            repository.LockResult(model);
        }
    }
}
