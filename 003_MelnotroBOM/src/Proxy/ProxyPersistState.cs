/*
 * Takes a snapshot of an options object's state when constructed, so Restore can later put that
 * snapshot back.
 */
namespace Melnotro.BOM.Proxy
{
    internal class ProxyPersistState : IProxyPersistState
    {
        private readonly IPersistState persistState;
        private readonly object state;

        public ProxyPersistState(IPersistState persistState)
        {
            this.persistState = persistState;
            this.state = persistState.GetState();
        }

        /// <summary>
        /// Each call restores the same snapshot taken in the constructor.
        /// </summary>
        public void Restore() => this.persistState.RestoreState(this.state);
    }
}
