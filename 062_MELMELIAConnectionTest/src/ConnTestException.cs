using System;

namespace MELMELIA.ConnectionTest
{
    [Serializable]
    public abstract class ConnTestException : Exception
    {
        /// <summary>
        /// args are applied with string.Format here, so format strings
        /// should not contain stray braces.
        /// </summary>
        public ConnTestException(string format, params object[] args) : base(string.Format(format,args))
        { }
    }

    [Serializable]
    public class ConnTestRuntimeException : ConnTestException
    {
        public ConnTestRuntimeException(string format, params object[] args) : base(format, args) { }
    }


    [Serializable]
    public class ConnTestSetupException : ConnTestException
    {
        public ConnTestSetupException(string format, params object[] args) : base(format, args) { }
    }
}
