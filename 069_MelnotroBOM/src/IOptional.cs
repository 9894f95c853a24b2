/*
 * Value that may be absent; check HasValue before reading Value.
 */
namespace Melnotro.BOM
{
    public interface IOptional<out T>
    {
        bool HasValue { get; }
        T Value { get; }
    }
}
