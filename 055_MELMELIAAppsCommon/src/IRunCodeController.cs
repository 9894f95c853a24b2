/*
 * Registers ICheckOKToRunCodeView views and decides from dirtiness whether code may run.
 */
namespace MELMELIA.AppsCommon
{
    public interface IRunCodeController
    {
        void AddCheckOKToRunCodeView(ICheckOKToRunCodeView view);
        void RemoveCheckOKToRunCodeView(ICheckOKToRunCodeView view);
        bool CanRunCode(ProjectDirtiness dirtiness, out bool anyChangeMade);
    }
}
