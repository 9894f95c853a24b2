/*
 * Signal with global range that keeps the local signals attached to it. The shorter constructor
 * supplies a plain SignalContext. AddLocalSignal and AddLocalSignals append in call order without
 * removing duplicates, and LocalSignals exposes the list read-only.
 */
using System.Collections.Generic;

namespace Melnotro.Sch.SignalCreator.Model
{
    [System.Diagnostics.DebuggerDisplay("{FullNameInfo.FullName}")]
    public class GlobalSignalInfo : SignalInfo
    {
        public IReadOnlyList<LocalSignalInfo> LocalSignals => localSignals;

        public GlobalSignalInfo(Layer3Id id, SignalFullNameInfo fullNameInfo)
            :this(id, fullNameInfo, new SignalContext())
        {
        }

        /// <summary>
        /// Filled only through the two Add methods; entries are never removed here.
        /// </summary>
        private readonly List<LocalSignalInfo> localSignals = new();
        public GlobalSignalInfo(Layer3Id id, SignalFullNameInfo fullNameInfo, SignalContext context)
            :base(id, fullNameInfo, context)
        {
        }
        
        public override SignalRange GetRange() => SignalRange.eGlobal;

        public void AddLocalSignal(LocalSignalInfo newLocalSignal)
        {
            localSignals.Add(newLocalSignal);
        }
        
        public void AddLocalSignals(IEnumerable<LocalSignalInfo> newLocalSignals)
        {
            localSignals.AddRange(newLocalSignals);
        }
    }
}
