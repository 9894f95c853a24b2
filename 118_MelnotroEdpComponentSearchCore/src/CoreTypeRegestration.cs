/*
 * Fills a container builder by passing it first to the client-side registration and then to the
 * server-side registration.
 */
namespace Melnotro.Edp.ComponentSearch.Core
{
    using Melnotro.Edp.ComponentSearch.Interfaces;
    using ClientWrapper;
    using ServerWrapper;
    public sealed class CoreTypeRegestration
    {
        public void Register(IContainerBuilder builder)
        {
            new ClientTypeRegestration().Register(builder);
            new ServerTypeRegestration().Register(builder);
        }
    }
}
