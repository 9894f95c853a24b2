/*
 * Read-only display values for a revision: its id, the lifecycle state label, and the state colour
 * converted from the stored PCB colour into a WPF colour.
 */
using Melnotro.Controls.Wpf;
using Melnotro.Edp.Search.Common.Interfaces.Dto.Component;
using Melnotro.Edp.UI.Utils;

namespace Melnotro.Edp.Search.Common.View.ViewModels.Common
{
    public class RevisionInfoViewModel : NotifyPropertyChangedBase
    {
        public RevisionInfoViewModel(RevisionInfoDto dto)
        {
            this.Id = dto.RevisionId;
            StateText = dto.LifeCycleStateHrid;
            StateColor = ColorUtils.PcbColorToColor(dto.LifeCycleStateColor);
        }

        public string Id { get; }
        public string StateText { get; }
        public System.Windows.Media.Color StateColor { get; }

    }
}
