/*
 * Creates a component from an integrated library item found through the library interface. The
 * component is tagged with the item id, the source library's file name and the database table
 * name.
 */
using RT_Library;
using System;
using Melnotro.Designer.SystemDesign.External.IntegratedLibrary;
using Melnotro.Designer.SystemDesign.LogicalObjects.Helpers;
using Melnotro.Designer.SystemDesign.External.LibraryInterface;
using Melnotro.Designer.SystemDesign.Helpers;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Components;
using Melnotro.Designer.SystemDesign.ExternalData.SdObjectCreators.IntegratedLibrary;

namespace Melnotro.Designer.SystemDesign.ExternalData.SdObjectCreators.LibraryInterface
{
    internal static class ComponentCreator
    {
        internal static Component CreateComponent(string libraryIdentifier, string designItemId, Func<int> getId = null)
        {
            if (getId == null) getId = () => 0;

            var li = LibraryInterfaceHelper.GetLibraryInterface();
            // Null is returned when no library interface is available or when the item is not
            // found, so callers must handle null.
            if (li == null) return null;

            string libSourcePath;
            string dbtableName;
            var isFound = li.FindLibraryInformation(TLibIdentifierKind.eLibIdentifierKindIntegratedLibrary,
                libraryIdentifier, designItemId,
                out libSourcePath, out dbtableName);
            if (!isFound) return null;

            // The load uses the same identifier kind and ids as the lookup. The lookup's out
            // values feed only the parameters below.
            var component = IntegratedLibrary.ComponentCreator.CreateComponent(
                TLibIdentifierKind.eLibIdentifierKindIntegratedLibrary, 
                libraryIdentifier, designItemId, getId);
            // The loaded component can still be null; then no parameters are added and null is
            // returned.
            if (component != null)
            {
                ParametrizedObjectHelper.AddParameter(component, "DesignItemId", designItemId, getId);
                ParametrizedObjectHelper.AddParameter(component, "SourceLibraryName", PathHelper.GetFileName(libSourcePath), getId);
                ParametrizedObjectHelper.AddParameter(component, "DatabaseTableName", dbtableName, getId);
            }

            return component;
        }
    }
}
