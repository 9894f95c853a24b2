/*
 * Splits a sequence lazily into consecutive lists of batchSize items, the last one possibly
 * shorter, reading the source once: five items with batchSize 2 give [1,2], [3,4], [5].
 */
using System.Collections.Generic;
using System.Linq;

namespace Melnotro.BOM
{
	public static class BatchExtensions
	{
		public static IEnumerable<IEnumerable<T>> Batch<T>(this IEnumerable<T> items, int batchSize)
		{
			return new BatchHelper<T>(items, batchSize);
		}

		private sealed class BatchHelper<T> : IEnumerable<IEnumerable<T>>
		{
			private readonly IEnumerable<T> items;
			private readonly int batchSize;
			/// <summary>
			/// Shared by GetEnumerator and GetNextBatch; true means the enumerator rests on an item
			/// that has not been yielded yet.
			/// </summary>
			private bool hasMoreItems;

			public BatchHelper(IEnumerable<T> items, int batchSize)
			{
				this.items = items;
				this.batchSize = batchSize;
			}

			public IEnumerator<IEnumerable<T>> GetEnumerator()
			{
				using (var enumerator = items.GetEnumerator())
				{
					hasMoreItems = enumerator.MoveNext();
					// ToList drains each batch before this test runs again, so hasMoreItems is
					// current when it is checked.
					while (hasMoreItems)
						yield return GetNextBatch(enumerator).ToList();
				}
			}

			System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
			{
				return GetEnumerator();
			}

			private IEnumerable<T> GetNextBatch(IEnumerator<T> enumerator)
			{
				for (int i = 0; i < batchSize; i++)
				{
					yield return enumerator.Current;

					hasMoreItems = enumerator.MoveNext();
					if (!hasMoreItems)
						yield break;
				}
			}
		}
	}
}
