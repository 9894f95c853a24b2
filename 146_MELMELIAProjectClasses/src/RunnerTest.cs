/*
 * Represents a named group of runner test functions that can be resolved against a project,
 * written out as text, reordered, compared and enumerated. Functions enter through Add, which sets
 * each function's Group back to this object. Resolve then resolves every function and looks up the
 * optional profile by name in the project's chain, recording resolve and lookup failures as errors
 * rather than letting them escape. Resolved ends true only when every function resolved and any
 * named profile was found; Detach clears it again. Equality compares the name and the functions
 * pairwise by concrete kind, while hashing and sorting use only the name.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using MELMELIA.Common;
using MELMELIA.Common.TestCode;

namespace MELMELIA.ProjectClasses
{
    [Serializable()]
    [TestNoMutate]
    public class RunnerTest : IPreambleItem, IComparable, IHasKey, IEnumerable<RunnerTestFunction>
    {
        public string Name { get; private set; }
        public string ProfileName { get; set; }
        /// <summary>
        /// Set only by Resolve: the matching profile when the lookup succeeds, or null when it
        /// fails.
        /// </summary>
        public Profile Profile { get; private set; }

        /// <summary>
        /// Ordered functions; the order matters to Write, ReorderFunctions and the equality
        /// operator.
        /// </summary>
        List<RunnerTestFunction> m_functions;

        /// <summary>
        /// Holds the group-level error from the profile lookup; each function keeps its own error
        /// in its own check.
        /// </summary>
        ErrorCheck m_resolveCheck;

        /// <summary>
        /// Get the set of test functions.
        /// </summary>
        public IList<RunnerTestFunction> Functions
        {
            // Read-only view, so callers change the set through Add or ReorderFunctions.
            get { return m_functions.AsReadOnly(); }
        }

        public FileLocation Location { get; set; }

        #region Constructors

        public RunnerTest(string name)
            : this(name, Enumerable.Empty<RunnerTestFunction>(), null)
        {
        }

        public RunnerTest(string name, IEnumerable<RunnerTestFunction> functions, string profile)
        {
            Name = name;

            m_resolveCheck = new SimpleErrorCheck();

            m_functions = new List<RunnerTestFunction>();
            foreach (RunnerTestFunction function in functions)
            {
                // Goes through Add so each function's Group is set to this test.
                Add(function);
            }

            // A null profile name is reported by GetDisplayName as the default profile and is not
            // looked up in Resolve.
            ProfileName = profile;
        }

        public RunnerTest(string name, params RunnerTestFunction[] functions)
            : this(name, functions.AsEnumerable())
        {
        }

        public RunnerTest(string name, IEnumerable<RunnerTestFunction> functions)
            : this(name, functions, null)
        {
        }
        #endregion

        #region Resolveable

        /// <summary>
        /// Example: Name "A" with profile "P" gives "A - using profile 'P'"; with no profile and
        /// profiles true it gives "A - using default profile"; otherwise it gives just "A".
        /// </summary>
        public string GetDisplayName(bool profiles)
        {
            if (ProfileName != null)
            {
                return string.Format("{0} - using profile '{1}'", Name, ProfileName);
            }
            else if (profiles)
            {
                return string.Format("{0} - using default profile", Name);
            }

            return Name;
        }

        //! True if successfully resolved.
        public bool Resolved { get; set; }

        public void Resolve(Project preamble)
        {
            // Cleared first so the flag stays false if an uncaught exception leaves the method
            // early.
            Resolved = false;

            bool success = true;

            foreach (RunnerTestFunction function in m_functions)
            {
                try
                {
                    function.Resolve(preamble);
                }
                catch (ResolveException e)
                {
                    // The error is stored on that function's own check and the loop goes on;
                    // whether it counts against the group depends on that function's Resolved flag
                    // below.
                    function.ResolveCheck.Error = new Error("XJRunner test \"{0}\": {1}", Name, e.Message)
                    {
                        Screens = new[] { ScreenId.CircuitRunner },
                    };
                }
            }

            // If there is a profile name, make sure there is a corresponding profile object.
            if (ProfileName != null)
            {
                try
                {
                    // Single throws InvalidOperationException both when no profile has the name
                    // and when more than one does, so duplicate names also end in the catch.
                    Profile = preamble.Chain.Profiles.Single(p => p.Name == ProfileName);

                    m_resolveCheck.Error = null;
                }
                catch (InvalidOperationException)
                {
                    m_resolveCheck.Error = new Error("XJRunner test group \"{0}\": Unable to find profile {1}", Name, ProfileName)
                    {
                        Screens = new[] { ScreenId.CircuitRunner, ScreenId.ProfileEditor },
                    };

                    Profile = null;
                    success = false;
                }
            }

            // Example: three resolved functions but a missing profile gives false; with no profile
            // name, success stays true and only the functions decide.
            Resolved = (m_functions.All(f => f.Resolved) && success);
        }

        public void Detach()
        {
            foreach (RunnerTestFunction function in m_functions)
            {
                function.Detach();
            }

            // Functions are detached before the flag is cleared, so the group never reports
            // resolved with detached functions.
            Resolved = false;
        }
        #endregion

        public void Add(RunnerTestFunction function)
        {
            m_functions.Add(function);

            // Back-reference from the function to its owning group.
            function.Group = this;
        }

        internal void Write(WriteContext writer)
        {
            // Output shape: quoted name line, an optional PROFILE line, each function's own output
            // indented, then END; at the outer indent.
            writer.WriteLine("{0}", WriteContext.QuoteString(Name));
            writer.IncreaseIndent();

            if (ProfileName != null)
            {
                writer.WriteLine("PROFILE := {0};", WriteContext.QuoteString(ProfileName));
            }

            foreach (RunnerTestFunction function in m_functions)
            {
                function.Write(writer);
            }

            writer.DecreaseIndent();
            writer.WriteLine("END;");
        }

        /// <summary>
        /// Reorganises the added functions depending upon the supplied array of indices.
        /// </summary>
        /// <param name="indices">An array of indices to define the new order of functions.</param>
        public void ReorderFunctions(List<int> indices)
        {
            // Throw if the number of indices does not match the number of functions.
            if (indices.Count != m_functions.Count)
            {
                // Only the count is checked; each index goes straight to the list indexer, so an
                // out-of-range index throws there and a repeated index places the same function
                // twice.
                throw new ArgumentOutOfRangeException("Wrong number of items");
            }

            // Create a new list to hold the reordered functions
            List<RunnerTestFunction> newFunctions = new List<RunnerTestFunction>();

            // Iterate the order command list adding the functions to the new function list in
            // the specified order
            foreach (int index in indices)
            {
                // Example: functions [A, B, C] with indices [2, 0, 1] give [C, A, B].
                newFunctions.Add(m_functions[index]);
            }

            // Replace the original un-ordered function list
            m_functions = newFunctions;
        }

        public void ClearError()
        {
            // Clears only the group-level error; errors on the functions are left as they are.
            m_resolveCheck.Error = null;
        }

        public override string ToString()
        {
            return Name;
        }

        /// <summary>
        /// Get a value that identifies this runner test.
        /// </summary>
        public string Key
        {
            // Same value as Name, which is also what GetHashCode and CompareTo use.
            get { return Name; }
        }

        #region == and != Operator overrides

        public static bool operator ==(RunnerTest lhs, RunnerTest rhs)
        {
            // Casting to object keeps these null checks from calling this operator again.
            if ((object)lhs == null && (object)rhs == null)
            {
                return true;
            }

            else if ((object)lhs == null || (object)rhs == null)
            {
                return false;
            }

            // Profile name and location take no part in equality.
            if (lhs.Name != rhs.Name)
            {
                return false;
            }

            if (lhs.m_functions.Count != rhs.m_functions.Count)
            {
                return false;
            }

            for (int i = 0; i < lhs.m_functions.Count; i++)
            {
                // Functions at the same position must be the same kind; circuit and device pairs
                // use their own operators, and a mixed pair makes the tests unequal.
                if ((lhs.m_functions[i] is RunnerTestFunctionCircuit) && (rhs.m_functions[i] is RunnerTestFunctionCircuit))
                {
                    if ((RunnerTestFunctionCircuit)lhs.m_functions[i] != (RunnerTestFunctionCircuit)rhs.m_functions[i])
                    {
                        return false;
                    }
                }
                else if ((lhs.m_functions[i] is RunnerTestFunctionDevice) && (rhs.m_functions[i] is RunnerTestFunctionDevice))
                {
                    if ((RunnerTestFunctionDevice)lhs.m_functions[i] != (RunnerTestFunctionDevice)rhs.m_functions[i])
                    {
                        return false;
                    }
                }
                else if ((lhs.m_functions[i] is RunnerTestFunctionConnTest) && (rhs.m_functions[i] is RunnerTestFunctionConnTest))
                {
                    // Connection tests are considered equal
                }
                else
                {
                    return false;
                }
            }

            return true;
        }

        public static bool operator !=(RunnerTest lhs, RunnerTest rhs)
        {
            return !(lhs == rhs);
        }

        public override bool Equals(object obj)
        {
            if (!(obj is RunnerTest))
            {
                return false;
            }

            return (this == (RunnerTest)obj);
        }

        public override int GetHashCode()
        {
            // Hashes only the name, which agrees with equality because equal tests always have
            // equal names.
            return Name == null ? 0 : Name.GetHashCode();
        }

        #endregion

        /// <summary>
        /// Comparer so that the list of runner tests may be sorted.
        /// </summary>
        /// <param name="obj">Object being tested against this</param>
        public int CompareTo(object obj)
        {
            if (obj is RunnerTest)
            {
                RunnerTest other = (RunnerTest)obj;
                // Sorts by Name with string.CompareTo, which compares by culture rather than
                // ordinally.
                return Name.CompareTo(other.Name);
            }
            else
            {
                // Null also lands here, since null is not a RunnerTest.
                throw new ArgumentException("object is not a RunnerTest");
            }
        }

        public IEnumerator<RunnerTestFunction> GetEnumerator()
        {
            // Enumerates the current list directly, not the read-only wrapper.
            return m_functions.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
