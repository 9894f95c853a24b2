/*
 * A properties group whose content is the PE view model of one layer stack, looked up by id in the
 * document's stackup. Its full view path comes from the parent's path and the stack id.
 */
using System;
using Melnotro.Infrastructure.Extensions;
using Melnotro.Infrastructure.Wpf;
using Melnotro.LayerStackManager.UI.ViewModels;

namespace Melnotro.LayerStackManager.PEStackup.UI.ViewModels
{
    public class PELayerStackPropertiesGroupViewModel
        : PropertiesGroup
    {
        public PELayerStackPropertiesGroupViewModel(
            DocumentViewChildViewModelBase documentChildViewModel,
            Guid? stackId)
            : base(GetFullViewPath(documentChildViewModel, stackId))
        {
            // A null id, or an id with no stack in the dictionary, leaves Content null instead of
            // throwing.
            var stack = stackId == null ? null : documentChildViewModel.Document.Stackup.Stacks.Dictionary.GetOrDefault(stackId.Value, null);

            var vm = (stack == null) ? null : new PELayerStackViewModel(documentChildViewModel, stack);
            // The view model is initialized before it is published through Content.
            vm?.Initialize();
            Content = vm;
        }

        /// <summary>
        /// Shared with the predicate in PEViewLayoutProvider, so both sides derive the path the
        /// same way.
        /// </summary>
        public static string GetFullViewPath(IViewModel parentViewModel, Guid? stackId)
        {
            return ViewModelPath.Combine(parentViewModel.FullViewPath, LayerStackViewModel.GetViewId(stackId));
        }

        public override string DisplayName => "Selected Stack Properties";

        public override object Content { get; }
    }
}
