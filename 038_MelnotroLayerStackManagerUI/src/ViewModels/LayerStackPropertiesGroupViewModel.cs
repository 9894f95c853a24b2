/*
 * Builds the properties-panel group for one selected layer stack. The group path is the parent's
 * path combined with the stack's view id. Content holds an initialized LayerStackViewModel, or
 * null when there is no id or the stack dictionary has no entry for it.
 */
using System;
using Melnotro.Infrastructure.Extensions;
using Melnotro.Infrastructure.Wpf;

namespace Melnotro.LayerStackManager.UI.ViewModels
{
    public class LayerStackPropertiesGroupViewModel : PropertiesGroup
    {
        public static string GetFullViewPath(IViewModel parentViewModel, Guid? stackId)
            => ViewModelPath.Combine(parentViewModel.FullViewPath, LayerStackViewModel.GetViewId(stackId));

        public override string DisplayName => "Selected Stack Properties";
        public override object Content { get; }

        public LayerStackPropertiesGroupViewModel(DocumentViewChildViewModelBase documentChildViewModel, Guid? stackId)
            : base(GetFullViewPath(documentChildViewModel, stackId))
        {
            var stack = stackId.HasValue ? documentChildViewModel.Document.Stackup.Stacks.Dictionary.GetOrDefault(stackId.Value) : null;
            // The false argument matches what LayerStacksViewModel passes when it builds its list
            // entries.
            var stackViewModel = stack != null ? new LayerStackViewModel(documentChildViewModel, stack, false) : null;
            stackViewModel?.Initialize();
            this.Content = stackViewModel;
        }
    }
}
