/*
 * Timing handle whose stopwatch runs from construction until Stop. Its Id comes from a static
 * counter incremented atomically, so tokens made on different threads get distinct ids starting at
 * 1.
 */
using System.Diagnostics;
using System.Threading;
using Melnotro.Edp.Search.Common.Interfaces.Benchmark;

namespace Melnotro.Edp.Search.Common.View.Utils
{
	public class BenchmarkToken : IBenchmarkToken
	{
		private readonly Stopwatch stopwatch = new Stopwatch();

		private static int counter;

		public int Id { get; }

		public string Description { get; }

		public BenchmarkToken(string description)
		{
			this.Id = Interlocked.Increment(ref counter);
			this.Description = description;
			stopwatch.Start();
		}

		public void Stop()
		{
			stopwatch.Stop();
		}

		public long GetElapsedMs()
		{
			return stopwatch.ElapsedMilliseconds;
		}
	}
}
