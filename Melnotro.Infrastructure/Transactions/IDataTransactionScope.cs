using System;
using System.Collections.Generic;

namespace Melnotro.Infrastructure.Transactions
{
    /// <summary>
    /// A transaction over the data of a data source. Changes made while it is open are kept when
    /// it is completed and disposed, and undone when it is disposed without being completed.
    /// </summary>
    public interface IDataTransactionScope : IDisposable
    {
        /// <summary>The object given when the scope was begun.</summary>
        object Context { get; }
        bool IsOuter { get; }
        bool IsCompleted { get; }
        bool IsRolledback { get; }
        /// <summary>The changes of the scope are being undone.</summary>
        bool IsRollingBack { get; }
        /// <summary>The scope redoes an undone step.</summary>
        bool IsReversibleApplyOperation { get; }
        /// <summary>The scope undoes a step.</summary>
        bool IsReversibleRevertOperation { get; }
        /// <summary>Values that the code of the scope passes along.</summary>
        IDictionary<object, object> Items { get; }
        IDataTransactionScope GetOuterScope();
        void Complete();
    }
}
