/*
 * Lists the kinds a comment thread can have as distinct integer codes 0 through 9. ctkUnknown is
 * 0, which is an unset field's default.
 */
namespace Rt_Comments.Interfaces
{
    public enum TCommentThreadKind
    {
        ctkUnknown = 0,
        ctkPoint = 1,
        ctkArea = 2,
        ctkObject = 3,
        // Names the callers use for these members.
        CTKT_Component = 4,
        CTKT_Wire = 5,
        ctkDesign = 6,
        ctkObjectSchematic = 7,
        ctkText = 8,
        eThreadKind_Graphical = 9,
    };
}
