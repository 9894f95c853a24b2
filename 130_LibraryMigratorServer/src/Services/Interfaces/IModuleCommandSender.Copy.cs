namespace LibraryMigrator.Server.Services.Interfaces
{
    /// <summary>
    /// Forwards a command and its string parameters to a function in another module, so callers
    /// need no direct reference to it.
    /// </summary>
    public interface IModuleCommandSender
    {
        /// <summary>
        /// This service calls any function implemented in another module and passes string parameter to it.
        /// 
        /// How to use:
        /// 1) add reference to module called.
        /// 2) add using directive to module where this interface is implemented allowing you to reference fully qualified type of
        /// interface in intefrace implementation.
        /// 3) add interface implementation and use fully qualified type name as interface type.
        /// 4) evaluate DXP.CommandLine in interface implementation as usual to call function in another module.
        /// </summary>
        void Send(string moduleCommand, string parameters);
    }
}
