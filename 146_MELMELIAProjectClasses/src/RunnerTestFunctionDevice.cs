/*
 * Represents a test function on a device, optionally qualified by a board name. Parse splits
 * dotted text into a DeviceRef and a function name. The public Resolve stores the project in
 * m_project, finds the board by name when one is given, and then calls the private Resolve. That
 * overload resolves the device against the circuit and board and looks the function up in the
 * project's test function list. Write emits the board (when specified), reference and function as
 * quoted, dot-separated names.
 */
using MELMELIA.Common.TestCode;
using MELMELIA.Common;
using MELMELIA.NetClasses;

namespace MELMELIA.ProjectClasses
{
    /// <summary>
    /// A test function in a UI either on a device or on an entire circuit.
    /// </summary>
    [TestNoMutate]
    public class RunnerTestFunctionDevice : RunnerTestFunction
    {
        private readonly string m_function;
        /// <summary>
        /// Set only by Resolve(Project) and read by the private Resolve overload, so it stays null
        /// until the public Resolve has run.
        /// </summary>
        private Project m_project;

        public readonly DeviceRef Device;

        public override string Function
        {
            get { return m_function; }
        }

        public override string DisplayName
        {
            get { return Device.DisplayName + "." + Function; }
        }

        public RunnerTestFunctionDevice(DeviceRef device, string function)
        {
            Device = device;
            m_function = function;
        }

        /// <summary>
        /// Sets Resolved directly from the caller and skips any lookup.
        /// </summary>
        internal RunnerTestFunctionDevice(DeviceRef device, string function, bool resolved)
        {
            Device = device;
            m_function = function;
            Resolved = resolved;
        }

        public override void Detach()
        {
            base.Detach();
            // Detaching the function also detaches its device reference.
            Device.Detach();
        }

        public override void Resolve(Project preamble)
        {
            m_project = preamble;
            // A null board name resolves the device against the circuit alone, with a null board
            // passed through.
            if (Device.BoardName == null)
            {
                Resolve(m_project.NCCircuit, null);
            }
            else
            {
                Board board;
                if (m_project.Boards.TryGetValue(Device.BoardName, out board))
                {
                    Resolve(m_project.NCCircuit, board.NCBoard);
                }
                else
                {
                    // The device is detached and Resolved cleared before the throw, so the
                    // function is left unresolved when its board name is unknown.
                    Device.Detach();
                    Resolved = false;
                    throw new ResolveException("Function {0}: Board {1} not found.", DisplayName, Device.BoardName); 
                }
            }
        }

        private void Resolve(NCCircuit circuit, NCBoard board)
        {
            FunctionLocation = new FileLocation();
            try
            {
                Device.Resolve(circuit, board);
            }
            catch (ResolveException ex)
            {
                Resolved = false;
                // The device's failure is rethrown with this function's display name in front of
                // the original message; the original exception is not attached as an inner
                // exception.
                throw new ResolveException("Function {0}: {1}", DisplayName, ex.Message);
            }

            FileLocation location;
            if (m_project.TestFunctions.TestFunctionExists(this, out location))
            {
                // Resolved copies the device's state rather than being set to true, so a function
                // that is found stays unresolved while its device is unresolved.
                Resolved = Device.Resolved;
                ResolveCheck.Error = null;
                FunctionLocation = location;
            }
            else
            {
                Resolved = false;
                Error error = new Error("Unable to find test function {0} on device {1}", Function, Device.ToDescriptor());
                // The error is tagged with the test functions screen before it is thrown.
                error.Screens = new[] { ScreenId.TestFunctions };
                throw new ResolveException(error);
            }
        }

        public override void Write(WriteContext writer)
        {
            // With a board specified the line is "Board.Ref.Function;", otherwise "Ref.Function;",
            // and each part is quoted separately.
            if (Device.BoardSpecified)
            {
                writer.WriteLine("{0}.{1}.{2};", WriteContext.QuotePreambleName(Device.BoardName), WriteContext.QuotePreambleName(Device.Reference), WriteContext.QuotePreambleName(Function));
            }
            else
            {
                writer.WriteLine("{0}.{1};", WriteContext.QuotePreambleName(Device.Reference), WriteContext.QuotePreambleName(Function));
            }
        }

        public override void Visit(IRunnerTestFunctionVisitor visitor)
        {
            visitor.VisitDeviceFunction(this);
        }

        public static RunnerTestFunction Parse(string desc)
        {
            if (desc.StartsWith("Function"))
            {
                // "Function.U1.RUN" splits into 3 words, giving DeviceRef("U1") and "RUN".
                // "Function.B1.U1.RUN" splits into 4 words, giving DeviceRef("B1", "U1") and
                // "RUN". Any other count, such as a name containing an extra dot, is rejected.
                string[] words = desc.Split('.');
                string func;
                DeviceRef device;
                switch (words.Length)
                {
                    case 3:
                        device = new DeviceRef(words[1]);
                        func = words[2];
                        break;
                    case 4:
                        device = new DeviceRef(words[1], words[2]);
                        func = words[3];
                        break;
                    default:
                        throw new ParseException("Invalid format.");
                }

                return new RunnerTestFunctionDevice(device, func);
            }
            else
            {
                throw new ParseException("Invalid format.");
            }
        }
        
        public static bool operator ==(RunnerTestFunctionDevice lhs, RunnerTestFunctionDevice rhs)
        {
            if ((object)lhs == null && (object)rhs == null)
            {
                return true;
            }
            if ((object)lhs == null || (object)rhs == null)
            {
                return false;
            }

            // Two functions are equal when their names match and their devices compare equal under
            // DeviceRef's != operator.
            if (lhs.Function != rhs.Function)
            {
                return false;
            }
            if (lhs.Device != rhs.Device)
            {
                return false;
            }
            return true;
        }

        public static bool operator !=(RunnerTestFunctionDevice lhs, RunnerTestFunctionDevice rhs)
        {
            return !(lhs == rhs);
        }

        public override bool Equals(object obj)
        {
            if (!(obj is RunnerTestFunctionDevice))
            {
                return false;
            }

            return this == (RunnerTestFunctionDevice)obj;
        }
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
