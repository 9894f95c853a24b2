// Stand-in for the Lordalia add-in type library: the interfaces the design editor calls on an add-in and its commands.
namespace Lordalia.StdAddin2
{
    /// <summary>An add-in: the editor connects it with its application object and disconnects it on exit.</summary>
    public interface IZDG_AddinStd2
    {
        string Name { get; }
        string Description { get; }
        bool OnConnection(object pAppObject, bool bFirstTime, int dwCookie);
        void OnDisconnection(bool bLastTime);
    }

    /// <summary>A command an add-in registers; the editor runs it with the menu state.</summary>
    public interface IZDG_AddinCommand
    {
        int DoCommand(int state);
        void OnQueryHelpInfo(ref string pHelpFilenmae, ref int plHelpContextID);
    }
}
