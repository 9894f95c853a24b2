/*
 * Result shapes that pair a success flag with an exception; the generic form also carries data.
 */
using System;

namespace Melnotro.Edp.SupplyChain.Contracts.Dto
{
    public interface IResult
    {
        bool Success { get; }
        Exception Error { get; }
    }

    /// <summary>
    /// T is declared out (covariant), so an IResult&lt;Derived&gt; can be used wherever an
    /// IResult&lt;Base&gt; is expected.
    /// </summary>
    public interface IResult<out T>
    {
        bool Success { get; }
        Exception Error { get; }
        T Data { get; }
    }
}
