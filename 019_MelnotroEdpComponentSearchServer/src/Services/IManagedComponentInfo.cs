/*
 * Declares a single read-only IsOnline flag for implementing types.
 */
namespace Melnotro.Edp.ComponentSearch.ServerWrapper.Services
{
    public interface IManagedComponentInfo
    {
        bool IsOnline { get; }
    }
}
