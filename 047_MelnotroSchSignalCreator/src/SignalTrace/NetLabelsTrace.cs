/*
 * Finds the net labels elsewhere in the project that a source net label can connect to, and
 * appends an OutLinkInfo for each one to a list the caller supplies. GetOutLinks first works out
 * the source connection type from the source link's bus signal index and harness entries path. It
 * then collects candidate label ids by text through the project-scope collector and resolves each
 * candidate into an object, a data provider and a hierarchy path. Each link is built by two nested
 * switches: the first on the source connection type, the second on the destination connection's
 * type. Texts are compared case-insensitively, and a link can record a repeat-sheet iteration, a
 * bus signal index or a harness entries path. In local mode a link is kept only when the
 * visited-objects manager accepts it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melnotro.Dxp.Interfaces.Enum;
using Melnotro.Sch.Core.Collectors;
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Core.Extensions;
using Melnotro.Sch.Core.Model;
using Melnotro.Sch.Data.Project;
using Melnotro.Sch.Data.Project.Harness;
using Melnotro.Sch.SignalCreator.Model;
using Melnotro.Sch.SignalCreator.Project;
using Melnotro.Sch.SignalCreator.Signals;
using Melnotro.Sch.SignalCreator.Utils;

namespace Melnotro.Sch.SignalCreator.SignalTrace
{
	/// <summary>
	/// Holds no fields, so all state travels through parameters, and results build up in the
	/// caller's dstOutLinks list.
	/// </summary>
	public static class NetLabelsTrace
	{
		/// <summary>
		/// Gets the Net Labels of the same Project that (unless the <param name="predicateToGetNetLabels"/> passes) could be connected with
		/// the given Net Label (<param name="srcNetLabelSignals"/>) and adds them to the list of out links ( <param name="dstOutLinks"/>).
		/// </summary>
		/// <param name="srcNetLabelSignals">An object representing signals in Net Label that was bounded in clicked signal.</param>
		/// <param name="signalsCreator">SignalsCreator object.</param>
		/// <param name="predicateToGetNetLabels">Predicate that represents whether connected Net Label should be omitted.
		/// Can represent, for example, the predicate of in-flow/currentSheet flow.</param>
		/// <param name="srcOutLink">An object representing info about in-link of current object.</param>
		/// <param name="schematicData">Schematic data of Net Label.</param>
		/// <param name="dstOutLinks">List of all found out links.</param>
		public static void GetOutLinks(BusSignals srcNetLabelSignals, SignalsCreator signalsCreator, Func<Layer2Id, bool> predicateToGetNetLabels,
			OutLinkInfo srcOutLink, SchematicData schematicData, List<OutLinkInfo> dstOutLinks)
		{
			var signalsCreatorUtils = signalsCreator.GetUtils();
			// Both the candidate search and the link building branch on this value, so it is
			// computed once here and passed down to both.
			var connectionType = SignalsCreatorUtils.GetConnectionType(srcOutLink.BusSignalIndex, srcOutLink.HarnessEntriesPath);

			// Several text variants of the source may be searched, so this list can name one label
			// through more than one variant.
			var matchingNetLabels = GetMatchingNetLabels(connectionType, srcNetLabelSignals, signalsCreator, predicateToGetNetLabels, srcOutLink.BusSignalIndex,
				srcOutLink.HarnessEntriesPath);

			// Each item is a destination object, the data provider it was found through, and its
			// hierarchy path; the provider is used afterwards for masking, connection lookup and
			// project access.
			foreach (var (dstObject, dstDataProvider, dstHierarchyPath) in signalsCreatorUtils.GetObjectsToProcess(
				         srcNetLabelSignals.RawText, Rt_Schematic.TObjectId.eNetLabel, matchingNetLabels,
				         schematicData, srcOutLink.HierarchyPath)
			        )
			{
				// Skips objects that are not net labels and labels masked by the destination
				// provider's compile masks; the destination's own provider is used, not the
				// source's.
				if (dstObject is not NetLabel dstNetLabel || dstDataProvider.GetCompileMasksCollector().IsMasked(dstNetLabel))
				{
					continue;
				}

				if (!signalsCreator.ShouldBeTreatedAsFloating(dstNetLabel))
				{
					// Each connection of the label is traced on its own, so a label with several
					// connections can add several links.
					for (var i = 0; i < dstNetLabel.GetConnectionsIds().Count; i++)
					{
						var dstConnLink = dstDataProvider.GetConnectionLink(dstNetLabel.GetConnectionsIds()[i]);

						// An empty connection link leads nowhere, so no out link is built for it.
						if (dstConnLink.IsEmpty())
						{
							continue;
						}

						GetOutLink(connectionType, srcNetLabelSignals, dstNetLabel, dstConnLink, signalsCreator, dstHierarchyPath,
							dstDataProvider, srcOutLink, dstOutLinks);
					}
				}
				//If Net Label is floating only trace it if it's by Net or Bus because otherwise the signals won't be the same
				else if (ShouldTraceToFloatingNetLabel(connectionType, srcNetLabelSignals, dstNetLabel.Text, signalsCreator, srcOutLink))
				{
					// A floating label has no real connection, so it gets a net connection with an
					// empty id, and GetOutLink takes its eNet destination branch.
					GetOutLink(connectionType, srcNetLabelSignals, dstNetLabel,
						new ConnectionLink(Layer2Id.Empty, ConnectionType.eNet),
						signalsCreator, dstHierarchyPath, dstDataProvider, srcOutLink, dstOutLinks);
				}
			}
		}

		/// <summary>
		/// Chooses the text search strategy by source connection type; any other type adds nothing
		/// and returns an empty list.
		/// </summary>
		private static List<(Layer2Id, Layer2Id)> GetMatchingNetLabels(ConnectionType srcConnectionType, BusSignals srcNetLabelSignals,
			SignalsCreator signalsCreator, Func<Layer2Id, bool> predicateToGetNetLabels, int? busSignalIndex, HarnessEntriesPath harnessEntriesPath)
		{
			var matchingNetLabels = new List<(Layer2Id, Layer2Id)>();
			var projectScopeObjectsCollector = signalsCreator.ProjectScopeObjectsCollector;

			switch (srcConnectionType)
			{
				case ConnectionType.eNet:
					GetMatchingNetLabelsInNetSourceCase(matchingNetLabels, projectScopeObjectsCollector, srcNetLabelSignals.RawText,
						predicateToGetNetLabels);
					break;
				case ConnectionType.eSignalGroup:
					GetMatchingNetLabelsInBusSourceCase(matchingNetLabels, projectScopeObjectsCollector, srcNetLabelSignals,
						predicateToGetNetLabels, busSignalIndex);
					break;
				case ConnectionType.eSignalHarness:
					GetMatchingNetLabelsInSignalHarnessSourceCase(matchingNetLabels, projectScopeObjectsCollector, srcNetLabelSignals.RawText, signalsCreator,
						predicateToGetNetLabels, busSignalIndex, harnessEntriesPath);
					break;
			}

			return matchingNetLabels;
		}

		private static void GetMatchingNetLabelsInNetSourceCase(List<(Layer2Id, Layer2Id)> matchingNetLabels,
			ProjectScopeObjectsCollector projectScopeObjectsCollector, string srcNetLabelText, Func<Layer2Id, bool> predicateToGetNetLabels)
		{
			matchingNetLabels.AddRange(projectScopeObjectsCollector.GetNetLabelOccurrences(srcNetLabelText, predicateToGetNetLabels));

			// Strips trailing digits one at a time so that repeat-sheet labels can be found. For
			// example, "DATA12" also searches "DATA1" and then "DATA", and stops at 'A'. The
			// length guard keeps at least one character, so an empty string is never searched.
			// GetOutLinkInNetSourceCase later accepts these shorter labels only when label text
			// plus an iteration equals the source.
			if (srcNetLabelText.Length > 1 && char.IsDigit(srcNetLabelText[^1]))
			{
				var tempSrcNetLabelText = srcNetLabelText;

				do
				{
					tempSrcNetLabelText = tempSrcNetLabelText[..^1];
					matchingNetLabels.AddRange(projectScopeObjectsCollector.GetNetLabelOccurrences(tempSrcNetLabelText, predicateToGetNetLabels));
				} while (tempSrcNetLabelText.Length > 1 && char.IsDigit(tempSrcNetLabelText[^1]));
			}

			// Cuts the text back at each dot to find labels attached to harnesses. For example,
			// "A.B.C" also searches "A.B" and then "A". The loop stops on a leading or trailing
			// dot or when no dot is left. It starts again from the original text, not from the
			// digit-stripped text.
			var lastIndexOfDotInSrcNameWithLabelNet = srcNetLabelText.LastIndexOf('.');
			if (lastIndexOfDotInSrcNameWithLabelNet != -1 && lastIndexOfDotInSrcNameWithLabelNet != 0 && lastIndexOfDotInSrcNameWithLabelNet != srcNetLabelText.Length - 1)
			{
				var tempSrcNetLabelText = srcNetLabelText;

				do
				{
					tempSrcNetLabelText = tempSrcNetLabelText[..lastIndexOfDotInSrcNameWithLabelNet];
					matchingNetLabels.AddRange(projectScopeObjectsCollector.GetNetLabelOccurrences(tempSrcNetLabelText, predicateToGetNetLabels));
					lastIndexOfDotInSrcNameWithLabelNet = tempSrcNetLabelText.LastIndexOf('.');
				} while (lastIndexOfDotInSrcNameWithLabelNet != -1 && lastIndexOfDotInSrcNameWithLabelNet != 0 && lastIndexOfDotInSrcNameWithLabelNet != tempSrcNetLabelText.Length - 1);
			}
		}

		private static void GetMatchingNetLabelsInBusSourceCase(List<(Layer2Id, Layer2Id)> matchingNetLabels,
			ProjectScopeObjectsCollector projectScopeObjectsCollector, BusSignals srcNetLabelSignals, Func<Layer2Id, bool> predicateToGetNetLabels,
			int? busSignalIndex)
		{
			// An index of -2 searches the raw label text. Any other value searches every bus label
			// that shares this bus prefix.
			if (busSignalIndex == -2)
			{
				matchingNetLabels.AddRange(projectScopeObjectsCollector.GetNetLabelOccurrences(
					srcNetLabelSignals.RawText, predicateToGetNetLabels));
			}
			else
			{
				foreach (var busLabelText in projectScopeObjectsCollector.GetBusLabelOccurrences(srcNetLabelSignals.BusPrefix))
				{
					matchingNetLabels.AddRange(projectScopeObjectsCollector.GetNetLabelOccurrences(
						busLabelText, predicateToGetNetLabels));
				}
			}

			// For a single signal index, meaning neither null nor a wide or bus creation index, it
			// also searches that signal's own name and the bare prefix. The prefix is what
			// repeat-sheet labels are matched against in GetOutLinkInBusSourceCase.
			if (busSignalIndex != null && !busSignalIndex.Value.IsWideOrBusSignalCreationIndex())
			{
				var dstBusSignalName = srcNetLabelSignals.GetSignalName(busSignalIndex.Value);
				matchingNetLabels.AddRange(projectScopeObjectsCollector.GetNetLabelOccurrences(dstBusSignalName, predicateToGetNetLabels));
				matchingNetLabels.AddRange(projectScopeObjectsCollector.GetNetLabelOccurrences(srcNetLabelSignals.BusPrefix, predicateToGetNetLabels));
			}

			// Cuts the bus prefix back at each dot, just as the net case does, and follows the
			// same stop rules for leading, trailing or missing dots.
			if (srcNetLabelSignals.IsBusSignalsLabel())
			{
				var lastIndexOfDotInSrcNameWithLabelNet = srcNetLabelSignals.BusPrefix.LastIndexOf('.');
				if (lastIndexOfDotInSrcNameWithLabelNet != -1 && lastIndexOfDotInSrcNameWithLabelNet != 0 && lastIndexOfDotInSrcNameWithLabelNet != srcNetLabelSignals.BusPrefix.Length - 1)
				{
					var tempSrcNetLabelText = srcNetLabelSignals.BusPrefix;

					do
					{
						tempSrcNetLabelText = tempSrcNetLabelText[..lastIndexOfDotInSrcNameWithLabelNet];
						matchingNetLabels.AddRange(projectScopeObjectsCollector.GetNetLabelOccurrences(tempSrcNetLabelText, predicateToGetNetLabels));
						lastIndexOfDotInSrcNameWithLabelNet = tempSrcNetLabelText.LastIndexOf('.');
					} while (lastIndexOfDotInSrcNameWithLabelNet != -1 && lastIndexOfDotInSrcNameWithLabelNet != 0 && lastIndexOfDotInSrcNameWithLabelNet != tempSrcNetLabelText.Length - 1);
				}
			}
		}

		/// <summary>
		/// Always searches the raw text. When the creation type is not harness, it also searches
		/// the dotted name built from the harness entries. GetOutLinkInSignalHarnessSourceCase's
		/// eNet branch expects that same dotted name.
		/// </summary>
		private static void GetMatchingNetLabelsInSignalHarnessSourceCase(List<(Layer2Id, Layer2Id)> matchingNetLabels,
			ProjectScopeObjectsCollector projectScopeObjectsCollector, string srcNetLabelText, SignalsCreator signalsCreator,
			Func<Layer2Id, bool> predicateToGetNetLabels, int? busSignalIndex, HarnessEntriesPath harnessEntriesPath)
		{
			matchingNetLabels.AddRange(projectScopeObjectsCollector.GetNetLabelOccurrences(
				srcNetLabelText, predicateToGetNetLabels));

			if (signalsCreator.GetCreationSignalType() != SignalType.eHarness)
			{
				matchingNetLabels.AddRange(projectScopeObjectsCollector.GetNetLabelOccurrences(
					srcNetLabelText + "." + ConnectionSignalUtils.GetHarnessEntriesPartOfSignalName(harnessEntriesPath, busSignalIndex), predicateToGetNetLabels));
			}
		}

		/// <summary>
		/// Builds at most one link for one destination connection. A null result from the matching
		/// helper means no match, and nothing is added.
		/// </summary>
		private static void GetOutLink(ConnectionType srcConnectionType, BusSignals srcNetLabelSignals, NetLabel dstNetLabel, ConnectionLink dstConnectionLink,
			SignalsCreator signalsCreator, HierarchyPath dstHierarchyPath, IMaskingDataProvider dstDataProvider, OutLinkInfo srcOutLink,
			List<OutLinkInfo> dstOutLinks)
		{
			OutLinkInfo? dstOutLink = null;

			switch (srcConnectionType)
			{
				case ConnectionType.eNet:
					dstOutLink = GetOutLinkInNetSourceCase(srcNetLabelSignals.RawText, dstNetLabel, dstConnectionLink, dstHierarchyPath, dstDataProvider);
					break;
				case ConnectionType.eSignalGroup:
					dstOutLink = GetOutLinkInBusSourceCase(srcNetLabelSignals, dstNetLabel, dstConnectionLink, dstHierarchyPath, dstDataProvider,
						srcOutLink.BusSignalIndex);
					break;
				case ConnectionType.eSignalHarness:
					dstOutLink = GetOutLinkInSignalHarnessSourceCase(srcNetLabelSignals.RawText, dstNetLabel, dstConnectionLink, signalsCreator,
						dstHierarchyPath, srcOutLink.BusSignalIndex, srcOutLink.HarnessEntriesPath);
					break;
			}

			if (dstOutLink != null)
			{
				// Outside local mode every match is added, and Visit is not called because the
				// condition short-circuits. In local mode a link is added only when Visit returns
				// true.
				if (!signalsCreator.IsLocal() || signalsCreator.GetVisitedObjectsManager().Visit(dstOutLink))
				{
					dstOutLinks.Add(dstOutLink);
				}
			}
		}

		/// <summary>
		/// Matches a plain net source against a destination, branching on the destination
		/// connection's type.
		/// </summary>
		private static OutLinkInfo? GetOutLinkInNetSourceCase(string srcNetLabelText, NetLabel dstNetLabel, ConnectionLink dstConnectionLink,
			HierarchyPath dstHierarchyPath, IMaskingDataProvider dstDataProvider)
		{
			var dstConnectionType = dstConnectionLink.GetConnectionsType();

			switch (dstConnectionType)
			{
				case ConnectionType.eNet:
					// When there are no repeat-sheet entries, a link is made only on an exact
					// case-insensitive text match.
					if (!dstConnectionLink.GetConnectedPinsActive(dstDataProvider).IsConnectedToRepeatSheetEntries(out var iterations))
					{
						if (dstNetLabel.Text.Equals(srcNetLabelText, StringComparison.OrdinalIgnoreCase))
						{
							return new OutLinkInfo(Layer3Id.Create(), Rt_Schematic.TObjectId.eNetLabel, dstNetLabel, dstHierarchyPath);
						}
					}
					else
					{
						// With repeat-sheet entries, label text plus an iteration must equal the
						// source. For example, destination "D" with iterations containing 3
						// matches source "D3" and records repeatValue 3. The first matching
						// iteration wins.
						if (srcNetLabelText.StartsWith(dstNetLabel.Text, StringComparison.OrdinalIgnoreCase))
						{
							foreach (var iteration in iterations)
							{
								if ($"{dstNetLabel.Text}{iteration}".Equals(srcNetLabelText, StringComparison.OrdinalIgnoreCase))
								{
									return new OutLinkInfo(Layer3Id.Create(), Rt_Schematic.TObjectId.eNetLabel, dstNetLabel, dstHierarchyPath, repeatValue: iteration);
								}
							}
						}
					}

					break;
				case ConnectionType.eSignalGroup:
					// A bus destination counts only if it is a bus signals label; GetSignalIdx
					// then returns the source's position in it, or -1 when the source is absent.
					if (!dstNetLabel.Signals.Value.IsBusSignalsLabel())
					{
						break;
					}

					var signalIdx = dstNetLabel.Signals.Value.GetSignalIdx(srcNetLabelText);
					if (signalIdx != -1)
					{
						return new OutLinkInfo(Layer3Id.Create(), Rt_Schematic.TObjectId.eNetLabel, dstNetLabel, dstHierarchyPath, busSignalIndex: signalIdx);
					}

					break;
				case ConnectionType.eSignalHarness:
					// A harness destination is handled by the shared helper, with eNet given as
					// the source type.
					return GetOutLinkInSignalHarnessDestinationCase(ConnectionType.eNet, srcNetLabelText, dstNetLabel, dstConnectionLink,
						dstHierarchyPath, dstDataProvider);
			}

			return null;
		}

		/// <summary>
		/// Matches a bus source. Without a bus signal index there is no signal to follow, so no
		/// link is made.
		/// </summary>
		private static OutLinkInfo? GetOutLinkInBusSourceCase(BusSignals srcNetLabelSignals, NetLabel dstNetLabel, ConnectionLink dstConnectionLink,
			HierarchyPath dstHierarchyPath, IMaskingDataProvider dstDataProvider, int? busSignalIndex)
		{
			if (busSignalIndex == null)
			{
				return null;
			}

			var dstConnectionType = dstConnectionLink.GetConnectionsType();

			switch (dstConnectionType)
			{
				case ConnectionType.eSignalGroup:
					// TraceHelper chooses the destination's signal index; null means the two buses
					// share no matching signal.
					var dstBusSignalIndexToUse = TraceHelper.GetBusSignalIndexToUse(srcNetLabelSignals, dstNetLabel.Signals.Value, busSignalIndex.Value);
					if (dstBusSignalIndexToUse != null)
					{
						return new OutLinkInfo(Layer3Id.Create(), Rt_Schematic.TObjectId.eNetLabel, dstNetLabel, dstHierarchyPath,
							busSignalIndex: dstBusSignalIndexToUse);
					}

					break;
				case ConnectionType.eNet:
					//In this case Wide or Bus Signals won't be connected anywhere
					if (busSignalIndex.Value.IsWideOrBusSignalCreationIndex())
					{
						break;
					}

					// With no repeat-sheet entries, the destination text must equal the selected
					// signal's full name.
					if (!dstConnectionLink.GetConnectedPinsActive(dstDataProvider).IsConnectedToRepeatSheetEntries(out var iterations))
					{
						if (dstNetLabel.Text.Equals(srcNetLabelSignals.GetSignalName(busSignalIndex.Value), StringComparison.OrdinalIgnoreCase))
						{
							return new OutLinkInfo(Layer3Id.Create(), Rt_Schematic.TObjectId.eNetLabel, dstNetLabel, dstHierarchyPath);
						}
					}
					else
					{
						// With repeat-sheet entries, the destination must carry the bare bus
						// prefix, and prefix plus iteration must equal the signal name. The first
						// matching iteration becomes repeatValue.
						if (dstNetLabel.Text.Equals(srcNetLabelSignals.BusPrefix, StringComparison.OrdinalIgnoreCase))
						{
							var srcNetLabelSignalName = srcNetLabelSignals.GetSignalName(busSignalIndex.Value);

							foreach (var iteration in iterations)
							{
								if ($"{dstNetLabel.Text}{iteration}".Equals(srcNetLabelSignalName, StringComparison.OrdinalIgnoreCase))
								{
									return new OutLinkInfo(Layer3Id.Create(), Rt_Schematic.TObjectId.eNetLabel, dstNetLabel, dstHierarchyPath, repeatValue: iteration);
								}
							}
						}
					}

					break;
				case ConnectionType.eSignalHarness:
					// The bus index goes to the shared harness helper, where it takes priority
					// over any iteration found in the harness lookup.
					return GetOutLinkInSignalHarnessDestinationCase(ConnectionType.eSignalGroup, srcNetLabelSignals.RawText, dstNetLabel, dstConnectionLink,
						dstHierarchyPath, dstDataProvider, busSignalIndex);
			}

			return null;
		}

		/// <summary>
		/// Matches a harness source. Without a harness entries path, nothing about the source can
		/// be compared, so no link is made.
		/// </summary>
		private static OutLinkInfo? GetOutLinkInSignalHarnessSourceCase(string srcNetLabelText, NetLabel dstNetLabel, ConnectionLink dstConnectionLink,
			SignalsCreator signalsCreator, HierarchyPath dstHierarchyPath, int? busSignalIndex, HarnessEntriesPath harnessEntriesPath)
		{
			if (harnessEntriesPath == null)
			{
				return null;
			}

			var dstConnectionType = dstConnectionLink.GetConnectionsType();

			switch (dstConnectionType)
			{
				case ConnectionType.eSignalHarness:
					// Harness to harness needs the same text, and the source's index and entries
					// path are carried over unchanged.
					if (dstNetLabel.Text.Equals(srcNetLabelText, StringComparison.OrdinalIgnoreCase))
					{
						return new OutLinkInfo(Layer3Id.Create(), Rt_Schematic.TObjectId.eNetLabel, dstNetLabel, dstHierarchyPath, busSignalIndex,
							harnessEntriesPath);
					}

					break;
				// The destination text must be the source text, a dot, and the entries part formed
				// with the bus index.
				case ConnectionType.eNet:
					if (signalsCreator.GetCreationSignalType() != SignalType.eHarness &&
					    dstNetLabel.Text.Equals(srcNetLabelText + "." + ConnectionSignalUtils.GetHarnessEntriesPartOfSignalName(harnessEntriesPath, busSignalIndex), StringComparison.OrdinalIgnoreCase))
					{
						//In case signalsCreator.GetCreationSignalType() == SignalType.eHarness the Harness Signal won't be traced by NetLabel
						//because a trace usually goes in the other direction and in the other ('OutLinkInSignalHarnessDestinationCase')
						//method the signal is checked if it should be created
						return new OutLinkInfo(Layer3Id.Create(), Rt_Schematic.TObjectId.eNetLabel, dstNetLabel, dstHierarchyPath);
					}

					break;
				case ConnectionType.eSignalGroup:
					// Unlike the net case, the entries part is built without the index. The index
					// must still be present and the label must be a bus label, and the index is
					// then carried into the link.
					if (signalsCreator.GetCreationSignalType() != SignalType.eHarness &&
					    dstNetLabel.Text.Equals(srcNetLabelText + "." + ConnectionSignalUtils.GetHarnessEntriesPartOfSignalName(harnessEntriesPath, null), StringComparison.OrdinalIgnoreCase) &&
					    busSignalIndex != null && dstNetLabel.Signals.Value.IsBusSignalsLabel())
					{
						//In case signalsCreator.GetCreationSignalType() == SignalType.eHarness the Harness Signal won't be traced by NetLabel
						//because a trace usually goes in the other direction and in the other ('OutLinkInSignalHarnessDestinationCase')
						//method the signal is checked if it should be created
						return new OutLinkInfo(Layer3Id.Create(), Rt_Schematic.TObjectId.eNetLabel, dstNetLabel, dstHierarchyPath,
							busSignalIndex: busSignalIndex);
					}
					
					break;
			}

			return null;
		}

		/// <summary>
		/// Common function for in-link of Nets Labels of <param name="srcConnectionType"/> ConnectionType in case of the destination object is a Harness.
		/// </summary>
		/// <param name="srcConnectionType">Type of connection that was used on Net Label connected to clicked signal.</param>
		/// <param name="srcNetLabelText">Text of Net Label that was bounded in clicked signal.</param>
		/// <param name="dstNetLabel">Net Label to trace.</param>
		/// <param name="dstConnectionLink">Connection of Net Label to trace.</param>
		/// <param name="dstHierarchyPath">Hierarchy path of Net Label to trace.</param>
		/// <param name="dstDataProvider">Data Provider of Net Label to trace.</param>
		/// <param name="busSignalIndex">Index of bus signal of clicked signal, if the clicked signal was created by bus.</param>
		private static OutLinkInfo? GetOutLinkInSignalHarnessDestinationCase(ConnectionType srcConnectionType, string srcNetLabelText, NetLabel dstNetLabel,
			ConnectionLink dstConnectionLink, HierarchyPath dstHierarchyPath, IMaskingDataProvider dstDataProvider, int? busSignalIndex = null)
		{
			// The destination text plus a dot must prefix the source, and the remainder is read as
			// the entries path. For example, destination "H" and source "H.A.B" give "A.B".
			if (srcNetLabelText.StartsWith(dstNetLabel.Text + ".", StringComparison.OrdinalIgnoreCase))
			{
				HarnessEntryDef[]? harnessEntryDef = null;
				int? iterationBySource = null;

				// Directly connected harness types are searched first; super harness types are
				// tried only when none is connected.
				if (dstConnectionLink.HasAnyHarnessTypeConnected(dstDataProvider, out var harnessTypes))
				{
					foreach (var harnessType in harnessTypes)
					{
						if (harnessType.DoesHarnessTypeContainGivenHarnessEntriesPathString(srcNetLabelText[(dstNetLabel.Text + ".").Length..],
								dstDataProvider.GetProject(), srcConnectionType, out harnessEntryDef, out iterationBySource))
						{
							break;
						}
					}
				}
				else if (dstConnectionLink.HasAnySuperHarnessTypeConnected(dstDataProvider, out var superHarnessTypes))
				{
					foreach (var superHarnessType in superHarnessTypes)
					{
						// For a super harness, the type's second item and a dot are put before the
						// remainder; on a match the first entry is dropped, so the path starts
						// below that level.
						if (superHarnessType.Item1.DoesHarnessTypeContainGivenHarnessEntriesPathString(
								superHarnessType.Item2 + "." + srcNetLabelText[(dstNetLabel.Text + ".").Length..], dstDataProvider.GetProject(),
								srcConnectionType, out harnessEntryDef, out iterationBySource))
						{
							harnessEntryDef = harnessEntryDef.Skip(1).ToArray();
							break;
						}
					}
				}

				if (harnessEntryDef != null)
				{
					// Values and harness types are both taken from the entry definitions in
					// reverse order, so the two sequences stay aligned entry by entry.
					var harnessEntriesPath = new HarnessEntriesPath(harnessEntryDef.Reverse().ToList().Select(harEntryDef => harEntryDef.Value),
						harnessEntryDef.Reverse().ToList().Select(harEntryDef => harEntryDef.HarnessType));

					// A bus index passed by the caller takes priority; otherwise the iteration
					// found during the harness lookup, if any, is recorded.
					return new OutLinkInfo(Layer3Id.Create(), Rt_Schematic.TObjectId.eNetLabel, dstNetLabel, dstHierarchyPath,
						busSignalIndex ?? iterationBySource, harnessEntriesPath);
				}
			}

			return null;
		}

		/// <summary>
		/// Decides whether a floating label, which has no connection to check, still carries the
		/// same signal. Net sources always do. Bus sources need a single signal whose name equals
		/// the label. Harness sources need an entries path, a non-harness creation type and the
		/// dotted name. Any other type returns false.
		/// </summary>
		private static bool ShouldTraceToFloatingNetLabel(ConnectionType srcConnectionType, BusSignals srcNetLabelSignals, string dstNetLabelText,
			SignalsCreator signalsCreator, OutLinkInfo srcOutLink)
		{
			switch (srcConnectionType)
			{
				case ConnectionType.eNet:
					return true;

				case ConnectionType.eSignalGroup:
					return srcOutLink.BusSignalIndex != null && !srcOutLink.BusSignalIndex.Value.IsWideOrBusSignalCreationIndex() &&
					       dstNetLabelText.Equals(srcNetLabelSignals.GetSignalName(srcOutLink.BusSignalIndex.Value), StringComparison.OrdinalIgnoreCase);

				case ConnectionType.eSignalHarness:
					var harnessEntriesPath = srcOutLink.HarnessEntriesPath;
					return harnessEntriesPath != null && signalsCreator.GetCreationSignalType() != SignalType.eHarness &&
					  dstNetLabelText.Equals(srcNetLabelSignals.RawText + "." + ConnectionSignalUtils.GetHarnessEntriesPartOfSignalName(harnessEntriesPath, srcOutLink.BusSignalIndex), StringComparison.OrdinalIgnoreCase);
			}

			return false;
		}
	}
}
