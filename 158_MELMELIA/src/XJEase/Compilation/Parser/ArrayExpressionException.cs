/*
 * Carries an array check message; ArrayAssignmentCheck catches it and stores the message.
 */
using System;

namespace MELMELIA.XJEase.Compilation.Parser
{
    [Serializable]
    public class ArrayExpressionException : Exception
    {
        public ArrayExpressionException() { }
        public ArrayExpressionException(string message) : base(message) { }
    }
}
