/*
 * Sends a named command with its parameter string to a host module; ModuleCommandSender passes
 * both straight to DXP.Utils.
 */
namespace LibraryMigrator.Server.Services.Interfaces
{
    public interface IModuleCommandSender
    {
        #region Public methods

        void Send(string moduleCommand, string parameters);

        #endregion Public methods
    }
}
