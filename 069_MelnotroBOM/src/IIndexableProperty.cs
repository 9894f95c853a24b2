/*
 * Read-write indexer contract, contravariant in the index type.
 */
namespace Melnotro.BOM
{
    public interface IIndexableProperty<in TIndex, TValue>
    {
        TValue this[TIndex index] { get; set; }
    }
}
