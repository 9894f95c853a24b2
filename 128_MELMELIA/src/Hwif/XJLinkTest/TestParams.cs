using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace MELMELIA.Hwif.XJLinkTest
{
    /// <summary>
    /// Information passed to the test controller to describe the tests to be run.
    /// </summary>
    public class TestParams
    {
        /// <summary>
        /// True for an operator-conducted test (i.e. where there must be a user prompting during the test).
        /// False for an automated test (i.e. the test controller will not require any user input).
        /// </summary>
        /// <remarks>
        /// Setting this to false means that the user running the test is not able to provide
        /// (amongst other things) loopback information. Therefore, any tests that require
        /// loopback to be available must recognise that user prompting is off and handle
        /// the situation accordingly.
        /// </remarks>
        [field: MarshalAs(UnmanagedType.U1)] public bool IsInteractive { get; set; } = true;

        /// <summary>
        /// Does the unit being tested have a loopback connected.
        /// </summary>
        [field: MarshalAs(UnmanagedType.U1)] public bool HaveLoopBack { get; set; }

        /// <summary>
        /// The tests to run.
        /// </summary>
        public IEnumerable<IXJLinkTestItem> SelectedTests { get; set; }
    }
}
