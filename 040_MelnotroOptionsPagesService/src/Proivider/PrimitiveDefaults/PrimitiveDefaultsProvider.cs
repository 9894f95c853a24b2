/*
 * Base for options-page providers that show a primitive-defaults editor. GetPage calls the
 * subclass's LoadLibraries, asks the imported page service for a view built around this provider,
 * and wraps that view for the options dialog. View-model state moves to and from the server only
 * through the optional state adapter; without one, SetInitialState and ApplyChanges do nothing.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Melnotro.Designer.InteractiveProperties.Contracts;
using Melnotro.Designer.SystemDesign.Implementation.Preferences.UI;
using Melnotro.OptionsPages.Service.Interfaces;
using RT_ClientServerInterface;

namespace Melnotro.OptionsPages.Service.Proivider.PrimitiveDefaults
{
    public abstract class PrimitiveDefaultsProvider : IOptionsPageProvider
    {
        /// <summary>
        /// Set by MEF composition; GetPage dereferences it, so the provider must be composed before
        /// a page is requested.
        /// </summary>
        [Import]
        private IPrimitiveDefaultsOptionsPageService primitiveDefaultsOptionsPageService;

        protected abstract void LoadLibraries();

        [Import]
        protected IPropertyProviderManager PropertyProviderManager { get; set; }

        protected IPrimitiveDefaultsStateAdapter StateAdapter { get; }

        public virtual bool IsToolsPanelVisible => true;

        public virtual MeasurementSystem DefaultMeasurementSystem => MeasurementSystem.Mm;

        public virtual void SetInitialState(IViewModel viewModel)
        {
            StateAdapter?.SetInitialState(viewModel);
        }

        public virtual void ApplyChanges(IViewModel viewModel)
        {
            StateAdapter?.ApplyChanges(viewModel);
        }

        protected PrimitiveDefaultsProvider(string serverName,
            string pageName, IPrimitiveDefaultsStateAdapter stateAdapter = null, string helpTopicName = null)
        {
            ServerName = serverName;
            PageName = pageName;
            HelpTopicName = helpTopicName;
            StateAdapter = stateAdapter;
        }

        public IOptionsPage GetPage(object param)
        {
            LoadLibraries();
            // Throws InvalidCastException unless param implements IOptionPageActions.
            var optionPageActions = (IOptionPageActions)param;
            return new DXP.OptionsPage(
                new PreferencePrimitiveDefaultsFormInteractiveProperty(
                    primitiveDefaultsOptionsPageService.GetOptionsView(optionPageActions, this), optionPageActions));
        }

        public string ServerName { get; }
        public string PageName { get; }
        public string HelpTopicName { get; }

        /// <summary>
        /// Yields nothing, so no properties are hidden unless a subclass overrides this.
        /// </summary>
        public virtual IEnumerable<IBehavior> GetBehaviors(Designer.InteractiveProperties.Views.BaseViewModel viewModel)
        {
            yield break;
        }
    }
}
