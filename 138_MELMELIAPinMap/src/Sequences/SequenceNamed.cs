/*
 * Sequence step that calls another sequence by name: Resolve binds Target from the pin mapping's
 * sequences, which Sequence.TransitiveClosure follows, while Run looks the name up again in the
 * runner's sequences.
 */
using MELMELIA.Common;
using ProtoBuf;
using MELMELIA.Errors;

namespace MELMELIA.PinMap.Sequences
{
    /// <summary>
    /// A sequence defined by name. This effectively maps to an external call to the sequence with name <see cref="Name"/>.
    /// </summary>
    [ProtoContract(SkipConstructor = true, ImplicitFields = ImplicitFields.AllFields, AsReferenceDefault = true)]
    public class SequenceNamed : ISequenceStep
    {
        Sequence? m_target;

        /// <summary>
        /// The name of the target sequence.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// The target sequence.
        /// </summary>
        public Sequence? Target
        {
            get { return m_target; }

            private set
            {
                m_target = value;
            }
        }


        public SequenceNamed(string name)
        {
            Name = name;
        }


        /// <summary>
        /// Equality and hash use only the name, so a resolved step equals its unresolved clone.
        /// </summary>
        public bool Equals(SequenceNamed? other)
        {
            if (other == null)
            {
                return false;
            }

            if (Name != other.Name)
            {
                return false;
            }

            return true;
        }


        public override bool Equals(object? obj)
        {
            return Equals(obj as SequenceNamed);
        }


        public override int GetHashCode()
        {
            return Name.GetHashCode();
        }


        public Error? Resolve(PinMapping pinmapping)
        {
            // A null lookup result is thrown as ParseException rather than returned as an Error,
            // so a Sequence's Resolve stops at the first unknown call.
            var target = pinmapping.Sequences![Name];
            if (target != null)
            {
                Target = target;
                return null;
            }
            throw new ParseException("Test reset sequence " + Name + " not found.");
        }


        public void Write(Preamble.WriteContext writer)
        {
            writer.WriteLine("{0};", Preamble.WriteContext.QuoteString(Name));
        }


        public ISequenceStep Clone()
        {
            // Copies only the name; the clone's Target stays null until Resolve runs.
            return new SequenceNamed(Name);
        }


        public void Run(ISequenceRunner runner)
        {
            var target = runner.Sequences[Name];
            // Uses the runner's sequences rather than Target; a null lookup result runs nothing.
            target?.Run(runner);
        }


        public bool CanChangePins
        {
            // Always true, so Sequence.Optimise treats pin state after a call as unknown and keeps
            // the next set step whole.
            get { return true; }
        }
    }
}
