/*
 * Separates module entry components into the two kinds, parts and pins.
 */
namespace Melnotro.Designer.SystemDesign.UI.Models.SplitEntries
{
    public enum ModuleEntryComponentType
    {
        Part,
        Pin
    }
}
