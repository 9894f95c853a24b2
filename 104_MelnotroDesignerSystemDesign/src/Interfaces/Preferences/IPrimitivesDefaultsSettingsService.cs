/*
 * Looks up designator pattern strings, one method keyed by logical object kind and the other by
 * connection type.
 */
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation;
using RT_SystemDesign.ECO;

namespace Melnotro.Designer.SystemDesign.Interfaces.Preferences
{
    public interface IPrimitivesDefaultsSettingsService
    {
        string GetDesignatorPattern ( LogicalObjectKind logicalObjectKind );
        string GetConnectionDesignatorPattern ( TSdConnectionType connectionType );
    }
}
