/*
 * Holds one value of type T in a settable property.
 */
namespace Melnotro.Vcs.Git.Contracts.Models
{
    public class CacheItemWrapper<T>
    {
        public CacheItemWrapper(T value)
        {
            Value = value;
        }

        public T Value { get; set; }
    }
}
