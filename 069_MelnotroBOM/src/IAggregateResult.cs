/*
 * Result contracts for batch operations that collect many exceptions instead of a single error.
 * The update variant also reports whether any items changed.
 */
using System;
using System.Collections.Generic;

namespace Melnotro.BOM
{
    public interface IAggregateResult
    {
        bool Success { get; }
        IEnumerable<Exception> Errors { get; }

        void AddError(Exception error);
        void AddErrors(IEnumerable<Exception> errors);
        void ClearErrors();
        void ClearDuplicatedErrors();
    }


    // may contain errors so check Success
    public interface IAggregateUpdateResult : IAggregateResult
    {
        bool ItemsChanged { get; }
    }
}
