using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Melnotro.Controls.Wpf;
using Melnotro.Edp.Search.Common.Interfaces.PartRequest;
using Melnotro.Edp.Search.Common.View.PartRequest.ViewModels.CommonTemplates;

namespace Melnotro.Edp.Search.Common.View.PartRequest.ViewModels.CommonTemplates
{
    /// <summary>
    /// One action on a found part (place, download, a request of a workflow), shown as a menu item.
    /// </summary>
    public class PartRequestCommandViewModel
    {
        public string Name { get; set; }

        public string SystemName { get; set; }

        public string Title { get; set; }

        public string Tooltip { get; set; }

        public string GroupName { get; set; }

        public ICommand Command { get; set; }
    }

    /// <summary>
    /// The actions of a found part; shown only while enabled.
    /// </summary>
    public class PartRequestCommandsViewModel : NotifyPropertyChangedBase
    {
        private bool isEnabled;

        public ObservableCollectionEx<PartRequestCommandViewModel> Commands { get; } = new ObservableCollectionEx<PartRequestCommandViewModel>();

        public bool IsEnabled
        {
            get => isEnabled;
            set => Set(ref isEnabled, value);
        }
    }
}

namespace Melnotro.Edp.Search.Common.View.PartRequest.ViewModels.States
{
    /// <summary>
    /// Where a part request of a found part stands, with the actions possible in that state.
    /// </summary>
    public abstract class PartRequestStateViewModel : Melnotro.Edp.Search.Common.View.ViewModels.Details.ActionsBaseViewModel
    {
        public PartRequestCommandsViewModel Commands { get; } = new PartRequestCommandsViewModel();

        /// <summary>
        /// Enables the actions when there are any.
        /// </summary>
        public override void UpdateActions()
        {
            Commands.IsEnabled = Commands.Commands.Any(c => c.Command != null);
        }

        public virtual void UpdateDefaultActions()
        {
            UpdateActions();
        }
    }

    /// <summary>
    /// No request made for the part yet.
    /// </summary>
    public class PartRequestNotCreatedStateViewModel : PartRequestStateViewModel
    {
    }
}

namespace Melnotro.Edp.Search.Common.View.PartRequest.Implementation
{
    using Melnotro.Edp.Search.Common.Interfaces;

    /// <summary>
    /// The commands of the part search by name, as assigned by the panel; a command that may not
    /// run is kept without its command object.
    /// </summary>
    public class PartActionsCommandProvider : IPartRequestCommandsProvider
    {
        private readonly Dictionary<string, PartRequestCommandViewModel> commands = new Dictionary<string, PartRequestCommandViewModel>();

        public PartActionsCommandProvider(IDxpHelperCommon dxpHelper)
        {
            DxpHelper = dxpHelper;
        }

        public IDxpHelperCommon DxpHelper { get; }

        public IReadOnlyCollection<PartRequestCommandViewModel> Commands => commands.Values;

        public void AssignCommand(string name, ICommand command, bool canExecute = true)
        {
            commands[name] = new PartRequestCommandViewModel { Name = name, SystemName = name, Title = name, Command = canExecute ? command : null };
        }

        public void ResetCache()
        {
            commands.Clear();
        }
    }
}
