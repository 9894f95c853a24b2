/*
 * Represents a sequence step and preamble item that carries no data of its own. It writes itself
 * as SAFE_BITSTREAM; and, when run, hands control to the runner's built-in safe bitstream
 * behaviour.
 */
namespace MELMELIA.PinMap.Sequences
{
    using Common;
    using Errors;
    using Preamble;
    using ProtoBuf;

    /// <summary>
    /// Instruct the sequence runner to use its built-in safe bitstream option
    /// </summary>
    [ProtoContract(ImplicitFields = ImplicitFields.AllFields, SkipConstructor = true, AsReferenceDefault = true)]
    public class SequenceSafeBitstream : ISequenceStep, IPreambleItem
    {
        public SequenceSafeBitstream()
        {
        }

        public FileLocation Location { get; set; }

        #region Equality
        public bool Equals(SequenceSafeBitstream other)
        {
            // Any non-null instance equals any other, so GetHashCode returns the constant 1 to
            // stay consistent with this.
            if (other == null) return false;
            // All instances are identical
            return true;
        }

        public override bool Equals(object obj) => Equals(obj as SequenceSafeBitstream);

        public override int GetHashCode() => 1;
        #endregion

        /// <summary>
        /// There is no pin reference to look up, so resolution returns null without consulting the
        /// mapping.
        /// </summary>
        public Error Resolve(PinMapping pinmapping) => null;

        public ISequenceStep Clone() => new SequenceSafeBitstream();

        public void Write(WriteContext writer) => writer.WriteLine("SAFE_BITSTREAM;");

        public void Run(ISequenceRunner runner) => runner.SafeBitstream();
        public bool CanChangePins => false;
        public override string ToString() => "SAFE_BITSTREAM";
    }


}
