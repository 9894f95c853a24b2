/*
 * Declares an equivalence test between an object and another T.
 */
namespace Melnotro.Sch.SignalCreator.Model
{
    public interface IEquivalence<T>
    {
        bool IsEquivalentTo(T other);
    }
}
