/*
 * Models a test function that is called by name at circuit level rather than on a particular
 * device. The constructor checks the name and takes the selected test devices from the supplied
 * properties. Modify and CopyWithNewID build new instances instead of changing this one.
 * ResolveCore must run against a project before FunctionLocation and FunctionParameterCount hold
 * real values, and DisplayLocation reads the innermost part of that location.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MELMELIA.Common;
using MELMELIA.Errors;

namespace MELMELIA.ProjectClasses
{
    /// <summary>
    /// Represents the <see cref="Function"/> of a test function on a circuit.
    /// </summary>
    public class CircuitTestFunction : RunnerTestFunction, IEquatable<CircuitTestFunction>
    {
        /// <summary>
        /// IsSerialNumberFunction is true only when the function name matches this text exactly,
        /// using ordinal string equality.
        /// </summary>
        public const string NewSerialNumberFunctionName = "NEW_SERIAL_NUMBER";
        #region Properties
        private readonly string m_function;
        public override string Function => m_function;

        public override string DefaultDisplayName => Function;

        public override bool IsSerialNumberFunction => Function == NewSerialNumberFunctionName;

        public override IEnumerable<DeviceRef> SelectedTestDevices => m_selectedTestDevices;

        public override FileLocation DisplayLocation => FunctionLocation.Innermost;

        /// <summary>
        /// Stays empty unless the constructor receives properties that carry a non-null
        /// SelectedTestDevices collection.
        /// </summary>
        private readonly IEnumerable<DeviceRef> m_selectedTestDevices = Enumerable.Empty<DeviceRef>();
        #endregion Properties

        /// <summary>
        /// Initializes a new instance of <see cref="CircuitTestFunction"/>.
        /// </summary>
        /// <param name="function">Required. Cannot be null or empty. The test function to be run.</param>
        /// <param name="props">The properties of this test function. Uses <see cref="RunnerTestFunctionProperties.Default"/> if not specified.</param>
        public CircuitTestFunction(string function, RunnerTestFunctionProperties props = null) : base(props ?? new RunnerTestFunctionProperties())
        {
            // The name passes through Guard before it is stored, and the constructor documents a
            // null or empty name as not allowed.
            m_function = Guard.AgainstNullOrEmptyString(function, nameof(function));

            // Reads the caller's props, not the default made for the base call, so a null props
            // argument leaves the empty collection in place.
            if (props?.SelectedTestDevices != null)
            {
                m_selectedTestDevices = props.SelectedTestDevices;
            }
        }

        public override RunnerTestFunction Modify(RunnerTestFunctionProperties props)
        {
            // Returns the same instance when the update changes no base property, so no copy is
            // made.
            if (!AreBasePropertiesChanging(props))
            {
                return this;
            }

            return new CircuitTestFunction(m_function, Properties.Update(props));
        }

        public override RunnerTestFunction CopyWithNewID()
        {
            // Takes a completed copy of the properties and clears its ID, so the new instance does
            // not carry this one's identifier.
            RunnerTestFunctionProperties props = Properties.Complete();
            props.ID = null;
            return new CircuitTestFunction(m_function, props);
        }

        protected override IEnumerable<Error> ResolveCore(Project preamble)
        {
            // Resets location and parameter count first, so a failed lookup leaves them cleared
            // rather than holding values from an earlier resolve.
            FunctionLocation = new FileLocation();
            FunctionParameterCount = 0;

            if (!preamble.TestFunctions.TestFunctionExists(this, out FileLocation location, out int parameters))
            {
                return new Error[] { new Error($"Unable to find test function {Function}.") };
            }

            FunctionLocation = location;
            FunctionParameterCount = parameters;

            return Enumerable.Empty<Error>();
        }

        public override void Visit(IRunnerTestFunctionVisitor visitor)
        {
            visitor.VisitCircuitFunction(this);
        }

        #region Rich Comparisons
        public override bool Equals(object obj)
        {
            return Equals(obj as CircuitTestFunction);
        }

        public override bool Equals(RunnerTestFunction other)
        {
            return Equals(other as CircuitTestFunction);
        }

        public bool Equals(CircuitTestFunction other)
        {
            if (other == null)
            {
                return false;
            }

            // Only the base comparison applies here, and the function name is compared only in
            // DeepEquals.
            return base.Equals(other);
        }

        public override bool DeepEquals(RunnerTestFunction other)
        {
            return DeepEquals(other as CircuitTestFunction);
        }

        public bool DeepEquals(CircuitTestFunction other)
        {
            if (other == null)
            {
                return false;
            }

            // Compare all properties
            if (!base.DeepEquals(other))
            {
                return false;
            }
            if (Function != other.Function)
            {
                return false;
            }

            return true;
        }

        public override int GetHashCode()
        {
            // Uses the base hash, so objects that are equal under Equals hash alike.
            return base.GetHashCode();
        }
        #endregion Rich Comparisons
    }
}
