/*
 * Defines the built-in test functions CONNTEST, RUNSVF, RUNSTAPL and SAFE as RunnerTestFunction
 * values created only through static properties, each of which builds a new instance on every
 * access. Modify and CopyWithNewID return new instances instead of changing properties in place.
 * Equality checks the concrete type and then defers to the base class.
 */
using System.Collections.Generic;

namespace MELMELIA.ProjectClasses
{
    public sealed class BuiltinTestFunction : CircuitTestFunction, System.IEquatable<BuiltinTestFunction>
    {
        /// <summary>
        /// Private, so instances come only from the static properties; a null props becomes an
        /// empty RunnerTestFunctionProperties, as Safe relies on.
        /// </summary>
        private BuiltinTestFunction(string functionName, RunnerTestFunctionProperties props = null)
            : base(functionName, props ?? new RunnerTestFunctionProperties())
        {
        }

        /// <summary>
        /// Returns this same instance when AreBasePropertiesChanging reports false; otherwise
        /// returns a new instance with the merged properties and the same function name.
        /// </summary>
        public override RunnerTestFunction Modify(RunnerTestFunctionProperties props)
        {
            if (!AreBasePropertiesChanging(props))
            {
                return this;
            }

            var newProps = Properties.Update(props);

            return new BuiltinTestFunction(Function, newProps);
        }

        public override RunnerTestFunction CopyWithNewID()
        {
            // The copy keeps every completed property except ID, which is cleared to null.
            var newProps = Properties.Complete();

            newProps.ID = null;

            return new BuiltinTestFunction(Function, newProps);
        }

        #region Compat verion info

        internal override IEnumerable<Preamble.CompatVersionInfo<ProjectCompatVersion>>
            EnumerateCompatVersionInfo(string groupName)
        {
            // Every built-in other than CONNTEST first yields a NewTestListBuiltins entry, then
            // the base class entries follow. Example: RUNSVF in a test function named "Svf" in
            // group "Power" yields "RUNSVF in test function 'Power.Svf'".
            if (Function != ConnTest.Function)
            {
                yield return ProjectCompatVersion.NewTestListBuiltins.ToInfo(new[] { $"{Function} in test function '{groupName}.{Name}'" });
            }
            foreach (var info in base.EnumerateCompatVersionInfo(groupName))
            {
                yield return info;
            }
        }

        #endregion Compat verion info

        public override void Visit(IRunnerTestFunctionVisitor visitor)
        {
            visitor.VisitBuiltinTestFunction(this);
        }

        #region Equality, casting and hashing

        public override bool Equals(object obj)
        {
            return Equals(obj as BuiltinTestFunction);
        }

        public override bool Equals(RunnerTestFunction other)
        {
            return Equals(other as BuiltinTestFunction);
        }
        
        public bool Equals(BuiltinTestFunction other)
        {
            if (other == null)
            {
                return false;
            }

            return base.Equals(other);
        }

        /// <summary>
        /// Requires the other to be a BuiltinTestFunction before the base comparison, so a
        /// different subclass with equal base data is not deep-equal.
        /// </summary>
        public override bool DeepEquals(RunnerTestFunction other)
        {
            return (other is BuiltinTestFunction) && base.DeepEquals(other);
        }

        public override int GetHashCode() => base.GetHashCode();

        #endregion Equality, casting and hashing

        /// <summary>
        /// Expression-bodied, so each read builds a new object; it is marked as the default and
        /// tagged with the group name "Connection Test".
        /// </summary>
        public static BuiltinTestFunction ConnTest => new(
            "CONNTEST",
            new RunnerTestFunctionProperties
            {
                IsDefault = true,
                TaggedTestFunction = true,
                TaggedGroupName = "Connection Test"
            });

        public static BuiltinTestFunction RunSvf
        {
            get
            {
                const string name = "RUNSVF";
                var props = new RunnerTestFunctionProperties
                {
                    Arguments = new[]
                    {
                        new TestFunctionArgument(2, "options", TestFunctionArgumentType.Integer, "=SVF_AUTOSKEW|SVF_RESET")
                    }
                };

                return new BuiltinTestFunction(name, props);
            }
        }

        public static BuiltinTestFunction RunStapl
        {
            get
            {
                const string name = "RUNSTAPL";
                var props = new RunnerTestFunctionProperties
                {
                    Arguments = new[]
                    {
                        new TestFunctionArgument(3, "options", TestFunctionArgumentType.Integer, "=STAPL_AUTOSKEW|STAPL_RESET")
                    }
                };

                return new BuiltinTestFunction(name, props);
            }
        }

        public static BuiltinTestFunction Safe => new(
            "SAFE", null
        );

        /// <summary>
        /// Builds four fresh instances on every access, in the order listed.
        /// </summary>
        public static IEnumerable<BuiltinTestFunction> All => new BuiltinTestFunction[]
        { ConnTest, RunSvf, RunStapl, Safe };
    }
}
