/*
 * Turns an aspect identifier into a ready-to-show WPF aspect, or null if the identifier is not
 * recognised. Each known identifier gets its own view model, then its view built around that view
 * model. Both are wrapped in a RevisionAspectAdapter, and the adapter is tagged with the
 * identifier before it is returned. All cases except the item life cycle one first pass the view
 * model to the shared ComponentCompositionService so its imports are filled before the view
 * receives it.
 */
namespace VaultExplorer.Plugins
{
    using System.Runtime.InteropServices;
    using DXP;
    using VaultExplorer.Common.Interfaces.Services;

    [ClassInterface(ClassInterfaceType.None)]
    public class RevisionAspectFactory : IAspectEntry
    {
        /// <summary>
        /// Identifiers are matched by exact, case-sensitive string equality against the upper-case
        /// literals below, so a lower-case copy of a known identifier, or a null identifier, falls
        /// through to the default branch and yields null.
        /// </summary>
        public object CreateAspect(IClient client, string aspectGUID)
        {
            // Never reassigned, so every adapter built here receives true as its third constructor
            // argument.
            var result = true;

            switch (aspectGUID)
            {
                case "C5F55F1D-BFB9-40D3-A1AB-9C362152BDA4":
                    var whereUsedViewModel = new global::Plugins.RevisionAspects.BaseDetails.Wpf.WhereUsed.WhereUsedViewModel();
                    // Imports are satisfied before the view and adapter are created, so both
                    // receive a view model that is already composed.
                    ComponentCompositionService.Instance.SatisfyImportsOnce(whereUsedViewModel);
                    var whereUsedForm =
                        new VaultExplorer.Common.Wpf.RevisionAspectAdapter(
                            new global::Plugins.RevisionAspects.BaseDetails.Wpf.WhereUsed.WhereUsedView(
                                whereUsedViewModel), whereUsedViewModel, result);
                    whereUsedForm.SetAspectName(aspectGUID);
                    return whereUsedForm;
                // Two identifiers share the Children view; each adapter still records its own
                // identifier through SetAspectName, so the two aspects stay distinguishable.
                case "B20A693E-B4D6-4961-BE31-162BE2B8A776":
                case "7628CEA2-DA66-4DA3-B6F3-412C64EB400C":
                    var childrenViewModel = new global::Plugins.RevisionAspects.BaseDetails.Wpf.Children.ChildrenViewModel();
                    ComponentCompositionService.Instance.SatisfyImportsOnce(childrenViewModel);
                    var childrenForm =
                        new VaultExplorer.Common.Wpf.RevisionAspectAdapter(
                            new global::Plugins.RevisionAspects.BaseDetails.Wpf.Children.ChildrenView(
                                childrenViewModel), childrenViewModel, result);
                    childrenForm.SetAspectName(aspectGUID);
                    return childrenForm;
                // Unlike the other cases, this view model is not passed through the composition
                // service.
                case "B7853954-5A76-40A1-A555-A89FFC228889":
                    var releasedItemViewModel = new global::Plugins.RevisionAspects.BaseDetails.Wpf.ItemLifeCycle.ItemLifeCycleViewModel();
                    var releasedItemForm =
                        new VaultExplorer.Common.Wpf.RevisionAspectAdapter(
                            new global::Plugins.RevisionAspects.BaseDetails.Wpf.ItemLifeCycle.ItemLifeCycleView(
                                releasedItemViewModel), releasedItemViewModel, result);

                    // The adapter only exists once it has been constructed, so it can be set as
                    // the released item's broadcaster only after that.
                    releasedItemViewModel.ReleasedItem.Broadcaster = releasedItemForm;
                    releasedItemForm.SetAspectName(aspectGUID);
                    return releasedItemForm;
                case "3AC5BB8C-26B5-4A5E-A6F5-217DD9BF9980":
                    var originViewModel = new global::Plugins.RevisionAspects.BaseDetails.Wpf.Origin.OriginViewModel();
                    
                    ComponentCompositionService.Instance.SatisfyImportsOnce(originViewModel);

                    var originForm =
                        new VaultExplorer.Common.Wpf.RevisionAspectAdapter(
                            new global::Plugins.RevisionAspects.BaseDetails.Wpf.Origin.OriginView(
                                originViewModel), originViewModel, result);

                    originForm.SetAspectName(aspectGUID);
                    return originForm;
                case "6747EF01-0CA5-4742-991E-80228F328FB2":
                    var parameterViewModel = new global::Plugins.RevisionAspects.BaseDetails.Wpf.Parameter.ParameterViewModel();

                    ComponentCompositionService.Instance.SatisfyImportsOnce(parameterViewModel);

                    var parameterForm =
                        new VaultExplorer.Common.Wpf.RevisionAspectAdapter(
                            new global::Plugins.RevisionAspects.BaseDetails.Wpf.Parameter.ParameterView(
                                parameterViewModel), parameterViewModel, result);

                    parameterForm.SetAspectName(aspectGUID);
                    return parameterForm;
                // Any identifier not listed above, including null, gives no aspect.
                default:
                    return null;
            }
        }
    }
}
