/*
 * Compiles each net connection link into signals, once for each hierarchy path in which its
 * schematic appears. Links that are masked, or that have no active trace object, are skipped. When
 * the link's active pins connect to repeated sheet entries, one signal is made per repeat index;
 * otherwise a single signal is made. Each creation is gated on its visit key in CompilationState.
 * Each created signal then records its visit and its pins, and is stored in CompiledData.
 */
using Melnotro.Sch.Compilation.Model;
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Core.Extensions;
using Melnotro.Sch.SignalCreator.Model;
using Melnotro.Sch.SignalCreator.Project;
using Melnotro.Sch.SignalCreator.Signals;
using Melnotro.Sch.SignalCreator.Utils;
using System.Linq;

namespace Melnotro.Sch.Compilation.Compiler.Processors
{
	public class NetLinksProcessor : IObjectsProcessor
	{
		private readonly SignalsCreator signalsCreator;
		private readonly CompiledData compiledData;

		public NetLinksProcessor(SignalsCreator signalsCreator, CompiledData compiledData)
		{
			this.signalsCreator = signalsCreator;
			this.compiledData = compiledData;
		}

		public void Process(CompilationState compilationState)
		{
			ProjectHierarchies hierarchies = compiledData.Hierarchies;

			foreach (var netLink in compiledData.Project.GetConnectionLinksByType(ConnectionType.Net))
			{
				foreach (var hierarchyPath in hierarchies.GetAllHierarchy(netLink.GetSchematicId()))
				{
					ProcessNetLink(netLink, hierarchyPath, compilationState);
				}
			}
		}

		private void ProcessNetLink(
			ConnectionLink netLink,
			HierarchyPath hierarchyPath,
			CompilationState compilationState)
		{
			var schematic = netLink.GetSchematic(compiledData.Project.Schematics);

			if (schematic.GetCompileMasksCollector()
					.IsMasked(netLink, schematic.GetCoreObject) ||
				!netLink.HasAnyTraceObjectActive(schematic, false))
			{
				return;
			}

			// If the active pins touch repeat indexes 1 and 2, two signals are made, each keyed by
			// its own repeat index. A visit for one index does not block the other.
			if (ConnectionSignalUtils.IsConnectedToRepeatSheetEntries(
					netLink.GetConnectedPinsActive(schematic),
					out var repeatIndexes))
			{
				foreach (var repeatIndex in repeatIndexes)
				{
					if (!compilationState.VisitedConnectionLinks
							.Contains(CompilationState.CreateConnectionLinkVisit(netLink, hierarchyPath, null, null, repeatIndex)))
					{
						ProcessSignal(
							signalsCreator.CreateSignal(
								netLink,
								hierarchyPath,
								repeatIndex,
								-1,
								null),
							compilationState);
					}
				}
			}
			else
			{
				if (!compilationState.VisitedConnectionLinks
						.Contains(CompilationState.CreateConnectionLinkVisit(netLink, hierarchyPath, null, null, null)))
				{
					ProcessSignal(
						signalsCreator.CreateSignal(
							netLink,
							hierarchyPath,
							null,
							-1,
							null),
						compilationState);
				}
			}
		}

		/// <summary>
		/// This is called straight after each CreateSignal, so the pins read from signalsCreator
		/// are the ones gathered for this signal.
		/// </summary>
		private void ProcessSignal(
			SignalInfo signal,
			CompilationState compilationState)
		{
			compilationState.AddVisitedConnectionLinks(signal);
			compilationState.AddVisitedPins(signalsCreator.GetVisitedPins(), signal);
			compiledData.AddSignal(signal);
		}
	}
}
