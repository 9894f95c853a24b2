using System.Windows.Input;
using Melnotro.Controls.Wpf;
using Melnotro.Edp.ComponentSearch.Interfaces.Generics;

namespace Melnotro.Edp.ComponentSearch.View.ViewModels.Generics
{
    /// <summary>
    /// A generic component template as shown in the generics panel; it is placed or dragged into
    /// the active document.
    /// </summary>
    public class GenericComponentTemplateViewModel : NotifyPropertyChangedBase
    {
        private readonly IGenericComponentPlacer placer;

        public GenericComponentTemplateViewModel(IGenericComponentTemplateInfo template, IGenericComponentPlacer placer)
        {
            Template = template;
            this.placer = placer;
            PlaceCommand = new AsyncCommand(async () => await placer.PlaceAsync(await template.GetPlacementInfo().ConfigureAwait(true)).ConfigureAwait(true), placer.IsPlacementPossible);
            BeginDragDropCommand = new AsyncCommand(async () => await placer.DragAndDropAsync(await template.GetPlacementInfo().ConfigureAwait(true), 0).ConfigureAwait(true), placer.IsPlacementPossible);
        }

        public IGenericComponentTemplateInfo Template { get; }

        public string Name => Template.Name;

        public string ComponentTypeName => Template.ComponentTypeName;

        public ICommand PlaceCommand { get; }

        public ICommand BeginDragDropCommand { get; }
    }
}
