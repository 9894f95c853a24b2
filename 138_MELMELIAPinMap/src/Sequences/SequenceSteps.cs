using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using MELMELIA.Common;
using MELMELIA.Errors;
using MELMELIA.Preamble;
using ProtoBuf;

namespace MELMELIA.PinMap.Sequences
{
    /// <summary>
    /// One step of a test-reset <see cref="Sequence"/>: resolved against the pin mapping after
    /// parsing, written back to the pinmap file, and run through an <see cref="ISequenceRunner"/>.
    /// </summary>
    [ProtoContract]
    [ProtoInclude(100, typeof(SequenceNamed))]
    [ProtoInclude(101, typeof(SequenceSet))]
    [ProtoInclude(102, typeof(SequenceSleep))]
    [ProtoInclude(103, typeof(SequenceTmsReset))]
    [ProtoInclude(104, typeof(SequenceXJEase))]
    [ProtoInclude(105, typeof(SequenceValidateSubchain))]
    [ProtoInclude(106, typeof(SequenceSelectSubchain))]
    [ProtoInclude(107, typeof(SequenceProfile))]
    [ProtoInclude(108, typeof(SequenceSafeBitstream))]
    public interface ISequenceStep
    {
        Error Resolve(PinMapping pinmapping);
        void Write(WriteContext writer);
        ISequenceStep Clone();
        void Run(ISequenceRunner runner);

        /// <summary>True if running the step may leave the pins in another state.</summary>
        bool CanChangePins { get; }
    }

    /// <summary>Carries out the steps of a test-reset sequence on the hardware.</summary>
    public interface ISequenceRunner
    {
        SequenceCollection Sequences { get; }
        Stack<string> CallStackList { get; }
        IDisposable Initialise();
        void SetPins(IEnumerable<SetStep> steps);
        void Sleep(uint ms);
        void TmsReset();
        void XJEaseFunction(SequenceXJEase xjeaseFunction);
        void SetExternalHardwarePins(IEnumerable<SetStep> steps);
        void UpdateTrstConstants(IEnumerable<SetStep> steps);
        void ResetProfile(SequenceProfile profileSequence);
        void SelectSubchain(string subchain);
        void ValidateSubchain();
        void SafeBitstream();
        void TryAbort();
    }

    /// <summary>Drives one pin to a value.</summary>
    [ProtoContract(SkipConstructor = true, AsReferenceDefault = true)]
    public class SetStep : IPreambleItem
    {
        [ProtoMember(1)]
        public SetStepPin Pin { get; private set; }

        [ProtoMember(2)]
        public DriveValue Value { get; set; }

        public FileLocation Location { get; set; }

        public SetStep(SetStepPin pin)
        {
            Pin = pin;
        }

        public SetStep(SetStepPin pin, DriveValue value)
        {
            Pin = pin;
            Value = value;
        }

        public SetStep Clone() => new SetStep(new SetStepPin(Pin), Value) { Location = Location };

        /// <summary>The pinmap form: the pin's name, ":=" and 1, 0 or I.</summary>
        public string Format() => FormatPin(Pin) + " := " + (Value == DriveValue.High ? "1" : Value == DriveValue.Low ? "0" : "I");

        internal static string FormatPin(SetStepPin pin) =>
            pin.Usage == PinUsage.PIO ? pin.PioPinName : pin.Usage.GetPreambleText();

        public bool Equals(SetStep other) => other != null && Pin.Equals(other.Pin) && Value == other.Value;

        public override bool Equals(object obj) => Equals(obj as SetStep);

        public override int GetHashCode() => HashCode.Combine(Pin, Value);

        public override string ToString() => Format();
    }

    /// <summary>Sets several pins at once (one vector): "SET a := 1, b := 0;".</summary>
    [ProtoContract(SkipConstructor = true, AsReferenceDefault = true, IgnoreListHandling = true)]
    public class SequenceSet : ISequenceStep, IEnumerable<SetStep>, IPreambleItem
    {
        [ProtoMember(1, AsReference = true)]
        private readonly List<SetStep> m_steps = new List<SetStep>();

        public FileLocation Location { get; set; }

        public ReadOnlyCollection<SetStep> Steps => m_steps.AsReadOnly();

        public void AddStep(SetStep step) => m_steps.Add(step);

        public void AddSteps(IEnumerable<SetStep> steps) => m_steps.AddRange(steps);

        public void RemoveStep(SetStep step) => m_steps.Remove(step);

        public void RemoveStep(int index) => m_steps.RemoveAt(index);

        /// <summary>Gives the PIO (or external) pin <paramref name="oldName"/> its new name.</summary>
        public void RenamePin(string oldName, string newName)
        {
            foreach (var step in m_steps.Where(s => s.Pin.Usage == PinUsage.PIO && s.Pin.PioPinName == oldName))
            {
                step.Pin.PioPinName = newName;
            }
        }

        /// <summary>
        /// Named pins must be PIO pins or external hardware pins of the mapping; the latter are
        /// marked external. The first unknown name is returned as an error.
        /// </summary>
        public Error Resolve(PinMapping pinmapping)
        {
            Error error = null;
            foreach (var step in m_steps.Where(s => s.Pin.Usage == PinUsage.PIO))
            {
                var name = step.Pin.PioPinName;
                if (pinmapping.ExternalPins.ContainsKey(name))
                {
                    step.Pin.IsExternal = true;
                }
                else if (pinmapping.PioPins.ContainsKey(name))
                {
                    step.Pin.IsExternal = false;
                }
                else if (error == null)
                {
                    error = new Error(step.Location, $"Pin {name} is not a PIO pin or external hardware pin.") { Screens = new[] { ScreenId.PinMap } };
                }
            }
            return error;
        }

        public void Write(WriteContext writer) => writer.WriteLine("SET " + string.Join(", ", m_steps.Select(s => s.Format())) + ";");

        public ISequenceStep Clone()
        {
            var clone = new SequenceSet { Location = Location };
            clone.AddSteps(m_steps.Select(s => s.Clone()));
            return clone;
        }

        /// <summary>XJLink pins are set in one vector, then external hardware pins, then TRST constants are updated.</summary>
        public void Run(ISequenceRunner runner)
        {
            var xjlinkSteps = m_steps.Where(s => !s.Pin.IsExternal).ToList();
            if (xjlinkSteps.Count > 0)
            {
                runner.SetPins(xjlinkSteps);
            }
            if (m_steps.Any(s => s.Pin.IsExternal))
            {
                runner.SetExternalHardwarePins(m_steps);
            }
            runner.UpdateTrstConstants(m_steps);
        }

        public bool CanChangePins => true;

        public bool Equals(SequenceSet other) => other != null && m_steps.SequenceEqual(other.m_steps);

        public override bool Equals(object obj) => Equals(obj as SequenceSet);

        public override int GetHashCode()
        {
            var hash = new HashCode();
            foreach (var step in m_steps)
                hash.Add(step);
            return hash.ToHashCode();
        }

        public IEnumerator<SetStep> GetEnumerator() => m_steps.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        public override string ToString() => "SET " + string.Join(", ", m_steps.Select(s => s.Format()));
    }

    /// <summary>Waits <see cref="Time"/> milliseconds.</summary>
    [ProtoContract(SkipConstructor = true, ImplicitFields = ImplicitFields.AllFields, AsReferenceDefault = true)]
    public class SequenceSleep : ISequenceStep, IPreambleItem
    {
        public uint Time { get; set; }

        public FileLocation Location { get; set; }

        public SequenceSleep(uint time)
        {
            Time = time;
        }

        public Error Resolve(PinMapping pinmapping) => null;
        public void Write(WriteContext writer) => writer.WriteLine($"SLEEP({Time});");
        public ISequenceStep Clone() => new SequenceSleep(Time);
        public void Run(ISequenceRunner runner) => runner.Sleep(Time);
        public bool CanChangePins => false;
        public override bool Equals(object obj) => obj is SequenceSleep other && other.Time == Time;
        public override int GetHashCode() => Time.GetHashCode();
        public override string ToString() => $"SLEEP({Time})";
    }

    /// <summary>Moves the TAP controllers to Test-Logic-Reset with TMS held high.</summary>
    [ProtoContract(SkipConstructor = true, ImplicitFields = ImplicitFields.AllFields, AsReferenceDefault = true)]
    public class SequenceTmsReset : ISequenceStep, IPreambleItem
    {
        public FileLocation Location { get; set; }

        public Error Resolve(PinMapping pinmapping) => null;
        public void Write(WriteContext writer) => writer.WriteLine("TMS_RESET;");
        public ISequenceStep Clone() => new SequenceTmsReset();
        public void Run(ISequenceRunner runner) => runner.TmsReset();
        public bool CanChangePins => true;
        public override bool Equals(object obj) => obj is SequenceTmsReset;
        public override int GetHashCode() => 2;
        public override string ToString() => "TMS_RESET";
    }

    /// <summary>Calls the XJEase function <see cref="Function"/> ("CALL name;").</summary>
    [ProtoContract(SkipConstructor = true, ImplicitFields = ImplicitFields.AllFields, AsReferenceDefault = true)]
    public class SequenceXJEase : ISequenceStep, IPreambleItem
    {
        public string Function { get; set; }

        /// <summary>The code file the function is looked up in; null for the circuit's own code.</summary>
        public string CodeName { get; set; }

        public FileLocation Location { get; set; }

        public SequenceXJEase(string function)
        {
            Function = function;
        }

        public Error Resolve(PinMapping pinmapping) => null;
        public void Write(WriteContext writer) => writer.WriteLine($"CALL {Function};");
        public ISequenceStep Clone() => new SequenceXJEase(Function) { CodeName = CodeName };
        public void Run(ISequenceRunner runner) => runner.XJEaseFunction(this);
        public bool CanChangePins => true;
        public override bool Equals(object obj) => obj is SequenceXJEase other && other.Function == Function && other.CodeName == CodeName;
        public override int GetHashCode() => Function?.GetHashCode() ?? 0;
        public override string ToString() => "CALL " + Function;
    }

    /// <summary>Checks the dynamic chain against its description ("VALIDATE_SUBCHAIN;").</summary>
    [ProtoContract(SkipConstructor = true, ImplicitFields = ImplicitFields.AllFields, AsReferenceDefault = true)]
    public class SequenceValidateSubchain : ISequenceStep, IPreambleItem
    {
        public FileLocation Location { get; set; }

        public Error Resolve(PinMapping pinmapping) => null;
        public void Write(WriteContext writer) => writer.WriteLine("VALIDATE_SUBCHAIN;");
        public ISequenceStep Clone() => new SequenceValidateSubchain();
        public void Run(ISequenceRunner runner) => runner.ValidateSubchain();
        public bool CanChangePins => true;
        public override bool Equals(object obj) => obj is SequenceValidateSubchain;
        public override int GetHashCode() => 3;
        public override string ToString() => "VALIDATE_SUBCHAIN";
    }

    /// <summary>
    /// Selects the subchain <see cref="Subchain"/>; <see cref="Target"/> is the reset sequence
    /// assigned to that subchain, if any.
    /// </summary>
    [ProtoContract(SkipConstructor = true, ImplicitFields = ImplicitFields.AllFields, AsReferenceDefault = true)]
    public class SequenceSelectSubchain : ISequenceStep, IPreambleItem
    {
        public string Subchain { get; set; }

        [ProtoIgnore]
        public Sequence Target { get; private set; }

        public FileLocation Location { get; set; }

        public SequenceSelectSubchain(string subchain)
        {
            Subchain = subchain;
        }

        public Error Resolve(PinMapping pinmapping)
        {
            Target = pinmapping.Sequences != null && pinmapping.Sequences.SubchainResets.TryGetValue(Subchain, out var target) ? target : null;
            return null;
        }

        public void Write(WriteContext writer) => writer.WriteLine($"SELECT_SUBCHAIN {WriteContext.QuoteString(Subchain)};");
        public ISequenceStep Clone() => new SequenceSelectSubchain(Subchain);
        public void Run(ISequenceRunner runner) => runner.SelectSubchain(Subchain);
        public bool CanChangePins => true;
        public override bool Equals(object obj) => obj is SequenceSelectSubchain other && other.Subchain == Subchain;
        public override int GetHashCode() => Subchain?.GetHashCode() ?? 0;
        public override string ToString() => "SELECT_SUBCHAIN " + Subchain;
    }

    /// <summary>Orders set-step pins by their pinmap names.</summary>
    internal sealed class SetStepPinComparer : IComparer<SetStepPin>
    {
        public static readonly SetStepPinComparer Instance = new SetStepPinComparer();

        public int Compare(SetStepPin x, SetStepPin y) => string.CompareOrdinal(SetStep.FormatPin(x), SetStep.FormatPin(y));
    }
}
