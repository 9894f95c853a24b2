using System.Collections.Generic;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation
{
    /// <summary>
    /// Represents object that can provide Linked Property properties.
    /// </summary>
    public interface ILinkedPropertyProvider
    {
        /// <summary>
        /// Settings for each linked property that the object exposes.
        /// </summary>
        IEnumerable<PropertySettings> GetPropertiesSettings();
    }
}
