/*
 * Runs an async delegate over every element of a sequence with bounded concurrency. The source is
 * split into a fixed number of dynamic partitions, each partition is drained one element at a time
 * by its own async loop, and all the loops are awaited together.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace MELMELIA.Threading
{
	public static class ParallelAsync
	{
		public static async Task<IEnumerable<TResult>> ParallelForEachAsync<TSource, TResult>(this IEnumerable<TSource> source, Func<TSource, Task<TResult>> action, int? maxThreads = null)
		{
			// Defaults to one partition per logical processor, so with 8 processors at most 8
			// delegate calls are in flight at once.
			int partitionCount = maxThreads ?? Environment.ProcessorCount;

			var x = await Task.WhenAll((from partition in Partitioner.Create(source).GetPartitions(partitionCount).AsParallel() select ProcessPartition(partition)));
			// The lists are joined partition by partition, so the result order need not match the
			// source order.
			return x.SelectMany(i => i);

			async Task<IEnumerable<TResult>> ProcessPartition(IEnumerator<TSource> partition)
			{
				List<TResult> result = new List<TResult>();

				using (partition)
				{
					while (partition.MoveNext())
					{
						TResult value = await action(partition.Current);
						result.Add(value);
					}
				}
				return result;
			}
		}

		public static async Task ParallelForEachAsync<TSource>(this IEnumerable<TSource> source, Func<TSource, Task> action, int? maxThreads = null)
		{
			int partitionCount = maxThreads ?? Environment.ProcessorCount;

			await Task.WhenAll((from partition in Partitioner.Create(source).GetPartitions(partitionCount).AsParallel() select ProcessPartition(partition)));

			async Task ProcessPartition(IEnumerator<TSource> partition)
			{
				using (partition)
				{
					while (partition.MoveNext())
					{
						await action(partition.Current);
					}
				}
			}
		}
	}
}
