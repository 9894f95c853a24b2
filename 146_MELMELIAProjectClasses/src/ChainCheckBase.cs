/*
 * Is the base for chain checks. It holds the chain description and collects errors and warnings
 * into an observable collection that observers attach to. Its display helpers hide the chain name
 * and pinmap index when exactly one tap is defined.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MELMELIA.Common;
using MELMELIA.Errors;
using MELMELIA.NetClasses;

namespace MELMELIA.ProjectClasses
{
    public abstract class ChainCheckBase : ICheck, IErrorAndWarningObservable
    {
        protected readonly IChainDescription m_chain;
        public abstract bool Check();

        /// <summary>
        /// Counts true entries in TapsDefined. Two defined taps make this false.
        /// </summary>
        private bool OnlyOneChainDefined => m_chain.TapsDefined.Count(i => i) == 1;

        protected readonly ObservableErrorsAndWarnings m_errorsAndWarnings = new ObservableErrorsAndWarnings();
        protected static readonly OptionalErrorArgument m_optionalChainArgument = new OptionalErrorArgument(" on chain '", "'");

        public IEnumerable<ExtraChainInfo> ChainNames { get; set; } = Enumerable.Empty<ExtraChainInfo>();
        
        protected ChainCheckBase(IChainDescription chain)
        {
            m_chain = chain;
        }

        protected string GetChainNameToDisplay(int index)
        {
            // Gives null when no ExtraChainInfo has the index.
            return OnlyOneChainDefined ? null : ChainNames.FirstOrDefault(c => c.Index == index)?.Name;
        }

        protected string GetPinmapIndexToDisplay(int index)
        {
            // Indices are shown 1-based: index 0 displays as "1".
            return OnlyOneChainDefined ? null : (index + 1).ToString();
        }

        protected virtual void AddError(Error e)
        {
            m_errorsAndWarnings.Add(e);
        }

        protected void AddWarning(Warning w)
        {
            m_errorsAndWarnings.Add(w);
        }

        protected void ClearAllErrorsAndWarnings()
        {
            m_errorsAndWarnings.ClearAll();
        }

        public virtual void ClearCheck()
        {
            ClearAllErrorsAndWarnings();
        }

        public bool Attach(IErrorAndWarningObserver observer)
        {
            return m_errorsAndWarnings.Attach(observer);
        }
    }
}
