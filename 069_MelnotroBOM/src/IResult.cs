/*
 * Result contracts for a single operation: a plain success-or-error form and a typed form that
 * also carries data. The SuppressMessage attributes silence the analyzer rule about identifiers
 * that match keywords.
 */
using System;

namespace Melnotro.BOM
{
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords")]
    public interface IResult
    {
        bool Success { get; }
        Exception Error { get; }
    }

    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords")]
    public interface IResult<out T>
    {
        bool Success { get; }
        /// <summary><c>null</c> if Success is true</summary>
        Exception Error { get; }
        /// <summary><c>default(T)</c> if Success is false</summary>
        T Data { get; }
    }
}
