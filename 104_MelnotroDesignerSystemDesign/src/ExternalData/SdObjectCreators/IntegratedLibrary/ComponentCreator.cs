/*
 * Creates components from integrated library entries by handing a loader to the schematic
 * component creator. The library component is loaded inside that call and released after use,
 * since the release flag is true. Either overload returns null when the loader yields nothing.
 */
using RT_Library;
using System;
using Melnotro.Designer.SystemDesign.External.IntegratedLibrary;
using Melnotro.Designer.SystemDesign.LogicalObjects.Helpers;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Components;
using Melnotro.Designer.SystemDesign.ExternalData.SdObjectCreators.Sch;

namespace Melnotro.Designer.SystemDesign.ExternalData.SdObjectCreators.IntegratedLibrary
{
    internal static class ComponentCreator
    {
        internal static Component CreateComponent(string parameters, Func<int> getId = null)
        {
            return SdObjectCreators.Sch.ComponentCreator.CreateComponent(() => IntegratedLibraryHelper.LoadComponent(parameters), true, getId);
        }

        internal static Component CreateComponent(TLibIdentifierKind libIdentifierKind, string libIdentifier, string designItemId, Func<int> getId = null)
        {
            return SdObjectCreators.Sch.ComponentCreator.CreateComponent(() =>
                IntegratedLibraryHelper.LoadComponent(libIdentifierKind, libIdentifier, designItemId), true, getId);
        }
    }
}
