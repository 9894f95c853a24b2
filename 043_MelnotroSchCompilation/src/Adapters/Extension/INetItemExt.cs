/*
 * Declares one read-write string property holding a text id for a net item.
 */
namespace Melnotro.Sch.Compilation.Adapters.Extension
{
    public interface INetItemExt
    {
        string TextId { get; set; }
    }
}
