/*
 * Alignment reference kinds: by edge or by center.
 */
namespace Melnotro.Designer.SystemDesign.Interfaces.Editing
{
    public enum AlignmentType
    {
        Edge,
        Center
    }
}
