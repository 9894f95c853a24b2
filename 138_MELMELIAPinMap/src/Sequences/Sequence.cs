using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using MELMELIA.Common;
using ProtoBuf;
using MELMELIA.Collections;
using MELMELIA.Errors;


namespace MELMELIA.PinMap.Sequences
{
    /// <summary>
    /// A named sequence of steps which form a function. Sequences can refer to other sequences as subroutines.
    /// </summary>
#pragma warning disable CA1710 // Identifiers should have correct suffix
    [ProtoContract(AsReferenceDefault = true, IgnoreListHandling = true)]
    public class Sequence :
        IHasKey,
        IEnumerable<ISequenceStep>
    {
        /// <summary>
        /// Held by reference so that a step shared between sequences stays one object after a
        /// protobuf round trip.
        /// </summary>
        [ProtoMember(1, AsReference = true)]
        readonly List<ISequenceStep> m_steps = new List<ISequenceStep>();

        [ProtoMember(2)]
        public readonly string Name;

        /// <summary>
        /// Returns the sequence name.
        /// Provided to fulfil <see cref="IHasKey"/> interface.
        /// </summary>
        public string Key
        {
            get
            {
                return Name;
            }
        }


        /// <summary>
        /// Returns read-only access to all the steps in the sequence.
        /// </summary>
        public ReadOnlyCollection<ISequenceStep> Steps
        {
            get
            {
                return m_steps.AsReadOnly();
            }
        }


        /// <summary>
        /// Returns <see langword="true"/> if the sequence contains an XJEASE step.
        /// </summary>
        public bool ContainsXJEaseStep
        {
            get
            {
                return CheckForStepType<SequenceXJEase>();
            }
        }


        /// <summary>
        /// Returns <see langword="true"/> if the sequence contains a profile jump step.
        /// </summary>
        public bool ContainsProfileStep
        {
            get
            {
                return CheckForStepType<SequenceProfile>();
            }
        }

        /// <summary>
        /// Returns <see langword="true"/> if the sequence contains a TMS reset.
        /// </summary>
        public bool ContainsTMSReset
        {
            get
            {
                return CheckForStepType<SequenceTmsReset>();
            }
        }


        /// <summary>
        /// Returns <see langword="true"/> if the sequence contains a dynamic step.
        /// </summary>
        public bool ContainsDynamicStep
        {
            get
            {
                return
                    CheckForStepType<SequenceValidateSubchain>() ||
                    CheckForStepType<SequenceSelectSubchain>() ||
                    CheckForStepType<SequenceSafeBitstream>();
            }
        }


        /// <summary>
        /// Returns <see langword="true"/> if the sequence contains a validate subchain step.
        /// </summary>
        public bool ContainsValidate
        {
            get
            {
                return CheckForStepType<SequenceValidateSubchain>();
            }
        }


        /// <summary>
        /// Returns <see langword="true"/> if the sequence contains a validation step that validates the entire chain as a single subchain.
        /// </summary>
        public bool ContainsValidateSingleSubchain
        {
            get
            {
                return CheckForStepType<SequenceValidateSubchain>(false);
            }
        }


        /// <summary>
        /// Returns <see langword="true"/> if the sequence contains a SAFEBITSTREAM step.
        /// </summary>
        public bool ContainsSafeBitstreamStep
        {
            get
            {
                return CheckForStepType<SequenceSafeBitstream>();
            }
        }

        public bool ContainsExternalPins
        {
            get
            {
                // Search all used sequences for external pins
                foreach( var seq in TransitiveClosure(includeSelectSubchain: true))
                {
                    if( seq.GetExternalPinsInSequence().Any() )
                    {
                        // We have found an external pin, return immediately
                        return true;
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// Determines whether the sequence is in normalised or optimised form.
        /// </summary>
        public bool IsNormalised
        {
            get
            {
                // The cached flag gives the answer without rescanning. When it is null, every set
                // is compared against the full pin list.
                return m_isOptimised == null
                    ? CalculateNormalisedState()
                    : !m_isOptimised.Value;
            }
        }

        /// <summary>
        /// This is a breadth-first walk over the sequences reachable through named calls, and
        /// optionally through select-subchain targets. The seen set stops the walk from looping on
        /// cycles, and this sequence is always included.
        /// </summary>
        public IEnumerable<Sequence> TransitiveClosure(bool includeSelectSubchain)
        {
            var queue = new Queue<Sequence>();
            queue.Enqueue(this);
            var seen = new HashSet<Sequence>();
            while( queue.Count > 0 )
            {
                var seq = queue.Dequeue();
                if( !seen.Contains(seq) )
                {
                    seen.Add(seq);
                    foreach( var step in seq.Steps ) {
                        if( step is SequenceNamed sn && sn.Target != null ) {
                            queue.Enqueue(sn.Target);
                        }

                        if( includeSelectSubchain && step is SequenceSelectSubchain ss && ss.Target != null ) {
                            queue.Enqueue(ss.Target);
                        }
                    }
                }
            }
            return seen;
        }

        /// <summary>
        /// Returns 1-based pin numbers whose mapped pin cannot be controlled. A result of 0 means
        /// no mapping and is skipped, which is why the check is given mappedPin - 1.
        /// </summary>
        public IEnumerable<uint> UncontrollablePinsFromConversion(PinMapping mapping)
        {
            var set = new HashSet<uint>();
            var pinsInSequence = from sset in Steps.OfType<SequenceSet>().SelectMany(ss => ss.Steps)
                                 select sset.Pin;
            foreach (SetStepPin pin in pinsInSequence.Distinct()) {
                uint mappedPin = 0;
                if( pin.Usage == PinUsage.PIO ) {
                    mappedPin = (uint)(mapping.PioPins[pin.PioPinName]?.Pin.PinNum ?? 0);
                } else {
                    mappedPin = mapping.FindPinUsage(pin.Usage).FirstOrDefault();
                }
                // The second argument is true when the mapping is not for XJLink2.
                if ( mappedPin != 0 && PinMapping.IsUncontrollablePin(mappedPin - 1, !mapping.IsXJLink2)) {
                    set.Add(mappedPin);
                }
            }
            return set;
        }


        public Sequence(string name)
        {
            Name = name;
        }

        private Sequence()
        {
            // For protobuf-net only
        }


        public bool Equals(Sequence? other)
        {
            if (other == null)
            {
                return false;
            }

            if (Name != other.Name)
            {
                return false;
            }

            // Check if the step sequences are identical
            if (m_steps.Count != other.m_steps.Count)
            {
                return false;
            }
            for (int i = 0; i != m_steps.Count; ++i)
            {
                if (!m_steps[i].Equals(other.m_steps[i]))
                {
                    return false;
                }
            }

            return true;
        }


        public override bool Equals(object? obj)
        {
            return Equals(obj as Sequence);
        }


        /// <summary>
        /// Uses the same fields as Equals, name and ordered steps, so equal sequences hash alike.
        /// </summary>
        public override int GetHashCode()
        {
            var hash = new HashCode();
            hash.Add(Name);
            foreach( var step in m_steps )
            {
                hash.Add(step);
            }
            return hash.ToHashCode();
        }



        /// <summary>
        /// Adds a step to the end of a sequence.
        /// If <paramref name="normalise"/> is true, the sequence is normalised.
        /// </summary>
        public void AppendStep(ISequenceStep step, bool normalise = true)
        {
            m_steps.Add(step);
            OnModified(normalise);
        }


        /// <summary>
        /// Adds an item to the end of the sequence.
        /// </summary>
        public void Add(ISequenceStep step)
        {
            AppendStep(step);
        }


        /// <summary>
        /// Appends a sequence of steps to the end of a sequence.
        /// If <paramref name="normalise"/> is true, the sequence is normalised.
        /// </summary>
        public void AppendSteps(IEnumerable<ISequenceStep> steps, bool normalise = true)
        {
            m_steps.AddRange(steps);
            OnModified(normalise);
        }


        public void InsertStepAt(int index, ISequenceStep step, bool normalise = true)
        {
            // An index past the end appends, and a negative index inserts at the front, so this
            // method never throws on index range.
            if( index >= m_steps.Count )
            {
                m_steps.Add(step);
            }
            else
            {
                if( index < 0 )
                {
                    index = 0;
                }
                m_steps.Insert(index, step);
            }
            OnModified(normalise);
        }


        public void AddSetStepAtStart(SetStep step, bool normalise = true)
        {
            // The pin is added to the first set step. If there is none, a new set is appended at
            // the end, not at the start.
            var index = m_steps.FindIndex(s => s is SequenceSet);

            if( index == -1 )
            {
                var set = new SequenceSet();
                set.AddStep(step);
                AppendStep(set);
            }
            else
            {
                SequenceSet? ss = GetStep(index) as SequenceSet;
                ss!.AddStep(step);
            }

            OnModified(normalise);
        }


        /// <summary>
        /// Removes the step at the specified index from the sequence.
        /// </summary>
        public void RemoveStep(int index, bool normalise = true)
        {
            m_steps.RemoveAt(index);
            OnModified(normalise);
        }


        /// <summary>
        /// Calls <see cref="ISequenceStep.Resolve"/> on all the steps in the sequence.
        /// </summary>
        public List<Error>? Resolve(PinMapping pinmapping)
        {
            // Stays null when no step reports an error. A ParseException thrown by a step is not
            // caught here.
            List<Error>? errors = null;
            foreach (var step in m_steps)
            {
                var error = step.Resolve(pinmapping);
                if (error != null)
                {
                    if (errors == null)
                    {
                        errors = new List<Error>(1);
                    }
                    errors.Add(error);
                }
            }
            return errors;
        }


        /// <summary>
        /// Returns a list of all pins in all sets steps in a sequence.
        /// </summary>
        public List<SetStepPin> GetSetStepPinsInSequence()
        {
            return Steps.OfType<SequenceSet>()
                .SelectMany(set => set.Steps, (_, step) => step.Pin)
                .Distinct().OrderBy(x => x,SetStepPinComparer.Instance).ToList();
        }


        /// <summary>
        /// Returns the step at position <paramref name="index"/> in <see cref="Steps"/>.
        /// </summary>
        public ISequenceStep? GetStep(int index)
        {
            if (index >= 0 && index < m_steps.Count)
            {
                return m_steps[index];
            }
            return null;
        }


        /// <summary>
        /// Flushes information cached about the sequence.
        /// If <paramref name="normalise"/> is true, the sequence is normalised.
        /// </summary>
        private void OnModified(bool normalise)
        {
            m_isOptimised = null;
            if (normalise)
            {
                Normalise();
            }
        }

        /// <summary>
        /// Null means the form is unknown and must be worked out again. True means optimised and
        /// false means normalised. Every mutation goes through OnModified, which clears this flag.
        /// </summary>
        bool? m_isOptimised = null;

        /// <summary>
        /// Removes redundant sets from the sequence.
        /// </summary>
        internal void Optimise()
        {
            // If the last pass already optimised the steps, the flag says there is nothing left to
            // strip.
            if (m_isOptimised == true)
            {
                return;
            }

            var currentstate = new Dictionary<SetStepPin, DriveValue>();

            // True if we are transitioning from a cycle to a set.
            bool incycle = false;

            foreach (var step in Steps)
            {
                if (step is SequenceSet set)
                {
                    // A step that can change pins came just before this set, so the remembered
                    // state is stale. This set is kept whole and only reseeds the state.
                    if( incycle )
                    {
                        // We are coming out of a cycle, the current state is unknown.
                        foreach (var pin in set.Steps)
                        {
                            currentstate[pin.Pin] = pin.Value;
                        }

                        incycle = false;
                    }
                    else
                    {
                        // It would be simpler to make a copy of the sequence and iterate over that, simultaneously modifying the
                        // current sequence, but as we can have lots of instances of >150k step sequences this becomes very
                        // expensive very quickly.
                        // Instead we keep a track of the steps to be removed, and remove them after we've iterated over all the elements
                        // in the sequence. We can't remove more than the number of items left in the sequence, also we WANT to keep at least
                        // one of these :)
                        if (set.Steps.Count > 1)
                        {
                            var toBeDeleted = new List<SetStep>();
                            foreach (var pin in set.Steps)
                            {
                                if (!currentstate.ContainsKey(pin.Pin))
                                {
                                    currentstate.Add(pin.Pin, pin.Value);
                                }
                                else if (currentstate[pin.Pin] == pin.Value)
                                {
                                    toBeDeleted.Add(pin);
                                }
                                else
                                {
                                    currentstate[pin.Pin] = pin.Value;
                                }
                            }

                            // Every pin in the set repeats the known state. One pin is kept so the
                            // set still exists as a vector. For example, 3 redundant pins out of 3
                            // leave 1.
                            if (toBeDeleted.Count == set.Steps.Count)
                            {
                                toBeDeleted.RemoveAt(0);
                            }

                            // Removal is deferred until the scan of set.Steps is finished, so the
                            // collection is not changed while it is being enumerated.
                            foreach (var pin in toBeDeleted)
                            {
                                set.RemoveStep(pin);
                            }
                        }
                        else
                        {
                            // A one-pin set is never trimmed, because trimming would leave it
                            // empty. It only updates the state.
                            foreach (var pin in set.Steps)
                            {
                                currentstate[pin.Pin] = pin.Value;
                            }
                        }

                        incycle = false;
                    }
                }
                else if (step.CanChangePins)
                {
                    incycle = true;
                }
            }

            m_isOptimised = true;
        }

        internal void Normalise()
        {
            // Returns early if the last pass already normalised, so a repeat call does not redo
            // the fill-in.
            if (m_isOptimised == false)
            {
                return;
            }

            var pins = GetSetStepPinsInSequence();

            // Pins start as Undriven. The first set then supplies the initial values, so earlier
            // gaps take the first known value rather than Undriven.
            var nextState = new Dictionary<SetStepPin, DriveValue>();
            foreach (var pin in pins)
            {
                nextState.Add(pin, DriveValue.Undriven);
            }

            foreach (var set in Steps.OfType<SequenceSet>())
            {
                foreach (var setStep in set.Steps)
                {
                    if (nextState.ContainsKey(setStep.Pin))
                    {
                        nextState[setStep.Pin] = setStep.Value;
                    }
                }
                // Only the first set seeds the starting state.
                break;
            }

            foreach (var set in Steps.OfType<SequenceSet>())
            {
                var acontainer = set.Steps;
                // Only sets missing some pins are padded, each with the value that pin held in the
                // previous set. For example, with pins {A,B} and sets [A=1,B=0] then [A=0], B=0 is
                // added to the second set.
                if( acontainer.Count < pins.Count )
                {
                    foreach (var pinMap in nextState)
                    {
                        var found = false;
                        foreach (var readPin in acontainer )
                        {
                            if(readPin.Pin.Equals(pinMap.Key) )
                            {
                                found = true;
                                break;
                            }
                        }
                        if( !found )
                        {
                            set.AddStep(new SetStep(pinMap.Key, pinMap.Value));
                        }
                    }
                }
                // The running state is updated after padding so the next set inherits this set's
                // values.
                foreach( var setStep in acontainer )
                {
                    nextState[setStep.Pin] = setStep.Value;
                }
            }

            m_isOptimised = false;
        }


        bool CalculateNormalisedState()
        {
            var displayedPins = GetSetStepPinsInSequence();
            return Steps.OfType<SequenceSet>()
                .All(s => s.Steps.Select(x => x.Pin).IsSameSet(displayedPins));
        }


        public override string ToString()
        {
            return Name;
        }


        public Sequence Clone()
        {
            var clone = new Sequence(Name);
            foreach (var step in m_steps)
            {
                clone.AppendStep(step.Clone());
            }
            return clone;
        }


        /// <summary>
        /// The call stack gains no entry when a profile step is reachable, because SequenceProfile
        /// pushes its own entry.
        /// </summary>
        public void Run(ISequenceRunner runner)
        {
            if (!ContainsProfileStep)
            {
                runner.CallStackList.Push("Sequence: " + Name);

            }

            try
            {
                foreach (var step in Steps)
                {
                    step.Run(runner);
                }
            }
            finally
            {
                if (!ContainsProfileStep)
                {
                    runner.CallStackList.Pop();
                }

            }
        }



        /// <summary>
        /// Each set loses only the first match, and the loop breaks at once because the set's steps
        /// were just changed.
        /// </summary>
        public void RemovePin(SetStepPin remove)
        {
            //it's the nature of this function that more pins are deleted here than is needed because it is used when a pio has just been deleted.
            //the combination of sequencesets can be such that there is now no access to keep the state of the pio pin in many of the vectors.
            //We will now reduce the set and if empty delete the vector, this is essentially a sanity check as the pin in the set which has just been deleted
            //will have been removed at this point.

            Stack<int>? removeSetsHavingRemovedThePin = null;

            int i = 0;
            foreach (var step in Steps)
            {
                if (step is SequenceSet set)
                {
                    int j = 0;
                    foreach (var SetStep in set.Steps)
                    {
                        if (SetStep.Pin.Equals(remove))
                        {
                            set.RemoveStep(j);
                            if (set.Steps.Count == 0)
                            {
                                if (removeSetsHavingRemovedThePin == null)
                                {
                                    removeSetsHavingRemovedThePin = new Stack<int>();
                                }
                                // A stack pops indices from highest to lowest, so each removal
                                // leaves the lower indices still valid.
                                removeSetsHavingRemovedThePin.Push(i);
                            }
                            break;
                        }
                        ++j;
                    }
                }
                ++i;
            }

            if( removeSetsHavingRemovedThePin != null )
            {
                while (removeSetsHavingRemovedThePin.Count > 0)
                {
                    RemoveStep(removeSetsHavingRemovedThePin.Pop(), true);
                }
            }
        }

        /// <summary>
        /// Only the first set step is inspected for external pins.
        /// </summary>
        public IEnumerable<string> GetExternalPinsInSequence()
        {
            var names = new List<string>();

            var set = Steps.OfType<SequenceSet>().FirstOrDefault();
            if( set != null )
            {
                names.AddRange(from s in set where s.Pin.IsExternal select s.Pin.PioPinName);
            }

            return names;
        }

        public virtual IEnumerator<ISequenceStep> GetEnumerator()
        {
            return m_steps.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }



        internal void Write( Preamble.WriteContext writer )
        {
            writer.WriteLine("SEQUENCE {0}", Preamble.WriteContext.QuotePreambleName(Name));
            writer.IncreaseIndent();
            foreach (var step in m_steps)
            {
                step.Write(writer);
            }
            writer.DecreaseIndent();
            writer.WriteLine("END;");
        }


        /// <summary>
        /// Returns true if the sequence contains a step of type <typeparamref name="T"/>, or a sub-sequence contains
        /// such a step.
        /// </summary>
        bool CheckForStepType<T>(bool includeSelectSubchain = true) where T : ISequenceStep
        {
            // IsAssignableFrom also matches subclasses of T.
            var stepType = typeof(T);
            return TransitiveClosure(includeSelectSubchain).SelectMany(seq => seq.Steps)
                .Any(step => stepType.IsAssignableFrom(step.GetType()));
        }
    }
}
