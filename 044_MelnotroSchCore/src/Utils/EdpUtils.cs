/*
 * Returns the library interface. If the first lookup is null, it starts the "LibraryInterface"
 * server on the main context when that server isn't loaded, then looks again; the result can still
 * be null.
 */
using RT_LibraryInterface;

namespace Melnotro.Sch.Core.Utils
{
    public static class EdpUtils
    {
        public static ILibraryInterface GetLibraryInterface()
        {
            var libIntf = EDP.Utils.GetLibraryInterface();
            if (libIntf == null)
            {
                Base.Utils.ContextSwitcher.MainContextSync(() =>
                {
                    if (DXP.GlobalVars.Client.GetServerModuleByName("LibraryInterface") == null)
                    {
                        DXP.GlobalVars.Client.StartServer("LibraryInterface");
                    }
                });
                libIntf = EDP.Utils.GetLibraryInterface();
            }
            return libIntf;
        }
    }
}
