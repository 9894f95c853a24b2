using System;
using System.Collections.Generic;
using System.Linq;
using MELMELIA.Common;
using MELMELIA.Errors;
using MELMELIA.IO;

namespace MELMELIA.ProjectClasses
{
    /// <summary>
    /// Represents a <see cref="Function"/> on a board or device.
    /// </summary>
    public class DeviceTestFunction : RunnerTestFunction, IEquatable<DeviceTestFunction>
    {
        #region Properties
        /// <summary>
        /// Identifies the device on which this test function is declared.
        /// </summary>
        public DeviceRef Device { get; }

        /// <summary>
        /// The name of the test function as defined on the device.
        /// </summary>
        public override string Function { get; }

        /// <summary>
        /// Indicates from which file <see cref="Function"/> is defined, or <c>null</c> if the filename does not need to be specified.
        /// </summary>
        public string Filename { get; private set; } = null;

        public override string DefaultDisplayName => $"{Device.DisplayName}.{Function}";

        /// <summary>
        /// Set during resolve; when true, a missing Filename is filled in from the location where
        /// the function is found.
        /// </summary>
        internal bool RequiresFilenameToResolve { get; private set; } = false;
        #endregion Properties

        /// <summary>
        /// Initializes a new instance of <see cref="DeviceTestFunction"/>.
        /// </summary>
        /// <param name="device">Required. The device on which <paramref name="function"/> is defined, cannot be null.</param>
        /// <param name="function">Required. Not null or empty. The test function to be run.</param>
        /// <param name="props">The properties of this test function. Uses <see cref="RunnerTestFunctionProperties.Default"/> if not specified.</param>
        /// <param name="filename">The filename to be specified when calling the test function, if required.</param>
        public DeviceTestFunction(DeviceRef device, string function, RunnerTestFunctionProperties props = null, string filename = null) : base(props ?? new RunnerTestFunctionProperties())
        {
            // Throws for a null device or an empty function name, so later members can use them
            // without null checks.
            Device = Guard.AgainstNull(device, nameof(device));
            Function = Guard.AgainstNullOrEmptyString(function, nameof(function));
            Filename = filename;
        }

        public override RunnerTestFunction Modify(RunnerTestFunctionProperties props)
        {
            if (!AreBasePropertiesChanging(props))
            {
                return this;
            }

            return new DeviceTestFunction(Device, Function, Properties.Update(props), Filename);
        }

        public override RunnerTestFunction CopyWithNewID()
        {
            RunnerTestFunctionProperties props = Properties.Complete();
            props.ID = null;
            return new DeviceTestFunction(Device, Function, props, Filename);
        }

        public override void Detach()
        {
            base.Detach();
            Device.Detach();
        }

        protected override IEnumerable<Error> ResolveCore(Project preamble)
        {
            // Clears any results from an earlier resolve before the device and function are
            // checked again.
            FunctionLocation = new FileLocation();
            FunctionParameterCount = 0;

            // Ensure the device is correct with respect to the project
            Error error = ResolveDevice(preamble);
            // Stops at a device error, so the function lookup only runs against a device that has
            // been resolved.
            if (error != null)
            {
                return new Error[]{ error };
            }

            // Collect parameter information
            RequiresFilenameToResolve = preamble.TestFunctions.RequiresFilenameToResolve(this);


            // Check that the function exists on the selected device
            if (!preamble.TestFunctions.TestFunctionExists(this, out FileLocation location, out int parameters))
            {
                return new Error[]{ new Error($"Unable to find test function {Function} on device {Device.ToLink()}") };
            }

            // Resolve the filename, location, and parameter information
            if (RequiresFilenameToResolve && string.IsNullOrEmpty(Filename))
            {
                Filename = location.FileName;
            }

            FunctionLocation = location;
            FunctionParameterCount = parameters;

            return Enumerable.Empty<Error>();
        }

        protected Error ResolveDevice(Project preamble)
        {
            // A null board name means the device belongs to the circuit itself, so no board is
            // passed.
            if (Device.BoardName == null)
            {
                return Device.Resolve(preamble, null);
            }

            if (preamble.Boards.TryGetValue(Device.BoardName, out Board board))
            {
                return Device.Resolve(preamble, board.NCBoard);
            }
            else
            {
                // Detaches the device so it holds no state from an earlier resolve against a board
                // that is now missing.
                Device.Detach();
                return new Error($"Board {Device.BoardName} not found.");
            }
        }

        public override void Visit(IRunnerTestFunctionVisitor visitor)
        {
            visitor.VisitDeviceFunction(this);
        }

        #region Rich Comparisons
        public override bool Equals(object obj)
        {
            return Equals(obj as DeviceTestFunction);
        }

        public override bool Equals(RunnerTestFunction other)
        {
            return Equals(other as DeviceTestFunction);
        }

        public bool Equals(DeviceTestFunction other)
        {
            if (other == null)
            {
                return false;
            }

            // Unlike DeepEquals, this comparison leaves Function to the base class and compares
            // only the device and filename here.
            return Device.Equals(other.Device) &&
                    PathUtils.PathsEqual(Filename, other.Filename) &&
                    base.Equals(other);
        }

        public override bool DeepEquals(RunnerTestFunction other)
        {
            return DeepEquals(other as DeviceTestFunction);
        }

        public bool DeepEquals(DeviceTestFunction other)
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
            if (!PathUtils.PathsEqual(Filename, other.Filename))
            {
                return false;
            }
            if (!Device.Equals(other.Device))
            {
                return false;
            }

            return true;
        }

        public override int GetHashCode()
        {
            // Filename is left out of the hash because path comparison may treat differently
            // written paths as equal.
            return HashCode.Combine(Device, base.GetHashCode());
        }
        #endregion Rich Comparisons

        public override void RenameBoard(string oldName, string newName)
        {
            // Only devices on the renamed board change; devices on the circuit, whose board name
            // is null, keep theirs.
            if (Device != null)
            {
                if (Device.BoardName == oldName)
                {
                    Device.RenameBoard(newName);
                }
            }

            base.RenameBoard(oldName, newName);
        }
    }
}
