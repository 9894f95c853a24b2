/*
 * Writes incoming violations into a violation manager, optionally clearing it first. It then sorts
 * the manager and logs the incoming count, the manager's total count and the elapsed time.
 */
using Melnotro.Sch.Interfaces.Verification;
using Melnotro.Sch.Base;

using NLog;
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace Melnotro.Sch.Core.Verification
{
	/// <summary>
	/// Attaches generated violations in given violation manager
	/// </summary>
	public class ViolationManagerConsumer : IViolationConsumer
	{
		private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

		/// <inheritdoc />
		public void Consume(IEnumerable<ISchViolation> violations, IViolationManager violationManager, bool deleteExisting)
		{
			Stopwatch timer = new Stopwatch();
			timer.Start();
			
			// A null manager throws before anything is cleared or enumerated.
			if (violationManager == null)
			{
				throw new ArgumentException("ViolationManager can't be null.");
			}

			if ( deleteExisting )
			{
				violationManager.ClearViolations();
			}

			int violationsCount = 0;
			// The sequence is enumerated once here, and each item is counted and added. The logged
			// incoming count can therefore differ from the manager's total when existing
			// violations were kept.
			foreach ( var violation in violations )
			{
				++violationsCount;
				violationManager.AddViolation(violation);
			}

			// Sorting happens once, after all additions.
			violationManager.Sort();

			Logger.Info("ViolationManagerConsumer (Incoming violations:{0}, Total violations:{1}, Delete existing:{2}) ({3:g})",
				violationsCount, violationManager.GetViolations().Count, deleteExisting, timer.Elapsed);
		}
	}
}
