/*
 * Writes benchmark lines at debug level. Start creates a token, whose stopwatch is already
 * running, and logs it. LogIntermediateInfo and Stop add the elapsed time, and Stop halts the
 * token before logging so the final figure is fixed.
 */
using Melnotro.Edp.Search.Common.Interfaces;
using Melnotro.Edp.Search.Common.Interfaces.Benchmark;

namespace Melnotro.Edp.Search.Common.View.Utils
{
	public class BenchmarkLogger : IBenchmarkLogger
	{
		private readonly ILogger logger;

		public BenchmarkLogger(ILogger logger)
		{
			this.logger = logger;
		}

		public IBenchmarkToken Start(string description, string info)
		{
			var token = new BenchmarkToken(description);

			Log(token, "Started", info, false);

			return token;
		}

		public void LogIntermediateInfo(IBenchmarkToken token, string info)
		{
			Log(token, "Log", info, true);
		}

		public void Stop(IBenchmarkToken token, string info = null)
		{
			token.Stop();

			Log(token, "Finished", info, true);
		}

		private void Log(IBenchmarkToken token, string action, string info, bool writeElapsedTime)
		{
			// Example: token 7 "Search" stopped at 120 ms with info "10 hits" logs "CS benchmark
			// [7] - Search - Finished - Elapsed 120 ms - 10 hits"; start lines omit the elapsed
			// part.
			var message = $"CS benchmark [{token.Id}] - {token.Description} - {action}";

			if (writeElapsedTime)
			{
				message += $" - Elapsed {token.GetElapsedMs()} ms";
			}

			if (!string.IsNullOrEmpty(info))
			{
				message += " - " + info;
			}

			logger.Debug(message);
		}
	}
}
