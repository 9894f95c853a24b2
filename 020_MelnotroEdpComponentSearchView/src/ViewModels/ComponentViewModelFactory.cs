/*
 * Builds component row view models from search results, giving each one the same command sender
 * and the same shared search and details view models, which are held from construction onward.
 */
using System.Collections.Generic;
using System.Linq;
using Melnotro.Edp.ComponentSearch.Interfaces;
namespace Melnotro.Edp.ComponentSearch.View.ViewModels
{
    public class ComponentViewModelFactory
    {
        private readonly ICommandSender commandSender;
        private readonly SearchContextViewModel contextSearchViewModel;
        private readonly ComponentSearchViewModel componentSearchViewModel;
        private readonly ComponentDetailsViewModel componentDetailsViewModel;

        public ComponentViewModelFactory(ICommandSender commandSender,
            SearchContextViewModel contextSearchViewModel,
            ComponentSearchViewModel componentSearchViewModel,
            ComponentDetailsViewModel componentDetailsViewModel)
        {
            this.commandSender = commandSender;
            this.contextSearchViewModel = contextSearchViewModel;
            this.componentSearchViewModel = componentSearchViewModel;
            this.componentDetailsViewModel = componentDetailsViewModel;
        }

        /// <summary>
        /// Maps every item of the page through the single-item overload and keeps the page order;
        /// an empty page gives an empty list.
        /// </summary>
        public List<ComponentViewModel> Create(SearchResultPage page)
        {
            return page.Items.Select(Create).ToList();
        }

        /// <summary>
        /// Each call makes a new view model, so calling it twice for one model yields two separate
        /// instances.
        /// </summary>
        public ComponentViewModel Create(IComponentInfo model)
        {
            return new ComponentViewModel(model, commandSender, componentSearchViewModel, componentDetailsViewModel);
        }
    }
}
