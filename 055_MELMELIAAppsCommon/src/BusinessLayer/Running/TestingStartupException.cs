using System;
using System.Runtime.Serialization;
using MELMELIA.XJEase;

namespace MELMELIA.AppsCommon.BusinessLayer.Running
{
    /// <summary>
    /// Exception thrown by <see cref="TestingController"/> when it was not able to start testing
    /// (not including when testing phase finishes early due to failed test result).
    /// </summary>
    [Serializable]
    public class TestingStartupException : XJEaseRuntimeException
    {
        /// <summary>
        /// Initialises a new instance of the TestingStartupException class.
        /// </summary>
        /// <param name="message">The message.</param>
        public TestingStartupException(string message)
            : base(message)
        {

        }

        /// <summary>
        /// Initialises a new instance of the TestingStartupException class.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="inner">The inner exception.</param>
        public TestingStartupException(string message, Exception inner)
            : base(message, inner)
        {

        }

        /// <summary>
        /// Initialises a new instance of the TestingStartupException class.
        /// </summary>
        /// <param name="info">The serialisation info.</param>
        /// <param name="context">The streaming context.</param>
        protected TestingStartupException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {

        }
    }
}
