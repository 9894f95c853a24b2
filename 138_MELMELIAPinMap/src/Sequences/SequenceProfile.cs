/*
 * Sequence step that stands for a device profile reset: running it pushes a call-stack frame for
 * the profile, asks the runner to reset it, and pops the frame even if the reset throws.
 */
using System;

using ProtoBuf;
using MELMELIA.Errors;

namespace MELMELIA.PinMap.Sequences
{
    [ProtoContract(SkipConstructor = true, ImplicitFields = ImplicitFields.AllFields, AsReferenceDefault = true)]
    public class SequenceProfile : ISequenceStep
    {
        public string Profile { get; set; }

        public SequenceProfile(string profile)
        {
            Profile = profile;
        }

        public bool Equals(SequenceProfile? other)
        {
            if (other == null)
            {
                return false;
            }

            if (!Profile.Equals(other.Profile))
                return false;

            return true;
        }

        public override bool Equals(object? obj)
        {
            return Equals(obj as SequenceProfile);
        }

        public override int GetHashCode()
        {
            return Profile.GetHashCode();
        }

        public Error? Resolve(PinMapping pinmapping)
        {
            // Refers to no pins or sequences, so there is nothing to bind and no error.
            return null;
        }

        public void Write(Preamble.WriteContext writer)
        {
            // Profile steps live only in memory; SequenceCollection.SetProfile keeps its generated
            // sequence outside the collection that Write iterates.
            throw new InvalidOperationException("Should not be saving profile sequences to disk");
        }

        public ISequenceStep Clone()
        {
            return new SequenceProfile(Profile);
        }

        public void Run(ISequenceRunner runner)
        {
            // Sequence.Run pushes no frame of its own for a sequence containing a profile step, so
            // this frame takes its place.
            runner.CallStackList.Push($"Profile: {Profile}");
            try {
                runner.ResetProfile(this);
            }
            finally
            {
                runner.CallStackList.Pop();
            }
        }

        public bool CanChangePins
        {
            // Always true, so Optimise keeps the next set step whole after a profile reset.
            get { return true; }
        }

        public override string ToString()
        {
            return "PROFILE " + Profile;
        }
    }
}
