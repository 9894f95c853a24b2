using System;

namespace MELMELIA.AppsCommon.BusinessLayer.Running
{
    /// <summary>
    /// Arguments for event when test is stopped.
    /// </summary>
    public class TestingStoppedEventArgs : RunFunctionEventArgs
    {
        /// <summary>
        /// The time taken to perform the test.
        /// </summary>
        public readonly TimeSpan TimeTaken;

        /// <summary>
        /// Initialises a new instance of the TestingStoppedEventArgs class.
        /// </summary>
        /// <param name="function">The function.</param>
        /// <param name="timeTaken">The time taken.</param>
        public TestingStoppedEventArgs(RunFunction function, TimeSpan timeTaken)
            : base(function)
        {
            // For a stop during post-testing, this is the elapsed time left by the last test
            // function's stopwatch.
            TimeTaken = timeTaken;
        }
    }
}
