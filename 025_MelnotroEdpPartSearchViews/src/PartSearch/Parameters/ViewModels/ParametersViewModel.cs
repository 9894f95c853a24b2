/*
 * Builds the parameter list shown for a manufacturer part. It adds manufacturer, part number and
 * category as special entries to the part's own parameters. Each entry whose name appears in the
 * grouping's "Most Relevant" group is flagged, and the list is sorted by name without regard to
 * case. When flagged entries exist they replace the base class's count-based most-relevant choice.
 * The view model also listens on the default messenger for supplier-link parameter changes and
 * replaces DynamicParameters with the provider's current list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Melnotro.Edp.PartSearch.Views.Common;
using Melnotro.Edp.PartSearch.Views.Common.Messages;
using Melnotro.Edp.Search.Common.View.ViewModels.Parameters;
using Melnotro.Edp.Search.Common.View.ViewModels.Details;
using Melnotro.Edp.SupplyChain.Contracts;
using Melnotro.Edp.SupplyChain.Contracts.Dto;
using DevExpress.Mvvm;

namespace Melnotro.Edp.PartSearch.Views.PartSearch.Parameters.ViewModels
{
    public class ParametersViewModel : Search.Common.View.ViewModels.Parameters.ParametersViewModel
    {
        private const string MostRelevantGroup = "Most Relevant";

        private IMessenger Messenger { get; }

        public ParametersViewModel(ManufacturerPart part, ParameterGrouping grouping, ICommand startDragDropCommand, SharedAppearanceViewModel sharedAppearance)
            : base(sharedAppearance)
        {
            Messenger = Common.Messenger.DefaultMessenger;
            StartDragDropCommand = startDragDropCommand;

            // The part's own collection is copied so adding the special entries does not change
            // it.
            List<Parameter> defaultParameters = new List<Parameter>(part.Parameters);
            defaultParameters.Add(new SpecialParameter(SpecialParameter.SpecialParameterKind.Manufacturer, part.Manufacturer));
            defaultParameters.Add(new SpecialParameter(SpecialParameter.SpecialParameterKind.PartNumber, part.PartNumber));
            // A part without a category gets an empty category value instead of a null one.
            defaultParameters.Add(new SpecialParameter(SpecialParameter.SpecialParameterKind.Category, part.Category?.Name ?? string.Empty));

            Parameters = ParseParameters(defaultParameters, grouping).OrderBy(parameter => parameter.Name, StringComparer.OrdinalIgnoreCase).ToList();
            Messenger.Register<SupplierLinkParametersChangedMessage>(this, OnSupplierLinkParametersChanged);
        }

        protected override IList<ParameterViewModel> GetMostRelevantParameters(IReadOnlyCollection<ParameterViewModel> parameters, int count)
        {
            // If any parameter is flagged, all flagged parameters are returned regardless of
            // count.
            var mostRelevantParameters = parameters.Where(parameter => parameter.IsMostRelevant).ToList();
            if (mostRelevantParameters.Count > 0)
            {
                return mostRelevantParameters;
            }

            return base.GetMostRelevantParameters(parameters, count);
        }

        private static IEnumerable<ParameterViewModel> ParseParameters(IList<Parameter> parameters, ParameterGrouping grouping)
        {
            if (parameters == null)
            {
                yield break;
            }

            // Without a "Most Relevant" group, no parameter is flagged, so the base selection is
            // used.
            if (!grouping.Groups.TryGetValue(MostRelevantGroup, out IList<string> mostRelevantNames))
            {
                mostRelevantNames = new List<string>();
            }

            foreach (Parameter parameter in parameters)
            {
                bool mostRelevant = mostRelevantNames.Contains(parameter.Name);
                yield return new ParameterViewModel(parameter.Name, parameter.Value)
                {
                    IsMostRelevant = mostRelevant
                };
            }
        }

        private void OnSupplierLinkParametersChanged(SupplierLinkParametersChangedMessage message)
        {
            // If the provider returns null, DynamicParameters is set to null.
            DynamicParameters = message.Provider.GetParameters()?.ToList(); // new instances of list items is needed to trigger DataPresenter to update parameters by dragging entire group
        }
    }
}
