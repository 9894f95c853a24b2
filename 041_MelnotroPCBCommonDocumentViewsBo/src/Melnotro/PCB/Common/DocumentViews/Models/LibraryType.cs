/*
 * Two library kinds; Internal comes first, so it is the default value.
 */
namespace Melnotro.PCB.Common.DocumentViews.Models
{
    public enum LibraryType
    {
        Internal,
        External
    }
}
