/*
 * Runs schematic error checks through a check engine resolved once per process and hands the
 * results to an IViolationConsumer. Start, and StartIfNeeded when error levels were modified, run
 * the default schematic and project checks, replace existing violations and arm a flag.
 * StartLongRunning runs the long checks only while that flag is armed, adds their results to the
 * existing ones, then disarms the flag. As a result, long-running checks only execute after a
 * default run on the same instance.
 */
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Base.Utils;
using Melnotro.Sch.Interfaces.Verification;
using Melnotro.Sch.Data.Project;
using Project = Melnotro.Sch.Data.Project.Project;
using Melnotro.Sch.Interfaces.Compilation;

using NLog;
using System.Collections.Generic;
using System.Diagnostics;
using IoCProvider = Melnotro.Sch.Base.Utils.IoCProvider;

namespace Melnotro.Sch.Core.Verification
{
	/// <summary>
	/// Base project validator (ERC)
	/// </summary>
	public class ProjectValidator : IProjectValidator
	{
		/// <summary>
		/// Passed as the limit to the engine's RunLimitAndOrderByRelevance on every run.
		/// </summary>
		private const int MaxReportedViolations = 1000;

		private static readonly Logger Logger = LogManager.GetCurrentClassLogger();
		private readonly IViolationConsumer violationConsumer;

		public static IReadOnlyList<CheckType> DefaultCheckTypes { get; } = new List<CheckType>
		{
			CheckType.eSchematic,
			CheckType.eProject
		};

		public static IReadOnlyList<CheckType> LongRunningCheckTypes { get; } = new List<CheckType>
		{
			CheckType.eSchematicLong
		};

		/// <summary>
		/// Resolved once, when the type is first used; it is null when no IProjectValidatorProvider
		/// is registered.
		/// </summary>
		private static ICheckEngine Engine { get; } = IoCProvider.ResolveOptional<IProjectValidatorProvider>()?.GetCheckEngine();

		/// <summary>
		/// Set after each default run and cleared after a long-running run.
		/// </summary>
		private bool needStartLongRunning;

		/// <summary>
		/// Creates project validator.
		/// </summary>
		/// <param name="violationConsumer">Provides violation manager where generated violations are written to.</param>
		public ProjectValidator(IViolationConsumer violationConsumer)
		{
			this.violationConsumer = violationConsumer;
		}

		private void Start(ICompiledData compiledData, int projectVersion, IViolationManager violationManager, IReadOnlyList<CheckType> checkTypes, bool deleteExisting, string info)
		{
			Stopwatch timer = new Stopwatch();
			timer.Start();

			// deleteExisting is passed through to the consumer; true clears the previous
			// violations before adding the new ones.
			IEnumerable<ISchViolation> violations = Engine.RunLimitAndOrderByRelevance(compiledData, checkTypes, MaxReportedViolations);
			violationConsumer.Consume(violations, violationManager, deleteExisting);

			Logger.Info("(V{2}) ERC {1} completed ({0:g})", timer.Elapsed, info, projectVersion);
		}

		/// <inheritdoc/>
		public void Start(ProjectData project, ICompiledData compiledData, IViolationManager violationManager)
		{
			Start(compiledData, project.Version, violationManager, DefaultCheckTypes, true, "default");
			needStartLongRunning = true;
		}

		/// <inheritdoc/>
		public void StartIfNeeded(ProjectData project, ICompiledData compiledData, IViolationManager violationManager)
		{
			Project.ProjectOptions options = project.GetOptions();
			// Runs only when the error-level flag is set, and resets the flag first, so later
			// calls do nothing until the levels are modified again.
			if (options.WereErrorLevelsModified)
			{
				options.WereErrorLevelsModified = false;
				Start(compiledData, project.Version, violationManager, DefaultCheckTypes, true, "default");
				needStartLongRunning = true;
			}
		}

		/// <inheritdoc/>
		public void StartLongRunning(ProjectData project, ICompiledData compiledData, IViolationManager violationManager)
		{
			if ( needStartLongRunning )
			{
				// Passes deleteExisting as false, so long-running results are added to those from
				// the default run.
				Start(compiledData, project.Version, violationManager, LongRunningCheckTypes, false, "long running");
				needStartLongRunning = false;
			}
		}
	}
}
