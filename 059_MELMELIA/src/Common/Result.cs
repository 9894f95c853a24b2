/*
 * Describes the outcome of an operation as a state (success, failure or cancelled) plus a sequence
 * of errors, with Result<T> also carrying an item. Static factories build both forms; WithItem
 * attaches an item to an untyped result by taking over its state and errors, so a plain Result can
 * be widened into a Result<T>.
 */
using System.Collections.Generic;
using System.Linq;
using MELMELIA.Errors;

namespace MELMELIA.Common {
    public sealed class Result<T> : Result {
        public T Item { get; }

        public Result(T item, ResultState state, IEnumerable<Error> errors)
            : base(state, errors) {
            Item = item;
        }

        /// <summary>
        /// Converting a null Result&lt;T&gt; throws NullReferenceException, since Item is read from
        /// it; failed and cancelled results give whatever item they hold, often default.
        /// </summary>
        public static implicit operator T(Result<T> result) {
            return result.Item;
        }

        public Result WithoutItem() {
            return new Result(State, Errors);
        }
    }

    public class Result {
        public ResultState State { get; }
        public bool IsSuccess => State == ResultState.Success;
        public IEnumerable<Error> Errors { get; }

        public Result(ResultState state, IEnumerable<Error> errors) {
            State = state;
            Errors = errors;
        }

        public static Result Success(params Error[] errors) {
            return Success(errors.AsEnumerable());
        }
        /// <summary>
        /// Unlike Success&lt;T&gt;, a null errors argument is stored as null here rather than
        /// replaced by an empty sequence.
        /// </summary>
        public static Result Success(IEnumerable<Error> errors) {
            return new Result(ResultState.Success, errors);
        }

        public static Result Failure(params Error[] errors) {
            return Failure(errors.AsEnumerable());
        }
        public static Result Failure(IEnumerable<Error> errors) {
            return new Result(ResultState.Failure, errors);
        }

        public static Result Cancelled() {
            return new Result(ResultState.Cancelled, Enumerable.Empty<Error>());
        }

        public static Result<T> Success<T>(T item, IEnumerable<Error> errors = null) {
            return new Result<T>(item, ResultState.Success, errors ?? Enumerable.Empty<Error>());
        }

        public static Result<T> Failure<T>(T item, IEnumerable<Error> errors) {
            return new Result<T>(item, ResultState.Failure, errors);
        }
        public static Result<T> Failure<T>(params Error[] errors) {
            return Failure<T>(errors.AsEnumerable());
        }
        public static Result<T> Failure<T>(IEnumerable<Error> errors) {
            // The item is default(T), e.g. null for reference types or 0 for int.
            return Failure<T>(item: default, errors);
        }

        public static Result<T> Cancelled<T>() {
            return new Result<T>(item: default, ResultState.Cancelled, Enumerable.Empty<Error>());
        }

        /// <summary>
        /// Cancelled drops the errors of this result; a state value outside the three named ones
        /// gives null.
        /// </summary>
        private Result<T> Combine<T>(T item) {
            return State switch
            {
                ResultState.Success   => Success(item, Errors),
                ResultState.Failure   => Failure(item, Errors),
                ResultState.Cancelled => Cancelled<T>(),
                _                     => null,
            };
        }

        /// <summary>
        /// A null result counts as success with no errors.
        /// </summary>
        public static Result<T> WithItem<T>(Result result, T item) {
            return result == null
                ? Success(item)
                : result.Combine(item);
        }
    }
}
