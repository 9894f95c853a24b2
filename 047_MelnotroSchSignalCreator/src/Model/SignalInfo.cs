using System.Collections.Generic;

namespace Melnotro.Sch.SignalCreator.Model
{
    /// <summary>
    /// The signal kind is reported by the context subclass: normal, sub, wide, bus or harness.
    /// </summary>
    public enum SignalType
    {
        eNormal,
        eSub,
        eWide,
        eBus,
        eHarness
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
        /// Constructing a signal binds the context to it, so each context can back only one signal.
        /// Passing a context that is already bound throws.
        /// </summary>
        protected SignalInfo(Layer3Id id, SignalFullNameInfo fullNameInfo, SignalContext context)
        {
            Id = id;
            FullNameInfo = fullNameInfo;
            Context = context;
            context.SetSignal(this);
        }
        
        public SignalType GetSignalType() => Context.GetSignalType();

        public IReadOnlyList<PinInfo> GetPins(bool withDuplicates = false) => Context.GetPins(withDuplicates);
        
        public void AddPin(PinInfo newPin) => Context.AddPin(newPin);

        public void AddObjects(IEnumerable<ObjectInfo> newObjects) => Context.AddObjects(newObjects);

        public void SortPins() => Context.SortPins();
        
        public void SortObjects() => Context.SortObjects();
    }
}
