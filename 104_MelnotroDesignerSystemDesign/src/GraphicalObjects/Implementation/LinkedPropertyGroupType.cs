/*
 * Linked property group kinds, stored as a byte: designator, parameters, other.
 */
namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation
{
    public enum LinkedPropertyGroupType:byte
    {
        Designator,
        Parameters,
        Other
    }
}
