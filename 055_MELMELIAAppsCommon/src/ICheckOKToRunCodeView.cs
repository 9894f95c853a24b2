/*
 * A view checks whether code may run given dirtiness; changeMade reports edits.
 */
namespace MELMELIA.AppsCommon
{
    public interface ICheckOKToRunCodeView
    {
        bool CheckOkToRunCode(ProjectDirtiness dirtiness, out bool changeMade);
    }
}
