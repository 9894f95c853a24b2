/*
 * Kinds of group host message: a group added, removed or changed.
 */
namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Behaviours.Messages
{
    public enum GroupHostMessageType
    {
        GroupAdded,
        GroupRemoved,
        GroupChanged
    }
}
