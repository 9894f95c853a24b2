/*
 * Sends a module command and its parameter string through
 * DXP.Utils.MessageRouterSendCommandToModule, with no checks and no result.
 */
using DXP;
using LibraryMigrator.Server.Services.Interfaces;

namespace LibraryMigrator.Server.Services
{
    class ModuleCommandSender : IModuleCommandSender
    {
        #region Public methods

        public void Send(string moduleCommand, string parameters)
        {
            DXP.Utils.MessageRouterSendCommandToModule(moduleCommand, parameters);
        }
        #endregion Public methods
    }
}
