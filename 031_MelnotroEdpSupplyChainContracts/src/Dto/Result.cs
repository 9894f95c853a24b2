/*
 * Gives success-or-failure outcomes, with a payload (Result<T>) or without (Result). The
 * constructors are protected, so instances come only from the static Succeeded and Failed
 * factories. A success sets Success true and leaves Error null; a failure sets Success false,
 * stores the exception and leaves Data at its default.
 */
using System;
using Melnotro.Edp.SupplyChain.Contracts.Exceptions;

namespace Melnotro.Edp.SupplyChain.Contracts.Dto
{
    public class Result<T> : IResult<T>
    {
        protected Result(T data)
        {
            Success = true;
            Data = data;
        }

        protected Result(Exception error)
        {
            Success = false;
            Error = error;
        }

        /// <summary>
        /// Data is stored as given; a null payload still counts as a success.
        /// </summary>
        public static IResult<T> Succeeded(T data)
        {
            return new Result<T>(data);
        }

        public static IResult<T> Failed(Exception error)
        {
            return new Result<T>(error);
        }

        /// <summary>
        /// The text is wrapped in a new SupplyChainException, so callers always get an exception in
        /// Error.
        /// </summary>
        public static IResult<T> Failed(string error)
        {
            return new Result<T>(new SupplyChainException(error));
        }

        public bool Success { get; }

        public Exception Error { get; }

        public T Data { get; }
    }

    public class Result : IResult
    {
        protected Result()
        {
            Success = true;
        }

        protected Result(Exception error)
        {
            Success = false;
            Error = error;
        }

        public static IResult Succeeded()
        {
            return new Result();
        }

        public static IResult Failed(Exception error)
        {
            return new Result(error);
        }

        public static IResult Failed(string error)
        {
            return new Result(new SupplyChainException(error));
        }

        public bool Success { get; }

        public Exception Error { get; }
    }
}
