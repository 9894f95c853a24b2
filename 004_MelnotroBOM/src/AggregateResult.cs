/*
 * Collects exceptions from failed operations into one list, and Success means that list is empty.
 * Every read and write takes errorsLock, and Errors returns a copied array, so a caller can
 * enumerate it while other threads keep adding.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Melnotro.BOM
{
	public class AggregateResult : IAggregateResult
	{
		private readonly List<Exception> errors = new List<Exception>();
		private readonly object errorsLock = new object();

		public AggregateResult() { }

		public AggregateResult(IEnumerable<Exception> errors)
		{
			AddErrors(errors);
		}

		/// <summary>
		/// Only results whose Success is false contribute, each with its Error; successful results
		/// add nothing.
		/// </summary>
		public AggregateResult(IEnumerable<IResult> results)
			: this(results.Where(r => !r.Success).Select(r => r.Error))
		{ }

		public AggregateResult(IEnumerable<IAggregateResult> results)
			: this(results.Where(r => !r.Success).SelectMany(r => r.Errors))
		{ }

		public bool Success
		{
			get
			{
				lock (errorsLock)
				{
					return errors.Count == 0;
				}
			}
		}

		public IEnumerable<Exception> Errors
		{
			get
			{
				lock (errorsLock)
				{
					return errors.ToArray();
				}
			}
		}

		public void AddError(Exception error)
		{
			lock (errorsLock)
			{
				// An AggregateException is flattened, so nested aggregates are stored as their
				// leaf exceptions and not as one wrapper.
				var aggregateException = error as AggregateException;
				if (aggregateException != null)
					errors.AddRange(aggregateException.Flatten().InnerExceptions);
				else
					errors.Add(error);
			}
		}

		public void AddErrors(IEnumerable<Exception> errors)
		{
			lock (errorsLock)
			{
				errors.ForEach(e => AddError(e));
			}
		}

		public void ClearErrors()
		{
			lock (errorsLock)
			{
				errors.Clear();
			}
		}

		public void ClearDuplicatedErrors()
		{
			lock (errorsLock)
			{
				var uniqueErrors = errors.Distinct(ExceptionComparer.TypeAndMessage);
				errors.RemoveAll(e => !uniqueErrors.Contains(e));
			}
		}
	}
}
