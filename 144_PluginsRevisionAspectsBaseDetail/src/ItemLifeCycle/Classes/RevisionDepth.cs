/*
 * Revision depth levels one to three, each with an explicit value equal to its level.
 */
namespace Plugins.RevisionAspects.BaseDetails.Wpf.ItemLifeCycle.Classes
{
    /// <summary>
    /// Defines the RevisionDepth.
    /// </summary>
    public enum RevisionDepth
    {
        RevisionDepthOne = 0x00000001,
        RevisionDepthTwo = 0x00000002,
        RevisionDepthThree = 0x00000003
    }
}
