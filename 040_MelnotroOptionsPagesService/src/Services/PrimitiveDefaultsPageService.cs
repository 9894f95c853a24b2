/*
 * Exported through MEF. Each GetOptionsView call builds a new DefaultPrimitivesControl bound to a
 * new PrimitivesDefaultsViewModel initialised for the calling provider.
 */
using System.ComponentModel.Composition;
using System.Windows.Controls;
using Melnotro.Designer.InteractiveProperties.Contracts;
using Melnotro.Designer.InteractiveProperties.Views.Views;
using Melnotro.OptionsPages.Service.Behaviors;
using Melnotro.OptionsPages.Service.Interfaces;
using Melnotro.OptionsPages.Service.ViewModels.PrimitiveDefaults;
using RT_ClientServerInterface;

namespace Melnotro.OptionsPages.Service.Services
{
	/// <summary>
	/// Service providing common options page methods.
	/// </summary>
	[Export(typeof(IPrimitiveDefaultsOptionsPageService))]
	public class PrimitiveDefaultsPageService : IPrimitiveDefaultsOptionsPageService
    {
        /// <summary>
        /// Composition service used to fill the imports on each new view model.
        /// </summary>
        private readonly IComponentCompositionService componentCompositionService;

        [ImportingConstructor]
        public PrimitiveDefaultsPageService([Import] IComponentCompositionService componentCompositionService)
        {
            this.componentCompositionService = componentCompositionService;
        }

        /// <summary>
        /// Get the user control for an optionspage.
        /// </summary>
        public UserControl GetOptionsView(IOptionPageActions optionPageActions, IOptionsPageProvider provider)
        {
            var control = new DefaultPrimitivesControl();
            var viewModel = new PrimitivesDefaultsViewModel();
            // The view model's imports are composed before Init, so Init runs with them set;
            // SatisfyImportsOnce does not register the view model for recomposition.
            componentCompositionService.SatisfyImportsOnce(viewModel);
            viewModel.Init(optionPageActions, provider);
            // DataContext is set only after Init, so bindings first resolve against an initialised
            // view model.
            control.DataContext = viewModel;
            return control;
        }
    }
}
