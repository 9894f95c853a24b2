using System;

namespace Melnotro.BOM
{
    /// <summary>
    /// Results of the supplier data queries: data on success, the cause on failure.
    /// </summary>
    internal sealed class Result<T> : IResult<T>
    {
        private Result(bool success, Exception error, T data)
        {
            Success = success;
            Error = error;
            Data = data;
        }

        public bool Success { get; }
        public Exception Error { get; }
        public T Data { get; }

        public static IResult<T> Succeeded(T data) => new Result<T>(true, null, data);

        public static IResult<T> Failed(Exception error) => new Result<T>(false, error, default(T));
    }
}
