/*
 * Builds the adapter graph for a compiled design: every compiled signal becomes a net, wide net,
 * bus or harness net adapter, and each adapter is tied to its pins, items, directives and drawn
 * line segments. CollectNetAdapters is the single entry point. It stores the three item lookups,
 * builds adapters through Build, and finishes with SortCollections, which numbers the nets and
 * sorts the lists. Build recurses through CollectLocalNetAdapters so that each global signal's
 * local signals get their own adapters, filed per schematic instance. The getters hand out the
 * live collections, so their contents are complete only after CollectNetAdapters returns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melnotro.Sch.Compilation.Adapters.Comparators;
using Melnotro.Sch.Compilation.AdaptersUtils;
using Melnotro.Sch.Compilation.Model;
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Core.Extensions;
using Melnotro.Sch.SignalCreator.Model;
using Melnotro.Sch.SignalCreator.Project;
using Rt_Schematic;

namespace Melnotro.Sch.Compilation.Adapters.Collectors
{
	/// <summary>
	/// Holds one build's results, filled in place, with no reset between calls.
	/// </summary>
	public class NetAdaptersCollector
	{
		/// <summary>
		/// Supplies the schematics used to resolve connection links and the physical documents that
		/// give local net numbering its order.
		/// </summary>
		private readonly ProjectAdapter projectAdapter;
		private readonly CompiledData compiledData;
		/// <summary>
		/// Owner of global signals. When this is a DocumentLogicalAdapter, local nets are not
		/// collected or numbered, and removed comp pins and sheet entries count as ordinary items.
		/// </summary>
		private readonly DocumentBaseAdapter ownerDocument;
		/// <summary>
		/// Resolves the document of a local signal and is handed to every LineAdapter.
		/// </summary>
		private readonly Func<Layer2Id, HierarchyPath, DocumentAdapter> documentsProvider;
		/// <summary>
		/// Built over the project's schematics; Build hands its GetIndexFor to pins, labels and net
		/// adapters, and SortCollections passes it to AssignNetIndices.
		/// </summary>
		private readonly NetIndexCollector netIndexCollector;

		/// <summary>
		/// These three are null until CollectNetAdapters assigns them, and Build reads them, so
		/// Build must not run earlier.
		/// </summary>
		private IReadOnlyDictionary<Layer3Id, NetItemPinAdapter> pinAdapters;
		private IReadOnlyDictionary<Layer3Id, NetItemAdapter> netItemAdapters;
		private IReadOnlyDictionary<Layer3Id, NetItemAdapter> removedNetItemAdapters;

		/// <summary>
		/// Top-level nets and wide nets keyed by id; local nets live only in
		/// schematicHIdToNetsDictionary.
		/// </summary>
		private readonly Dictionary<Layer3Id, NetAdapter> netAdapters = new Dictionary<Layer3Id, NetAdapter>();

		/// <summary>
		/// Non-harness local nets per schematic instance, keyed by schematic id plus hierarchy
		/// path, then by net id.
		/// </summary>
		private readonly Dictionary<HierarchyObjId, Dictionary<Layer3Id, NetAdapter>> schematicHIdToNetsDictionary =
			new Dictionary<HierarchyObjId, Dictionary<Layer3Id, NetAdapter>>();

		/// <summary>
		/// Global net id to the local net adapters built from that global signal's local signals.
		/// </summary>
		private readonly Dictionary<Layer3Id, List<NetAdapter>> globalToLocalNetAdapters =
			new Dictionary<Layer3Id, List<NetAdapter>>();

		private readonly List<BusAdapter> busAdapters = new List<BusAdapter>();

		private readonly Dictionary<HierarchyObjId, List<BusAdapter>> schematicHIdToBusesList =
			new Dictionary<HierarchyObjId, List<BusAdapter>>();

		private readonly List<HarnessNetAdapter> harnessNetAdapters = new List<HarnessNetAdapter>();

		private readonly Dictionary<HierarchyObjId, List<HarnessNetAdapter>> schematicHIdToHarnessNetsList =
			new Dictionary<HierarchyObjId, List<HarnessNetAdapter>>();

		/// <summary>
		/// Non-inferred line adapters per drawn connection instance, each key filled only by the
		/// first signal that reaches it.
		/// </summary>
		private readonly Dictionary<HierarchyObjId, List<LineAdapter>> connectionHIdToLines =
			new Dictionary<HierarchyObjId, List<LineAdapter>>();

		public NetAdaptersCollector(ProjectAdapter projectAdapter, CompiledData compiledData,
			DocumentBaseAdapter ownerDocument, Func<Layer2Id, HierarchyPath, DocumentAdapter> documentsProvider)
		{
			this.projectAdapter = projectAdapter;
			this.compiledData = compiledData;
			this.ownerDocument = ownerDocument;
			this.documentsProvider = documentsProvider;
			netIndexCollector = new NetIndexCollector(projectAdapter.Schematics);
		}

		/// <summary>
		/// Returns the NetAdapter with the given id, or null if there is none.
		/// </summary>
		public NetAdapter GetNetAdapter(Layer3Id netAdapterId)
		{
			// TryGetValue leaves netAdapter null when the id is missing, which is what the method
			// returns.
			netAdapters.TryGetValue(netAdapterId, out NetAdapter netAdapter);
			return netAdapter;
		}

		/// <summary>
		/// Like GetNetAdapter(Layer3Id), but when no net with the given id exists and the related signal is
		/// a LocalSignal, the nets of that signal's schematic are searched as well.
		/// </summary>
		public NetAdapter GetNetAdapter(Layer3Id netAdapterId, SignalInfo relatedSignal)
		{
			NetAdapter netAdapter = GetNetAdapter(netAdapterId);
			if (netAdapter != null)
			{
				return netAdapter;
			}

			// The fallback only applies to local signals; for any other signal, or when the
			// schematic instance has no nets, the result stays null.
			SignalInfo signal = relatedSignal;
			if (signal is LocalSignalInfo localSignal)
			{
				var key = new HierarchyObjId(localSignal.SchematicData.Id, localSignal.HierarchyPath);
				if (schematicHIdToNetsDictionary.TryGetValue(key, out Dictionary<Layer3Id, NetAdapter> netsInSchematic))
				{
					// A miss here also leaves netAdapter null.
					netsInSchematic.TryGetValue(netAdapterId, out netAdapter);
				}
			}

			return netAdapter;
		}

		public IReadOnlyDictionary<Layer3Id, NetAdapter> GetNetAdapters()
		{
			return netAdapters;
		}

		public IReadOnlyDictionary<HierarchyObjId, Dictionary<Layer3Id, NetAdapter>> GetSchematicHIdToNetsDictionary()
		{
			return schematicHIdToNetsDictionary;
		}

		public IReadOnlyDictionary<Layer3Id, List<NetAdapter>> GetGlobalToLocalNetAdapters()
		{
			return globalToLocalNetAdapters;
		}

		public IReadOnlyList<BusAdapter> GetBusAdapters()
		{
			return busAdapters;
		}

		public IReadOnlyDictionary<HierarchyObjId, List<BusAdapter>> GetSchematicHIdToBusesList()
		{
			return schematicHIdToBusesList;
		}

		public IReadOnlyList<HarnessNetAdapter> GetHarnessNetAdapters()
		{
			return harnessNetAdapters;
		}

		public IReadOnlyDictionary<HierarchyObjId, List<HarnessNetAdapter>> GetSchematicHIdToHarnessNetsList()
		{
			return schematicHIdToHarnessNetsList;
		}

		public IReadOnlyDictionary<HierarchyObjId, List<LineAdapter>> GetConnectionHIdToLines()
		{
			return connectionHIdToLines;
		}

		/// <summary>
		/// The three lookups must cover every pin and object the compiled signals reference, or
		/// Build throws. Adapters are built in a fixed order: nets, wide nets, buses, harness nets.
		/// Sorting runs only after all of them exist.
		/// </summary>
		public void CollectNetAdapters(IReadOnlyDictionary<Layer3Id, NetItemPinAdapter> pinAdapters,
			IReadOnlyDictionary<Layer3Id, NetItemAdapter> netItemAdapters,
			IReadOnlyDictionary<Layer3Id, NetItemAdapter> removedNetItemAdapters)
		{
			this.pinAdapters = pinAdapters;
			this.netItemAdapters = netItemAdapters;
			this.removedNetItemAdapters = removedNetItemAdapters;

			foreach (SignalInfo signal in compiledData.GetSignals())
			{
				if (!(Build(signal) is NetAdapter netAdapter))
				{
					throw new ArgumentException(
						$"Build method that was called for signal with ID = {signal.Id} returned NetBaseAdapter of type other than NetAdapter.");
				}
				// Dictionary.Add throws on a duplicate id, so two signals sharing an id stop the
				// whole collection.
				netAdapters.Add(netAdapter.Id, netAdapter);
			}

			foreach (SignalInfo wideSignal in compiledData.GetWideSignals())
			{
				if (!(Build(wideSignal) is WideNetAdapter wideNetAdapter))
				{
					throw new ArgumentException(
						$"Build method that was called for wideSignal with ID = {wideSignal.Id} returned NetBaseAdapter of type other than WideNetAdapter.");
				}
				// Wide net adapters share the dictionary with plain nets, so they are numbered
				// together in SortCollections.
				netAdapters.Add(wideNetAdapter.Id, wideNetAdapter);
			}

			foreach (SignalInfo busSignal in compiledData.GetBusSignals())
			{
				if (!(Build(busSignal) is BusAdapter busAdapter))
				{
					throw new ArgumentException(
						$"Build method that was called for busSignal with ID = {busSignal.Id} returned NetBaseAdapter of type other than BusAdapter.");
				}

				// Top-level buses and harness nets go into lists, not into netAdapters, so they
				// get no Index.
				busAdapters.Add(busAdapter);
			}

			foreach (SignalInfo harnessSignal in compiledData.GetHarnessSignals())
			{
				if (!(Build(harnessSignal) is HarnessNetAdapter harnessNetAdapter))
				{
					throw new ArgumentException(
						$"Build method that was called for harnessSignal with ID = {harnessSignal.Id} returned NetBaseAdapter of type other than HarnessNetAdapter.");
				}
				harnessNetAdapters.Add(harnessNetAdapter);
			}

			SortCollections();
		}

		/// <summary>
		/// Creates the adapter for the signal's type, then links its pins and objects, then
		/// finishes initialization. For a global signal, it then builds the local adapters. Any id
		/// that cannot be found raises ArgumentException.
		/// </summary>
		private NetBaseAdapter Build(SignalInfo signal)
		{
			NetBaseAdapter netBaseAdapter = CreateNetAdapter(signal);

			foreach (PinInfo pin in signal.GetPins(true))
			{
				// Every pin of the signal must have an adapter; a missing one ends the build.
				if (!pinAdapters.TryGetValue(pin.Id, out NetItemPinAdapter netItemPinAdapter))
				{
					throw new ArgumentException($"NetItemPinAdapter with ID = {pin.Id} & HierarchyPath = {pin.HierarchyPath} doesn't exist in ProjectAdapter.");
				}

				// Duplicate pins are still linked, but to the net's removed items rather than its
				// live items.
				if (!netItemPinAdapter.IsDuplicate)
				{
					LinkNetWithNetItem(netBaseAdapter, netItemPinAdapter);
				}
				else
				{
					LinkNetWithRemovedNetItem(netBaseAdapter, netItemPinAdapter);
				}

				netItemPinAdapter.SetNetsIndicesProvider(netIndexCollector.GetIndexFor);
			}

			// Object types that no case names are skipped silently.
			foreach (ObjectInfo objectInfo in signal.Objects)
			{
				TObjectId objectInfoType = objectInfo.Type;
				switch (objectInfoType)
				{
					case TObjectId.eNetSheetEntry:
					case TObjectId.eNetWireViewable:
					case TObjectId.eLine:
						// Values that are not ConnectionLink, and links whose schematic cannot be
						// resolved, contribute no lines.
						if (objectInfo.Value is ConnectionLink connectionLink)
						{
							var schematicData = connectionLink.GetSchematic(projectAdapter.Schematics);
							if (schematicData != null)
							{
								bool isInferredObject = UDMUtils.IsInferredObject(objectInfo);
								bool isInferredFromHarness = UDMUtils.IsInferredFromHarness(objectInfo);
								// Records the connection keys first created during this object's
								// loop, so only lines gathered here go into their lists.
								var failedToGetLineHIds = new List<HierarchyObjId>();

								foreach (var segment in connectionLink.GetSegmentsActive(schematicData).Where(segment => !segment.IsEmpty()))
								{
									Connection connection = segment.OwnerObject;
									// Each segment gets a fresh id, so the same segment reached
									// twice yields two distinct LineAdapters.
									var lineAdapter = new LineAdapter(Layer3Id.Create(), connection, objectInfo.HierarchyPath,
										segment.GetPoint1(), segment.GetPoint2(), isInferredObject, isInferredFromHarness,
										documentsProvider);
									netBaseAdapter.AddLine(lineAdapter);

									// Inferred lines stay on the net but are not indexed by
									// connection.
									if (!isInferredObject && !isInferredFromHarness)
									{
										var connectionHId = new HierarchyObjId(connection.Id, objectInfo.HierarchyPath);

										if (!connectionHIdToLines.TryGetValue(connectionHId, out List<LineAdapter> linesList))
										{
											connectionHIdToLines.Add(connectionHId, linesList = new List<LineAdapter>());
											failedToGetLineHIds.Add(connectionHId);
										}

										// Example: two segments of connection C in this object
										// both land in C's list. A later signal or object reaching
										// C finds the key already present, does not record it, and
										// adds nothing.
										if (failedToGetLineHIds.Contains(connectionHId))
										{
											linesList.Add(lineAdapter);
										}
									}
								}
							}
						}

						break;
					case TObjectId.eNetLabel:
						if (netItemAdapters.TryGetValue(objectInfo.Id, out NetItemAdapter netLabel))
						{
							LinkNetWithNetItem(netBaseAdapter, netLabel);
							(netLabel as NetItemLabelAdapter)?.SetNetsIndicesProvider(netIndexCollector.GetIndexFor);
						}
						else
						{
							throw new ArgumentException($"Couldn't find NetItemAdapter for ObjectInfo with ID = {objectInfo.Id} & of type = {objectInfo.Type}.");
						}

						break;
					case TObjectId.eIOPort:
						if (netItemAdapters.TryGetValue(objectInfo.Id, out NetItemAdapter port))
						{
							LinkNetWithNetItem(netBaseAdapter, port);
						}
						else
						{
							throw new ArgumentException($"Couldn't find NetItemAdapter for ObjectInfo with ID = {objectInfo.Id} & of type = {objectInfo.Type}.");
						}

						break;
					case TObjectId.ePowerObject:
						if (netItemAdapters.TryGetValue(objectInfo.Id, out NetItemAdapter powerObject))
						{
							LinkNetWithNetItem(netBaseAdapter, powerObject);
						}
						else
						{
							throw new ArgumentException($"Couldn't find NetItemAdapter for ObjectInfo with ID = {objectInfo.Id} & of type = {objectInfo.Type}.");
						}

						break;
					case TObjectId.eCompPin:
					case TObjectId.eSheetEntry:
						if (netItemAdapters.TryGetValue(objectInfo.Id, out NetItemAdapter target))
						{
							LinkNetWithNetItem(netBaseAdapter, target);
						}
						else if (removedNetItemAdapters.TryGetValue(objectInfo.Id, out target))
						{
							// A removed comp pin or sheet entry counts as a live item for local
							// signals or a logical owner; otherwise it is linked as removed.
							if (signal is LocalSignalInfo || ownerDocument is DocumentLogicalAdapter)
							{
								LinkNetWithNetItem(netBaseAdapter, target);
							}
							else
							{
								LinkNetWithRemovedNetItem(netBaseAdapter, target);
							}
						}
						else
						{
							throw new ArgumentException($"Couldn't find NetItemAdapter for ObjectInfo with ID = {objectInfo.Id} & of type = {objectInfo.Type}.");
						}

						break;
					case TObjectId.eBuildDirective:
					case TObjectId.eDiffPair:
					case TObjectId.eTestPoint:
						// Directives go to the net's directive collection, not its items, and the
						// found item must be a NetItemDirectiveAdapter or the build throws.
						if (netItemAdapters.TryGetValue(objectInfo.Id, out NetItemAdapter directive) &&
							directive is NetItemDirectiveAdapter netItemDirectiveAdapter)
						{
							netBaseAdapter.AddDirectiveObject(netItemDirectiveAdapter);
							TrySetOwnerNetOfNetItem(netItemDirectiveAdapter, netBaseAdapter);
						}
						else
						{
							throw new ArgumentException($"Couldn't find NetItemAdapter for ObjectInfo with ID = {objectInfo.Id} & of type = {objectInfo.Type}.");
						}

						break;
					case TObjectId.eNetHarnessConnector:
						// A net harness connector is only accepted on a non-harness signal; on a
						// harness signal it throws even when its adapter exists.
						if (signal.GetSignalType() != SignalType.Harness &&
							netItemAdapters.TryGetValue(objectInfo.Id, out NetItemAdapter locHarnessEntry) &&
							locHarnessEntry is NetItemHarnessEntryAdapter removedHarnessEntryOfNonHarnessNetAdapter)
						{
							LinkNetWithRemovedHarnessEntry(netBaseAdapter, removedHarnessEntryOfNonHarnessNetAdapter);
						}
						else
						{
							throw new ArgumentException($"Couldn't find NetItemAdapter for ObjectInfo with ID = {objectInfo.Id} & of type = {objectInfo.Type}.");
						}

						break;
					case TObjectId.eHarnessEntry:
						// The reverse rule holds for harness entries: they are only accepted on
						// harness signals.
						if (signal.GetSignalType() == SignalType.Harness &&
							netItemAdapters.TryGetValue(objectInfo.Id, out NetItemAdapter harnessEntry) &&
							harnessEntry is NetItemHarnessEntryAdapter removedHarnessEntryOfHarnessNetAdapter)
						{
							LinkNetWithRemovedHarnessEntry(netBaseAdapter, removedHarnessEntryOfHarnessNetAdapter);
						}
						else
						{
							throw new ArgumentException($"Couldn't find NetItemAdapter for ObjectInfo with ID = {objectInfo.Id} & of type = {objectInfo.Type}.");
						}

						break;
				}
			}

			// Runs after all items, lines and directives are attached, so the adapter sees its
			// full content.
			netBaseAdapter.FinishInitialization();

			// Recursion happens here, so local adapters are built and filed while the global one
			// is still being returned to CollectNetAdapters.
			if (signal is GlobalSignalInfo globalSignal && !(ownerDocument is DocumentLogicalAdapter))
			{
				CollectLocalNetAdapters(globalSignal.LocalSignals, netBaseAdapter);
			}

			return netBaseAdapter;
		}

		/// <summary>
		/// The context is read with as, so a context of another type reaches the adapter as null. A
		/// signal type outside the five cases throws.
		/// </summary>
		private NetBaseAdapter CreateNetAdapter(SignalInfo signal)
		{
			switch (signal.GetSignalType())
			{
			case SignalType.Net:
				var netAdapter = new NetAdapter(signal.Id, signal, projectAdapter, GetOwnerDocument,
					netIndexCollector.GetIndexFor);
				return netAdapter;
			case SignalType.SubNet:
				var subNetContext = signal.Context as SubSignalContext;
				var subNetAdapter = new SubNetAdapter(signal.Id, signal, projectAdapter, GetOwnerDocument, netIndexCollector.GetIndexFor, subNetContext, GetNetAdapter);
				return subNetAdapter;
			case SignalType.WideNet:
				var wideNetContext = signal.Context as WideSignalContext;
				var netWideAdapter = new WideNetAdapter(signal.Id, signal, projectAdapter, GetOwnerDocument, netIndexCollector.GetIndexFor, wideNetContext, GetNetAdapter);
				return netWideAdapter;
			case SignalType.Bus:
				var busSignalContext = signal.Context as BusSignalContext;
				var busAdapter = new BusAdapter(signal.Id, signal, projectAdapter, GetOwnerDocument, busSignalContext, GetNetAdapter);
				return busAdapter;
			case SignalType.Harness:
				var harnessSignalContext = signal.Context as HarnessSignalContext;
				// Harness nets take an index provider but no net lookup; buses take the lookup but
				// no index provider.
				var harnessNetAdapter = new HarnessNetAdapter(signal.Id, signal, projectAdapter, GetOwnerDocument, netIndexCollector.GetIndexFor, harnessSignalContext);
				return harnessNetAdapter;
			default:
				throw new ArgumentOutOfRangeException($"Unhandled value for signal type: {signal.GetSignalType()}");
			}
		}

		/// <summary>
		/// Given to each adapter as a callback. Global signals map to the owner document, and local
		/// signals are resolved by schematic id and hierarchy path.
		/// </summary>
		private DocumentBaseAdapter GetOwnerDocument(SignalInfo signal)
		{
			switch (signal)
			{
			case GlobalSignalInfo _: return ownerDocument;
			case LocalSignalInfo localSignalInfo: return documentsProvider(localSignalInfo.SchematicData.Id, localSignalInfo.HierarchyPath);
			default: throw new ArgumentOutOfRangeException($"Unhandled value for signal: {signal.GetType()}");
			}
		}

		private void LinkNetWithNetItem(NetBaseAdapter netBaseAdapter, NetItemAdapter netItemAdapter)
		{
			netBaseAdapter.AddItem(netItemAdapter);
			TrySetOwnerNetOfNetItem(netItemAdapter, netBaseAdapter);
		}

		private void LinkNetWithRemovedNetItem(NetBaseAdapter netBaseAdapter, NetItemAdapter removedNetItemAdapter)
		{
			netBaseAdapter.AddRemovedItem(removedNetItemAdapter);
			TrySetOwnerNetOfNetItem(removedNetItemAdapter, netBaseAdapter);
		}

		private void LinkNetWithRemovedHarnessEntry(NetBaseAdapter netBaseAdapter, NetItemHarnessEntryAdapter removedHarnessEntryAdapter)
		{
			netBaseAdapter.AddRemovedHarnessEntry(removedHarnessEntryAdapter);
			TrySetOwnerNetOfNetItem(removedHarnessEntryAdapter, netBaseAdapter);
		}

		/// <summary>
		/// This is a complimentary part of linking net adapter with the items it consists of. Since it's inverted, meaning
		/// that a net "has" an item (and so it's added to net's collection) while item has to have it's owner net set, it is
		/// performed here.
		/// </summary>
		private void TrySetOwnerNetOfNetItem(NetItemAdapter netItemAdapter, NetBaseAdapter netBaseAdapter)
		{
			// Buses and other non-NetAdapter nets get items added but never become an item's owner
			// net.
			if (netBaseAdapter is NetAdapter netAdapter)
			{
				netItemAdapter.SetOwnerNet(netAdapter);
			}
		}

		/// <summary>
		/// Files each local adapter by type. Harness nets go to the harness list, other NetAdapters
		/// go to the per-schematic dictionary and the global-to-local map, and buses go to the bus
		/// list. Any other adapter type is built but kept nowhere.
		/// </summary>
		private void CollectLocalNetAdapters(IEnumerable<LocalSignalInfo> localSignals, NetBaseAdapter globalNetBaseAdapter)
		{
			foreach (var localSignal in localSignals)
			{
				var schematicHId = new HierarchyObjId(localSignal.SchematicData.Id, localSignal.HierarchyPath);
				var netBaseAdapter = Build(localSignal);
				if (netBaseAdapter is NetAdapter localNetAdapter)
				{
					if (localNetAdapter is HarnessNetAdapter harnessNetAdapter)
					{
						if (!schematicHIdToHarnessNetsList.TryGetValue(schematicHId, out List<HarnessNetAdapter> list))
						{
							schematicHIdToHarnessNetsList.Add(schematicHId, list = new List<HarnessNetAdapter>());
						}
						list.Add(harnessNetAdapter);
					}
					else
					{
						if (!schematicHIdToNetsDictionary.TryGetValue(schematicHId, out Dictionary<Layer3Id, NetAdapter> list))
						{
							schematicHIdToNetsDictionary.Add(schematicHId, list = new Dictionary<Layer3Id, NetAdapter>());
						}
						// Dictionary.Add throws if two local signals in the same schematic
						// instance share an id.
						list.Add(localNetAdapter.Id, localNetAdapter);
					}

					// Local nets are mapped only under a global that is itself a NetAdapter; local
					// nets of a global bus reach the schematic dictionary but not this map.
					if (globalNetBaseAdapter is NetAdapter globalNetAdapter)
					{
						if (!globalToLocalNetAdapters.TryGetValue(globalNetAdapter.Id, out List<NetAdapter> list))
						{
							globalToLocalNetAdapters.Add(globalNetAdapter.Id, list = new List<NetAdapter>());
						}
						list.Add(localNetAdapter);
					}
				}
				else if (netBaseAdapter is BusAdapter localBusAdapter)
				{
					if (!schematicHIdToBusesList.TryGetValue(schematicHId, out List<BusAdapter> list))
					{
						schematicHIdToBusesList.Add(schematicHId, list = new List<BusAdapter>());
					}

					list.Add(localBusAdapter);
				}
			}
		}

		/// <summary>
		/// Example for numbering: three top-level nets sorted by NetAdaptersComparator get Index 1,
		/// 2 and 3. The first of these has its indices assigned before the second is numbered.
		/// </summary>
		private void SortCollections()
		{
			int netIndex = 1;
			foreach (var netAdapter in netAdapters.Values.OrderBy(net => net,
				NetAdaptersComparator.Instance))
			{
				netAdapter.Index = netIndex;
				netIndex++;

				// Called in sorted order, so the collector receives nets in comparator order.
				netAdapter.AssignNetIndices(netIndexCollector);
			}

			if (!(ownerDocument is DocumentLogicalAdapter))
			{
				// Local numbering restarts at 1 once, then continues across documents in the order
				// GetDocumentPhysicalAdapters yields them. Example: a first document with two
				// local nets gets 1 and 2, and the next document's only net gets 3.
				netIndex = 1;
				foreach (DocumentPhysicalAdapter document in projectAdapter.GetDocumentPhysicalAdapters())
				{
					var schematicHId = document.GetSchematicHId();

					// Schematic instances with no matching physical document are never numbered
					// here.
					if (schematicHIdToNetsDictionary.ContainsKey(schematicHId))
					{
						foreach (var localNetAdapter in schematicHIdToNetsDictionary[schematicHId].Values.OrderBy(net => net,
							NetAdaptersComparator.Instance))
						{
							localNetAdapter.Index = netIndex;
							netIndex++;

							localNetAdapter.AssignNetIndices(netIndexCollector);
						}
					}
				}
			}

			// Buses are only ordered; they receive no Index and no net indices.
			busAdapters.Sort(BusAdapter.Compare);
			foreach (List<BusAdapter> busList in schematicHIdToBusesList.Values)
			{
				busList.Sort(BusAdapter.Compare);
			}

			harnessNetAdapters.Sort(HarnessNetAdapter.Compare);
			// Harness nets are sorted before AssignNetIndices, first the top-level list and then
			// each schematic's list, but Index itself is never set on them.
			harnessNetAdapters.ForEach(harnessNet => harnessNet.AssignNetIndices(netIndexCollector));

			foreach (List<HarnessNetAdapter> schematicHIdToHarnessNetsList in schematicHIdToHarnessNetsList.Values)
			{
				schematicHIdToHarnessNetsList.Sort(HarnessNetAdapter.Compare);
				schematicHIdToHarnessNetsList
					.ForEach(schHarnessNet => schHarnessNet.AssignNetIndices(netIndexCollector));
			}
		}
	}
}
