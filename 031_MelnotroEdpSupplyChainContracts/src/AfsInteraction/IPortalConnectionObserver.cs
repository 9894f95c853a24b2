/*
 * A callback contract that is told when the portal address changes or when the connection to the
 * portal goes up or down.
 */
namespace Melnotro.Edp.SupplyChain.Contracts.AfsInteraction
{
    public interface IPortalConnectionObserver
    {
        void OnPortalAddressUpdated(string address);
        void OnPortalConnectionUpdated(bool isConnected);
    }
}
