/*
 * Models the CONNTEST runner test function, which has nothing to resolve. It writes itself as the
 * single statement CONNTEST; and dispatches to the visitor's connection-test method.
 */
using MELMELIA.Common;
using MELMELIA.Common.TestCode;

namespace MELMELIA.ProjectClasses
{
    [TestNoMutate]
    public class RunnerTestFunctionConnTest : RunnerTestFunction
    {
        public override string DisplayName => "CONNTEST";
        public override string Function => "CONNTEST";

        /// <summary>
        /// Starts out resolved because there are no symbols to look up.
        /// </summary>
        public RunnerTestFunctionConnTest()
        {
            Resolved = true;
        }

        public override void Resolve(Project preamble)
        {
            Resolved = true; // Nothing to do
        }

        public override void Write(WriteContext writer)
        {
            writer.WriteLine("CONNTEST;");
        }

        public override void Visit(IRunnerTestFunctionVisitor visitor)
        {
            visitor.VisitConnTestFunction(this);
        }

        public static RunnerTestFunction Parse(string desc)
        {
            // Only the exact, case-sensitive text Function.CONNTEST is accepted, and anything
            // else, null included, raises ParseException.
            if (desc == "Function.CONNTEST")
                return new RunnerTestFunctionConnTest();
            throw new ParseException("Invalid format.");
        }
    }
}
