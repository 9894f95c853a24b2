namespace Melnotro.BOM.Proxy
{
    /// <summary>A document that owns a BOM manager and hands it out to scripts.</summary>
    public interface IProxyBomManagerOwner
    {
        IProxyBomManager GetBomManager();
    }
}
