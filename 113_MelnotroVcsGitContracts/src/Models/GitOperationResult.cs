/*
 * Immutable Git call outcome: the shared Success instance has no message, and both public
 * constructors build failures carrying a message.
 */
using System;

namespace Melnotro.Vcs.Git.Contracts.Models
{
    /// <summary>
    /// Fail is the zero value, so a default or uninitialized GitOperationResult reports IsSuccess
    /// as false.
    /// </summary>
    public enum ResultType { Fail, Success }

    public struct GitOperationResult
    {
        private readonly ResultType result;

        public static GitOperationResult Success { get; } = new GitOperationResult(ResultType.Success);

        private GitOperationResult(ResultType result, string message = null)
        {
            this.result = result;
            Message = message;
        }

        public GitOperationResult(string message) : this(ResultType.Fail, message)
        {
        }

        public GitOperationResult(Exception exception) : this(ResultType.Fail, exception.Message)
        {
        }

        public bool IsSuccess => result == ResultType.Success;

        public string Message { get; }
    }
}
