/*
 * Turns signal-harness connection links into compiled signals, once for each hierarchy path in
 * which the link's schematic appears. For each link and path, a harness-level signal is created
 * and stored, unless that visit is already recorded or the link is masked. If that signal has
 * non-pin objects, each entry unwind of the harness definition is walked. Each unwound entry path
 * yields one of two results: a plain signal, or, when its first entry is a bus-signals label, a
 * bus signal, a wide signal and one sub-signal per bus member, linked to each other by id. The
 * visited set in CompilationState gates every creation, so a combination already visited is
 * skipped.
 */
using Melnotro.Sch.Compilation.Model;
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Core.Extensions;
using Melnotro.Sch.Core.Model;
using Melnotro.Sch.Data.Project.Harness;
using Melnotro.Sch.SignalCreator.Model;
using Melnotro.Sch.SignalCreator.Project;
using Melnotro.Sch.SignalCreator.Signals;
using Melnotro.Sch.SignalCreator.Utils;
using System.Linq;

namespace Melnotro.Sch.Compilation.Compiler.Processors
{
	internal class HarnessLinksProcessor : IObjectsProcessor
	{
		private readonly SignalsCreator signalsCreator;
		private readonly CompiledData compiledData;

		public HarnessLinksProcessor(SignalsCreator signalsCreator, CompiledData compiledData)
		{
			this.signalsCreator = signalsCreator;
			this.compiledData = compiledData;
		}

		public void Process(CompilationState compilationState)
		{
			ProjectHierarchies hierarchies = compiledData.Hierarchies;

			foreach (var signalHarnessLink in compiledData.Project
				.GetConnectionLinksByType(ConnectionType.SignalHarness))
			{
				foreach (var hierarchyPath in hierarchies.GetAllHierarchy(signalHarnessLink.GetSchematicId()))
				{
					ProcessSignalHarnessLink(signalHarnessLink, hierarchyPath, compilationState);
				}
			}
		}

		private void ProcessSignalHarnessLink(
			ConnectionLink signalHarnessLink,
			HierarchyPath hierarchyPath,
			CompilationState compilationState)
		{
			var schematic = signalsCreator.GetSchematic(signalHarnessLink.GetSchematicId());

			// The harness-level visit key has no index and an empty entries path. The method stops
			// if that key is already recorded, or if the compile mask excludes the link.
			if (compilationState.VisitedConnectionLinks
					.Contains(CompilationState.CreateConnectionLinkVisit(
						signalHarnessLink,
						hierarchyPath,
						null,
						HarnessEntriesPath.Empty,
						null)) ||
				schematic.GetCompileMasksCollector().IsMasked(
					signalHarnessLink,
					schematic.GetCoreObject))
			{
				return;
			}

			var signalInfo = signalsCreator.CreateSignal(signalHarnessLink, hierarchyPath, null, null, null);
			// The visit is recorded before the entries are unwound. No visited pins are added for
			// the harness-level signal.
			compilationState.AddVisitedConnectionLinks(signalInfo);

			compiledData.AddHarnessSignal(signalInfo);

			// Entry signals are built only when the harness signal reaches something besides pins.
			// A harness that touches only pins stops here.
			if (ConnectionSignalUtils.GetCountOfNonPinObjects(signalInfo) != 0)
			{
				ProcessSignalHarnessLinkSignals(signalHarnessLink, hierarchyPath, compilationState);
			}
		}

		private void ProcessSignalHarnessLinkSignals(
			ConnectionLink signalHarnessLink,
			HierarchyPath hierarchyPath,
			CompilationState compilationState)
		{
			var project = compiledData.Project;

			var harnessTypeToUse = ProcessorsUtils.GetHarnessTypeToUse(
				signalHarnessLink,
				signalHarnessLink.GetSchematic(project.Schematics));

			// With no harness type there is no definition to unwind, so only the harness-level
			// signal stored by the caller remains.
			if (harnessTypeToUse == null)
			{
				return;
			}

			foreach (HarnessEntryDef[] unwinds in project.HarnessDefinitions
				.GetHarnessDef(harnessTypeToUse)
				.EntriesUnwind)
			{
				// The unwind is reversed before the path is built, so harnessEntriesPath[0] is the
				// last array element. For example, unwind [A, B, C] gives the path C, B, A, and C
				// is the entry tested as a bus label.
				var inputHarnessDefEntries = unwinds.Reverse().ToList();

				var harnessEntriesPath = new HarnessEntriesPath(
					inputHarnessDefEntries.Select(harEntryDef => harEntryDef.Value),
					inputHarnessDefEntries.Select(harEntryDef => harEntryDef.HarnessType));

				BusSignals busSignals = BusSignals.Create(harnessEntriesPath[0]);

				if (busSignals.IsBusSignalsLabel())
				{
					ProcessHarnessEntriesPathWithBusExit(
						harnessEntriesPath,
						busSignals,
						signalHarnessLink,
						hierarchyPath,
						compilationState);
				}
				else
				{
					// This key has the same shape as the harness-level key but carries the real
					// entries path, so each unwound path yields at most one plain signal.
					var visit = CompilationState.CreateConnectionLinkVisit(
						signalHarnessLink,
						hierarchyPath,
						null,
						harnessEntriesPath,
						null);

					if (!compilationState.VisitedConnectionLinks.Contains(visit))
					{
						var signalInfo = signalsCreator.CreateSignal(
							signalHarnessLink,
							hierarchyPath,
							null,
							null,
							harnessEntriesPath);

						compilationState.AddVisitedConnectionLinks(signalInfo);
						// Pins are read from signalsCreator right after this CreateSignal call and
						// attributed to this signal.
						compilationState.AddVisitedPins(signalsCreator.GetVisitedPins(), signalInfo);

						compiledData.AddSignal(signalInfo);
					}
				}
			}
		}

		/// <summary>
		/// Visit indexes separate the tiers for one entries path: -1 keys the bus signal, -2 the
		/// wide signal, and 0 to Count-1 the member sub-signals.
		/// </summary>
		private void ProcessHarnessEntriesPathWithBusExit(
			HarnessEntriesPath harnessEntriesPath,
			BusSignals busSignals,
			ConnectionLink signalHarnessLink,
			HierarchyPath hierarchyPath,
			CompilationState compilationState)
		{
			var busVisit = CompilationState.CreateConnectionLinkVisit(
				signalHarnessLink,
				hierarchyPath,
				-1,
				harnessEntriesPath,
				null);

			if (!compilationState.VisitedConnectionLinks.Contains(busVisit))
			{
				var busSignalInfo = signalsCreator.CreateSignal(
					signalHarnessLink,
					hierarchyPath,
					null,
					-1,
					harnessEntriesPath);

				compilationState.AddVisitedConnectionLinks(busSignalInfo);

				var wideVisit = CompilationState.CreateConnectionLinkVisit(
					signalHarnessLink,
					hierarchyPath,
					-2,
					harnessEntriesPath,
					null);

				// If the wide visit is already recorded, only the bus signal is stored. It gets no
				// wide link and no sub-signals.
				if (!compilationState.VisitedConnectionLinks.Contains(wideVisit))
				{
					var wideSignalInfo = signalsCreator.CreateSignal(
						signalHarnessLink,
						hierarchyPath,
						null,
						-2,
						harnessEntriesPath);

					compilationState.AddVisitedConnectionLinks(wideSignalInfo);

					// A bus label with three members gives sub-signals for indexes 0, 1 and 2. An
					// index already visited is skipped, and the remaining ones still attach to
					// this wide signal.
					for (int i = 0; i < busSignals.Count(); i++)
					{
						var signalVisit = CompilationState.CreateConnectionLinkVisit(
							signalHarnessLink,
							hierarchyPath,
							i,
							harnessEntriesPath,
							null);

						if (!compilationState.VisitedConnectionLinks.Contains(signalVisit))
						{
							var subSignalInfo = signalsCreator.CreateSignal(
								signalHarnessLink,
								hierarchyPath,
								null,
								i,
								harnessEntriesPath);

							compilationState.AddVisitedConnectionLinks(subSignalInfo);
							compilationState.AddVisitedPins(signalsCreator.GetVisitedPins(), subSignalInfo);

							// The link runs both ways: the sub-signal records its wide parent, and
							// the wide signal records each sub-signal. Either step is left out
							// when the context is of another type.
							if (subSignalInfo.Context is SubSignalContext subSignalContext)
							{
								subSignalContext.SetWideSignalId(wideSignalInfo.Id);
							}

							if (wideSignalInfo.Context is WideSignalContext wideSignalContext)
							{
								wideSignalContext.AddSubSignalId(subSignalInfo.Id);
							}

							ProcessorsUtils.TryConnectSubAndWideSignalsLocally(
								subSignalInfo as GlobalSignalInfo,
								wideSignalInfo as GlobalSignalInfo);
							compiledData.AddSignal(subSignalInfo);
						}
					}

					// The wide signal is stored after the loop, so it already holds every
					// sub-signal id created here.
					compiledData.AddWideSignal(wideSignalInfo);

					ProcessorsUtils.CopyWideSignalSubSignalsToBusSignal(busSignalInfo, wideSignalInfo, null);

					if (busSignalInfo.Context is BusSignalContext busSignalContext)
					{
						busSignalContext.AddWideSignalId(wideSignalInfo.Id);
					}

					ProcessorsUtils.TryConnectBusAndWideSignalsLocally(
						busSignalInfo as GlobalSignalInfo,
						wideSignalInfo as GlobalSignalInfo,
						null);
				}

				// The bus signal is stored even when the wide signal was already visited.
				compiledData.AddBusSignal(busSignalInfo);
			}
		}
	}
}
