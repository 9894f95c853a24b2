/*
 * Defines the kinds and ranges of signals and the abstract base every signal derives from. A
 * signal keeps its id, full name and hidden flag itself and delegates pins, objects, sorting and
 * its type to the SignalContext given to its constructor. The constructor attaches the signal to
 * that context, so each context serves one signal.
 */
using System.Collections.Generic;
using System.Linq;

namespace Melnotro.Sch.SignalCreator.Model
{
    public enum SignalType
    {
        eNormal,
        eSub,
        eWide,
        eBus,
        eHarness,
        // Names the callers use for these members.
        Net = eNormal,
        Global = eNormal,
        SubNet = eSub,
        WideNet = eWide,
        LogicalWideNet = eWide,
        Bus = eBus,
        Harness = eHarness,
        // A plain wire of one sheet; the creators make no signal of this kind.
        Wire,
    }

    public enum SignalRange
    {
        eGlobal,
        eLocal
    }

    public abstract class SignalInfo
    {
        public Layer3Id Id { get; }
        
        public abstract SignalRange GetRange();

        public SignalFullNameInfo FullNameInfo { get; }
        
        public SignalContext Context { get; }

        public bool IsHidden { get; set; }

        public IReadOnlyList<ObjectInfo> Objects => Context.Objects;

        /// <summary>
        /// Attaching happens in the base constructor, before any subclass constructor body runs; a
        /// context already attached elsewhere makes it throw InvalidOperationException.
        /// </summary>
        protected SignalInfo(Layer3Id id, SignalFullNameInfo fullNameInfo, SignalContext context)
        {
            Id = id;
            FullNameInfo = fullNameInfo;
            Context = context;
            context.SetSignal(this);
        }
        
        /// <summary>
        /// The type comes from the context, so a SubSignalContext makes this report eSub and a
        /// WideSignalContext eWide.
        /// </summary>
        public SignalType GetSignalType() => Context.GetSignalType();

        public IReadOnlyList<PinInfo> GetPins(bool withDuplicates = false) => Context.GetPins(withDuplicates);
        
        public void AddPin(PinInfo newPin) => Context.AddPin(newPin);

        public void AddObjects(IEnumerable<ObjectInfo> newObjects) => Context.AddObjects(newObjects);

        public void SortPins() => Context.SortPins();
        
        public void SortObjects() => Context.SortObjects();

        /// <summary>The objects of the signal other than pins.</summary>
        public int GetCountOfNonPinObjects() => Objects.Count(objectInfo => !(objectInfo.Value is Melnotro.Sch.Core.Design.PinBase));
    }
}
