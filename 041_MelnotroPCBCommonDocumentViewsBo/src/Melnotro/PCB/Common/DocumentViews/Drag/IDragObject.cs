/*
 * Wraps one dragged item and exposes its payload value of type T.
 */
namespace Melnotro.PCB.Common.DocumentViews.Drag
{
    public interface IDragObject<T>
    {
        T Value { get; }
    }
}
