/*
 * Provides the shared behaviour for explorer items that represent a net. It holds the net's
 * descriptor and the query controllers, and builds tree-list rows for the explorer UI.
 * ExplorerTree makes a heading table for the net with one sorted child row per directly connected
 * pin. Each pin row is tagged with a pin item from the pin factory and dimmed when that pin is
 * already in the given pin chain. GetLogicBlockElements lists the leaf logic blocks of the net's
 * super net as nested tables of their pins. Equality and hashing use only Descriptor, so two items
 * for the same net compare equal; subclasses supply the property and explore views.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MELMELIA.Collections;
using MELMELIA.Common;
using MELMELIA.Controls.TreeList;
using MELMELIA.NetClasses;

using AppsResources = MELMELIA.AppsCommon.Properties.Resources;

namespace MELMELIA.AppsCommon.BusinessLayer.Explorer
{
  [Lifetime(Lifetime.NotRegistered)]
  internal abstract class ExplorerNetBase : IExplorerItem
  {
    public NetDescriptor Descriptor { get; }

    protected readonly QueryProject.IQueryNetController m_queryNet;
    protected readonly QueryProject.IQueryPinController m_queryPin;
    protected readonly QueryProject.INetClassesController m_netClasses;
    protected readonly IExplorerPinFactory m_explorerPinFactory;

    public abstract IEnumerable<TreeListComboRow> GetProperties(IEnumerable<PinDescriptor> pinChain, GetPropertiesServices services);
    public abstract string PropertiesDisplayName { get; }
    public abstract ExpandAndSortDataCollection GetPropertiesDefaultState();
    public abstract IEnumerable<TreeListComboRow> GetExploreElements(IEnumerable<PinDescriptor> pinChain, bool netFirst);

    protected ExplorerNetBase(NetDescriptor net, QueryProject.IQueryNetController queryNet, QueryProject.IQueryPinController queryPin, QueryProject.INetClassesController netClasses, IExplorerPinFactory explorerPinFactory)
    {
      Descriptor = net;
      m_queryNet = queryNet;
      m_queryPin = queryPin;
      m_netClasses = netClasses;
      m_explorerPinFactory = explorerPinFactory;
    }

    public bool ExistsInCircuit() => m_queryNet.NetExistsInCircuit(Descriptor);

    public ChainLinkType LinkType => ChainLinkType.Net;

    public virtual IList<TreeListComboRow> GetLogicBlockElements(IEnumerable<PinDescriptor> pinChain, out int blockCount)
    {
      // The resource format string receives the net's display name, and the result serves as both
      // the table's key and its single column.
      string lbConnectedMsg = string.Format(AppsResources.Explorer_LogicBlocksConnectedTo, m_queryNet.DisplayName(Descriptor));
      var lbTables = new TreeListComboTable(lbConnectedMsg, new[] { lbConnectedMsg })
      {
        ExpandedHeaderFontBold = false
      };
      blockCount = 0;
      // When this lookup returns null, the outer table is returned with no children and blockCount
      // stays 0.
      var ncnet = m_netClasses.GetNCNet(Descriptor);
      if (ncnet != null)
      {
        // Only blocks without sub-blocks are kept, and the IO type values are dropped; the query
        // is lazy, so Count() and the foreach below each enumerate it.
        var lbs = ncnet.SuperNet.LogicBlocks
          .Cast<KeyValuePair<NCLogicBlock, NCLogicBlockIOType>>()
          .Where(kvp => kvp.Key.SubBlocks.Count == 0)
          .Select(kvp => kvp.Key);
        blockCount = lbs.Count();

        // Holds a running count per component name, so the second block grouped under the same
        // component gets "[2 - key]" in its heading.
        Dictionary<string, int> dukeList = new Dictionary<string, int>();
        foreach (var lb in lbs)
        {
          // A block is grouped by the component of its first node.
          string duke = ((lb.Nodes.First() as NCPin)).Component.DisplayName;
          if (dukeList.ContainsKey(duke))
            dukeList[duke]++;
          else
            dukeList.Add(duke, 1);
          string dukeHeading = $"Logic Block - {duke} [{dukeList[duke]} - {lb.TruthTableKey}]";
          var lbTable = new TreeListComboTable(dukeHeading, new[] { dukeHeading })
          {
            ExpandedHeaderFontBold = false
          };
          var ttNames = lb.NodesTTNames;
          List<TreeListComboRow> lbRows = new List<TreeListComboRow>();
          // The index ni pairs each node with the truth-table name at the same position in
          // NodesTTNames.
          for (int ni = 0; ni < lb.Nodes.Count; ni++)
          {
            var node = lb.Nodes[ni] as NCPin;
            string lbpinname = $"{node.DisplayName} ({ttNames.ElementAt(ni)})";
            PinDescriptor p = new PinDescriptor(node.Component.Board.Name, node.Component.Reference, node.PinNum);
            TreeListComboRow lbRow = new TreeListComboRow(lbpinname)
            {
              Name = lbpinname,
              Tag = p,
              DimItem = pinChain.Contains(p)
            };
            lbRows.Add(lbRow);
          }
          // Pin rows are ordered by their first column text using NumStringComparer.
          foreach (var row in lbRows.OrderBy((a) => a.RowData.First(), NumStringComparer.Instance))
            lbTable.AddTableRow(row);
          lbTables.AddTableRow(lbTable);
        }
      }
      // The caller receives a one-element list holding the outer table.
      return new List<TreeListComboRow>(new TreeListComboTable[] { lbTables });
    }

    /// <summary>
    /// By default there are no connection rows and the count is zero; derived types can override
    /// this.
    /// </summary>
    public virtual IEnumerable<TreeListComboRow> GetConnectionElements(IEnumerable<PinDescriptor> pinChain, out int connectionCount)
    {
      connectionCount = 0;
      return Enumerable.Empty<TreeListComboRow>();
    }

    public List<string> Warnings => m_queryNet.GetExplorerWarnings(Descriptor);

    internal TreeListComboRow ExplorerTree(IEnumerable<PinDescriptor> pinChain)
    {
      string heading = m_queryNet.DisplayName(Descriptor);
      var node = new TreeListComboTable(heading, new[] { heading })
      {
        Tag = this,
        ExpandedHeaderFontBold = false
      };
      // Pins are sorted with PinDescriptorComparer before they become rows.
      var pincoll = m_queryNet.DirectlyConnectedPins(Descriptor).OrderBy(p => p, PinDescriptorComparer.Instance);
      // Passing true makes the rows show the pin display name rather than PinKey.
      var pinNodes = ExplorerPinNodes(pincoll, true, pinChain);
      pinNodes.ForEach(n => node.AddTableRow(n));

      return node;
    }

    /// <summary>
    /// This is a lazy iterator, so rows and pin items are created only as the caller enumerates.
    /// </summary>
    private IEnumerable<TreeListComboRow> ExplorerPinNodes(IEnumerable<PinDescriptor> pinlist, bool showFullName, IEnumerable<PinDescriptor> pinChain)
    {
      foreach (var p in pinlist)
      {
        var name = showFullName ? m_queryPin.DisplayName(p) : p.PinKey;
        yield return new TreeListComboRow(name)
        {
          Name = name,
          Tag = m_explorerPinFactory.Create(p),
          DimItem = pinChain.Contains(p)
        };
      }
    }

    /// <summary>
    /// Only the descriptor is compared, which keeps Equals consistent with GetHashCode.
    /// </summary>
    public override bool Equals(object obj) => obj is ExplorerNetBase other && Descriptor.Equals(other.Descriptor);

    public override int GetHashCode() => Descriptor.GetHashCode();
  }
}
