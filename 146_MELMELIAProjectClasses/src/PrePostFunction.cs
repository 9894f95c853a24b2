using System;
using System.Collections.Generic;
using MELMELIA.Common;
using MELMELIA.Errors;

namespace MELMELIA.ProjectClasses
{
    /// <summary>
    /// Represents a reference to a test function in the pre/post net data.
    /// Regardless of whether the named function actually exists, or has
    /// errors, a <see cref="PrePostFunction"/> object will successfully resolve as a valid test function with no
    /// errors. This is because we need to preserve the pre/post object when saving to
    /// XJP and to generate output, so the pre or post could be removed or not found in the test list.
    /// 
    /// We need to differentiate between proper and pre/post test functions, so we can generate Python output appropriately.
    /// </summary>
    public abstract class PrePostFunction : RunnerTestFunction, IEquatable<PrePostFunction>
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="function">The name of the function to run</param>
        /// <param name="profile">The profile name to run (i.e. "project")</param>
        protected PrePostFunction(string @function, string profile)
            : base(new RunnerTestFunctionProperties())
        {
            // An empty function name is rejected, but Profile below may be an empty string; only
            // null is refused there.
            Function = Guard.AgainstNullOrEmptyString(@function, nameof(@function));
            Profile = Guard.AgainstNull(profile, nameof (profile));
        }

        public override string Function { get; }
        public string Profile { get; }

        /// <summary>
        /// No separate display name is stored, so the display name always follows the function
        /// name.
        /// </summary>
        public override string DefaultDisplayName => Function;

        public override void Visit(IRunnerTestFunctionVisitor visitor)
        {
            // A separate visitor entry lets output generation tell pre/post references apart from
            // ordinary test functions.
            visitor.VisitPrePostFunction(this);
        }

        protected override IEnumerable<Error> ResolveCore(Project preamble)
        {
            // Resolution is not meant to run on these references; calling it always throws.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Both overrides narrow to PrePostFunction, so comparing with any other RunnerTestFunction
        /// subtype gives false.
        /// </summary>
        public override bool Equals(object obj) => Equals(obj as PrePostFunction);
        public override bool Equals(RunnerTestFunction other) => Equals(other as PrePostFunction);

        public bool Equals(PrePostFunction other)
        {
            if (other == null)
                return false;
            // Equality adds Profile on top of the base comparison, so the same function under two
            // profiles counts as different.
            return base.Equals(other)
                && Profile == other.Profile;
        }

        public override bool DeepEquals(RunnerTestFunction other) => DeepEquals(other as PrePostFunction);

        public bool DeepEquals(PrePostFunction other)
        {
            if (other == null)
                return false;
            // DeepEquals compares only Function and Profile and does not call the base DeepEquals.
            return Function == other.Function
                && Profile == other.Profile;
        }

        /// <summary>
        /// Profile is folded in with the base hash so equal objects, which must share Profile, also
        /// share a hash code.
        /// </summary>
        public override int GetHashCode() => HashCode.Combine(base.GetHashCode(), Profile);
    }
}
