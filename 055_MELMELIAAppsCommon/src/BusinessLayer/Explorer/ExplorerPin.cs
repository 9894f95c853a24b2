/*
 * Represents a single pin as an item in the explorer tree. It builds the rows shown for that pin:
 * the properties pane, its cells in device and net listings, its connection list, and the rows
 * reached when exploring onward from it. Each row is computed on demand. The code looks the pin up
 * by its PinDescriptor through the pin, net and device query controllers, and in the net-class
 * model (NCPin/NCNet) for its category, pulls, couplings, terminations and scan cells. Explore and
 * logic-block requests are handed to an explorer net or component item built by the injected
 * factories. Equality and hashing depend only on the descriptor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MELMELIA.AppsCommon.BusinessLayer.Explorer.Components;
using MELMELIA.AppsCommon.QueryProject;
using MELMELIA.Collections;
using MELMELIA.Common;
using MELMELIA.Controls.TreeList;
using MELMELIA.NetClasses;
using static MELMELIA.AppsCommon.Properties.Resources;

namespace MELMELIA.AppsCommon.BusinessLayer.Explorer;

/// <summary>
/// Each resolve yields a new instance. Factory builds one from a descriptor alone, matching the
/// constructor's first parameter; the remaining parameters are services.
/// </summary>
[Lifetime(Lifetime.Transient)]
internal class ExplorerPin : IExplorerItem
{
    public delegate ExplorerPin Factory(PinDescriptor pin);

    /// <summary>
    /// Each column list gives, in order, the cells of one listing row; GetPropertyNamesForDisplay
    /// walks it and ColumnToDisplayString fills each cell. This set is for non-JTAG devices: no pin
    /// name, type or scan-cell columns.
    /// </summary>
    private static readonly IEnumerable<Column> ColumnsOnNonJtagDevice = new List<Column>
                                                                         {
                                                                             Column.PinNumberOnDevice,
                                                                             Column.Net,
                                                                             Column.JtagAccess,
                                                                             Column.DisableValue,
                                                                             Column.Busses,
                                                                             Column.NetDisableValue,
                                                                             Column.OtherBussesOnNet
                                                                         };

    /// <summary>
    /// External hardware rows show DigitalAccess in place of JtagAccess and leave out the pin-level
    /// disable value and bus columns.
    /// </summary>
    private static readonly IEnumerable<Column> ColumnsOnExternalHardwareDevice = new List<Column>
                                                                                  {
                                                                                      Column
                                                                                          .PinNumberOnDevice,
                                                                                      Column.Net,
                                                                                      Column.DigitalAccess,
                                                                                      Column.NetDisableValue,
                                                                                      Column.OtherBussesOnNet
                                                                                  };

    /// <summary>
    /// The richest set: it adds pin name, pin type, the three scan-cell numbers and the 1149.6 flag
    /// to the device columns.
    /// </summary>
    private static readonly IEnumerable<Column> ColumnsOnJtagDevice = new List<Column>
                                                                      {
                                                                          Column.PinNumberOnDevice,
                                                                          Column.PinName,
                                                                          Column.Net,
                                                                          Column.Type,
                                                                          Column.InputCell,
                                                                          Column.ControlCell,
                                                                          Column.OutputCell,
                                                                          Column.DotSixEnabled,
                                                                          Column.DisableValue,
                                                                          Column.Busses,
                                                                          Column.NetDisableValue,
                                                                          Column.OtherBussesOnNet
                                                                      };

    /// <summary>
    /// Used when the pin is listed under its own net, so no Net column is needed.
    /// </summary>
    private static readonly IEnumerable<Column> ColumnsOnNet = new List<Column>
                                                               {
                                                                   Column.PinNumberOnNet,
                                                                   Column.DisableValue,
                                                                   Column.Busses
                                                               };

    /// <summary>
    /// Same as ColumnsOnNet plus the Net column, for pins listed against a net other than their
    /// own.
    /// </summary>
    private static readonly IEnumerable<Column> ColumnsOnOtherNet = new List<Column>
                                                                    {
                                                                        Column.PinNumberOnNet,
                                                                        Column.Net,
                                                                        Column.DisableValue,
                                                                        Column.Busses
                                                                    };

    /// <summary>
    /// Services injected alongside the descriptor; they are only read, and every lookup goes
    /// through them by descriptor.
    /// </summary>
    private readonly IQueryDeviceController    m_queryDevice;
    private readonly IQueryNetController       m_queryNet;
    private readonly IQueryPinController       m_queryPin;
    private readonly INetClassesController     m_netClasses;
    private readonly ExplorerComponentFactory  m_componentFactory;
    private readonly IExplorerNetFactory       m_netFactory;

    public ExplorerPin(PinDescriptor               pin,
                       IQueryPinController         queryPin,
                       INetClassesController       netClasses,
                       IQueryNetController         queryNet,
                       IQueryDeviceController      queryDevice,
                       ExplorerComponentFactory    componentFactory,
                       IExplorerNetFactory         netFactory)
    {
        Descriptor            = pin;
        m_queryPin            = queryPin;
        m_netClasses          = netClasses;
        m_queryNet            = queryNet;
        m_queryDevice         = queryDevice;
        m_componentFactory    = componentFactory;
        m_netFactory          = netFactory;
    }

    public PinDescriptor Descriptor { get; }

    public string PropertiesDisplayName
    {
        get => ("Pin: " + m_queryPin.DisplayName(Descriptor));
    }

    /// <summary>
    /// Re-queried on every read; nothing is cached.
    /// </summary>
    public List<string> Warnings => m_queryPin.GetExplorerWarnings(Descriptor);

    /// <summary>
    /// A pin never acts as a chain link of its own.
    /// </summary>
    public ChainLinkType LinkType { get; } = ChainLinkType.None;

    /// <summary>
    /// Lazy iterator: nothing is queried until the caller enumerates. Rows come out in a fixed
    /// order: pin number, net, optional info rows, the device summary table, then the optional JTAG
    /// and bus tables. pinChain is only passed on to the device summary.
    /// </summary>
    public IEnumerable<TreeListComboRow> GetProperties(
        IEnumerable<PinDescriptor>    pinChain,
        GetPropertiesServices         services)
    {
        NetDescriptor? netDesc = m_queryPin.GetNet(Descriptor);
        NCNet?         ncNet   = m_netClasses.GetNCNet(netDesc);

        // Without a net, or without a net-class entry for it, the pane is empty, not even the pin
        // number row appears.
        if (netDesc == null || ncNet == null)
        {
            yield break;
        }

        yield return new TreeListComboRow(new[] { "Pin Number", m_queryPin.DisplayName(Descriptor) });

        string extraText;

        // Adds a category hint to the net name. For example, a net shown as N1 with category
        // Ground displays as "N1 (Ground)"; other categories get no suffix.
        switch (ncNet.Category)
        {
            case NetCategory.Power:              extraText  = " (Power)"; break;
            case NetCategory.Ground:             extraText  = " (Ground)"; break;
            case NetCategory.Tap:                extraText  = " (TAP)"; break;
            case NetCategory.TerminationVcc:     extraText  = " (Termination Ref)"; break;
            default:                             extraText  = ""; break;
        }
        yield return new TreeListComboRow(new[] { "Net", ncNet.DisplayName + extraText });

        // Pin-level disable value from the constant store; the row is skipped when the description
        // is null or empty.
        var constantValue = services.ConstantStore.GetConstantValueDescription(Descriptor);

        if (string.IsNullOrEmpty(constantValue) == false)
        {
            yield return new TreeListComboRow(new[] { "Pin Disable Value", constantValue });
        }

        // Net-level disable value. Its tooltip goes on cell 1, the value cell, and only when the
        // controller returns a non-empty tooltip.
        constantValue = m_queryNet.GetConstantValueDescription(netDesc, out string? toolTip);
        if (string.IsNullOrEmpty(constantValue) == false)
        {
            var netToolTipRow = new TreeListComboRow(new[] { "Net Disable Value", constantValue });
            if (string.IsNullOrEmpty(toolTip) == false)
            {
                netToolTipRow.SetToolTip(1, toolTip);
            }

            yield return netToolTipRow;
        }

        // Each info list is joined with a bare comma, so two connections read "Connection to
        // A,Connection to B". A list with no entries gives an empty string and no row.
        string connections = GetPinConnectionsInfo().StringJoin(",");
        if (connections.Length > 0)
        {
            yield return new TreeListComboRow(new[] { "Connections", connections });
        }

        string couples = GetPinCouplesInfo().StringJoin(",");
        if (couples.Length > 0)
        {
            yield return new TreeListComboRow(new[] { "Couples", couples });
        }

        string pulls = GetPullsInfo().StringJoin(",");
        if (pulls.Length > 0)
        {
            yield return new TreeListComboRow(new[] { "Pulls", pulls });
        }

        string terms = GetDiffTermInfo().StringJoin(",");
        if (terms.Length > 0)
        {
            yield return new TreeListComboRow(new[] { "Terminations", terms });
        }

        // PinAccessNoJtag returns an empty string for any pin that is not NoJtag, so the Access
        // row appears only for such pins.
        var netAccess = PinAccessNoJtag(services.PinAccess);
        if (string.IsNullOrEmpty(netAccess) == false)
        {
            yield return new TreeListComboRow(new[] { "Access", netAccess });
        }

        var dot6Value = m_queryPin.GetDot6Info(Descriptor);
        if (string.IsNullOrEmpty(dot6Value) == false)
        {
            yield return new TreeListComboRow(new[] { "1149.6 JTAG Access", dot6Value });
        }

        // Always yielded, unlike the JTAG and bus tables that follow.
        yield return DeviceSummary(pinChain);

        TreeListComboTable? jtagInfoNode = JtagProperties();
        if (jtagInfoNode != null)
        {
            yield return jtagInfoNode;
        }

        TreeListComboTable? bussesList = CreateBussesTable(services.BusService);
        if (bussesList != null)
        {
            yield return bussesList;
        }
    }

    /// <summary>
    /// Keys must equal the first constructor argument of the matching tables: nameof(DeviceSummary)
    /// gives "DeviceSummary", and JtagProperties and CreateBussesTable use "JTAGProperties" and
    /// "Busses". A renamed table loses its default state. Only the bus table is sortable, on column
    /// 0 ascending.
    /// </summary>
    public ExpandAndSortDataCollection GetPropertiesDefaultState()
    {
        return new(new ExpandAndSortData(nameof(DeviceSummary))
                   {
                       CanSort      = false,
                       ItemExpanded = true
                   },
                   new ExpandAndSortData("JTAGProperties")
                   {
                       CanSort      = false,
                       ItemExpanded = false
                   },
                   new ExpandAndSortData("Busses")
                   {
                       CanSort      = true,
                       Ascending    = true,
                       Column       = 0,
                       ItemExpanded = false
                   });
    }

    public bool ExistsInCircuit()
    {
        return m_queryPin.PinExistsInCircuit(Descriptor);
    }

    /// <summary>
    /// Logic blocks belong to the net, so this builds an explorer net for the pin's net and returns
    /// its answer. With no net it reports zero blocks and an empty list.
    /// </summary>
    public IList<TreeListComboRow> GetLogicBlockElements(IEnumerable<PinDescriptor> pinChain, out int blockCount)
    {
        NetDescriptor? netDesc = m_queryPin.GetNet(Descriptor);
        if (netDesc == null)
        {
            blockCount = 0;
            return new List<TreeListComboRow>();
        }

        var explorerNet = m_netFactory.CreateNet(netDesc, false, false);
        return explorerNet.GetLogicBlockElements(pinChain, out blockCount);
    }

    /// <summary>
    /// Returns null when the pin is on no bus, so the caller can omit the table. Otherwise each bus
    /// adds one row from BriefProperties relative to this pin, under the three expanded column
    /// names.
    /// </summary>
    private TreeListComboTable? CreateBussesTable(ExplorerBusService busInformation)
    {
        var busses = busInformation.GetBussesOnPin(Descriptor);

        if (busses.Any() == false)
        {
            return null;
        }

        var bussesNode = new TreeListComboTable("Busses", new[] { "Busses" })
                         {
                             ExpandedTableColumnNames = new[] { "Member of Bus", "Disable Value", "Pins in Bus" }
                         };

        busses.ForEach(b => bussesNode.AddTableRow(b.BriefProperties(Descriptor)));

        return bussesNode;
    }

    /// <summary>
    /// The count is the number of direct connections, from the same GetConnectedPins flags used for
    /// the "Connection to" texts. Rows are sorted by their first cell with NumStringComparer. Pins
    /// already in the chain are dimmed. The result is a single table wrapped as a one-element
    /// sequence.
    /// </summary>
    public IEnumerable<TreeListComboRow> GetConnectionElements(
        IEnumerable<PinDescriptor>    pinChain,
        out int                       connectionCount)
    {
        var connectedPins = m_queryPin.GetConnectedPins(Descriptor, false, true);
        connectionCount = connectedPins.Count();
        string text = string.Format(Explorer_ConnectionsFrom,
                                    m_queryPin.DisplayName(Descriptor));
        TreeListComboTable connectionNode = new TreeListComboTable(text, new[] { text })
                                            {
                                                ExpandedHeaderFontBold = false
                                            };

        GetPinNodesToExplore(m_queryPin, pinChain, connectedPins).OrderBy(a => a.RowData.First(), NumStringComparer.Instance).ForEach(n => connectionNode.AddTableRow(n));

        return connectionNode.Singleton();
    }

    /// <summary>
    /// Decides whether exploring continues through the pin's net or its device. The previous pin
    /// is: this pin when it heads the chain and netFirst is false; the chain's predecessor when it
    /// is later in the chain; the last chain pin when it is absent from a non-empty chain.
    /// Otherwise there is none. The net is explored only when the previous pin shares this pin's
    /// device and not (index 1 with netFirst false). For example, chain [this] with netFirst false
    /// gives net; chain [P, this] on the same device with netFirst false gives the component.
    /// </summary>
    public IEnumerable<TreeListComboRow> GetExploreElements(IEnumerable<PinDescriptor> pinChain, bool netFirst)
    {
        var chain = new List<PinDescriptor>(pinChain);
        int index = chain.IndexOf(Descriptor);
        PinDescriptor? previousPin = null;

        if (index == 0)
        {
            if (netFirst == false)
            {
                previousPin = Descriptor;
            }
        }
        else if (index >= 1)
        {
            previousPin = chain[index - 1];
        }
        else if (chain.Count > 0)
        {
            previousPin = chain.Last();
        }

        bool sameDevice = false;
        if (previousPin != null)
        {
            sameDevice = Descriptor.Device.Equals(previousPin.Device);
        }

        bool exploreNet = sameDevice && (netFirst || index != 1);

        if (exploreNet)
        {
            NetDescriptor? netDesc = m_queryPin.GetNet(Descriptor);
            if (netDesc != null)
            {
                var explorerNet = m_netFactory.CreateNet(netDesc, true, true);
                foreach (TreeListComboRow row in explorerNet.GetExploreElements(pinChain, netFirst))
                {
                    yield return row;
                }
            }
        }
        else
        {
            var component = m_componentFactory.CreateComponent(Descriptor.Device);
            foreach (TreeListComboRow row in component.GetExploreElements(pinChain, netFirst))
            {
                yield return row;
            }
        }
    }

    /// <summary>
    /// Direct connections first (flags false, true), then connections through the .pdd file (flags
    /// true, false). Each line carries its own prefix so the two kinds stay apart once joined.
    /// </summary>
    private IEnumerable<string> GetPinConnectionsInfo()
    {
        foreach (PinDescriptor otherPin in m_queryPin.GetConnectedPins(Descriptor, false, true))
        {
            yield return "Connection to " + m_queryPin.DisplayName(otherPin);
        }

        foreach (PinDescriptor pddConnection in m_queryPin.GetConnectedPins(Descriptor, true, false))
        {
            yield return "Through .pdd file to " + m_queryPin.DisplayName(pddConnection);
        }
    }

    /// <summary>
    /// Needs both a net-class pin and a coupled net. Only connectors of the coupled net that
    /// contain this pin are reported, each naming the pin on the other side.
    /// </summary>
    private IEnumerable<string> GetPinCouplesInfo()
    {
        NCPin? ncPin = m_netClasses.GetNCPin(Descriptor);
        if (ncPin == null)
        {
            return Enumerable.Empty<string>();
        }

        if (ncPin.Net.CoupledNet == null)
        {
            return Enumerable.Empty<string>();
        }

        return from NCCouplingConnector con in ncPin.Net.CoupledNet.Connectors
               where con.Contains(ncPin)
               select "Through .pdd file to " + con.OtherPin(ncPin).DisplayName;
    }

    /// <summary>
    /// When ncPin is null the lifted comparison is false, so a missing pin yields nothing, as does
    /// a net with no pulls. Only .pdd pull connectors that contain this pin count. The wording
    /// depends first on this pin's net (Power gives "pulled up", Ground gives "pulled down").
    /// Otherwise it depends on the far pin's net (Power gives "Pull up to net", anything else "Pull
    /// down to net"). For example, a signal-net pin whose far side is on a power net P gives "Pull
    /// up to net P via" plus this pin's component name.
    /// </summary>
    private IEnumerable<string> GetPullsInfo()
    {
        NCPin? ncPin = m_netClasses.GetNCPin(Descriptor);

        if (ncPin?.Net.PullCount > 0)
        {
            var pull = ncPin.Net.PullConnectors.Where(pcon => pcon is { IsPddConnector: true } && pcon.Contains(ncPin));

            using var pullEnumerator = pull.GetEnumerator();
            while (pullEnumerator.MoveNext())
            {
                var netName = pullEnumerator.Current.OtherPin(ncPin).Net.DisplayName;
                if (ncPin.Net.Category == NetCategory.Power)
                {
                    yield return "Net " + netName + " " + "pulled up " + "via " + ncPin.Component.DisplayName;
                }
                else if (ncPin.Net.Category == NetCategory.Ground)
                {
                    yield return "Net " + netName + " " + "pulled down " + "via " + ncPin.Component.DisplayName;
                }
                else if (pullEnumerator.Current.OtherPin(ncPin).Net.Category == NetCategory.Power)
                {
                    yield return "Pull up " + "to net " + netName + " " + "via " + ncPin.Component.DisplayName;
                }
                else
                {
                    yield return "Pull down " + "to net " + netName + " " + "via " + ncPin.Component.DisplayName;
                }
            }
        }
    }

    /// <summary>
    /// Lists .pdd differential termination connectors on this pin's net that contain the pin,
    /// naming the pin on the other end.
    /// </summary>
    private IEnumerable<string> GetDiffTermInfo()
    {
        NCPin? ncPin = m_netClasses.GetNCPin(Descriptor);

        if (ncPin == null)
        {
            return Enumerable.Empty<string>();
        }

        return from tcon in ncPin.Net.DiffTermConnectors
               where tcon is { IsPddConnector: true } && tcon.Contains(ncPin)
               select "Terminated by .pdd file to " + tcon.OtherPin(ncPin).DisplayName;
    }

    /// <summary>
    /// Overridable entry point that resolves the net-class pin, then defers to the overload below.
    /// </summary>
    protected virtual string PinAccessNoJtag(PinAccessCollection accessCollection)
    {
        NCPin? ncPin = m_netClasses.GetNCPin(Descriptor);
        return PinAccessNoJtag(ncPin, accessCollection);
    }

    /// <summary>
    /// Returns an empty string for a missing pin or any type other than NoJtag. The suffix checks
    /// run in order (TAP, then termination reference, then compliance), and only the first match is
    /// appended to the access description.
    /// </summary>
    protected string PinAccessNoJtag(NCPin? ncPin, PinAccessCollection accessCollection)
    {
        if (ncPin == null || ncPin.Type != NCPinType.NoJtag)
        {
            return "";
        }

        string tapNetDescription = "";

        if (ncPin.Net.Category == NetCategory.Tap)
        {
            tapNetDescription = " (TAP net)";
        }
        else if (ncPin.Net.Category == NetCategory.TerminationVcc)
        {
            tapNetDescription = " (termination reference)";
        }
        else if (IsOnComplianceNet(ncPin))
        {
            tapNetDescription = " (compliance net)";
        }

        return accessCollection[ncPin].GetDescription() + tapNetDescription;
    }

    /// <summary>
    /// Same suffix rules as PinAccessNoJtag but for every pin type; this feeds the JtagAccess
    /// column.
    /// </summary>
    private string PinAccess(PinAccessCollection accessCollection)
    {
        NCPin? ncPin = m_netClasses.GetNCPin(Descriptor);
        if (ncPin == null)
        {
            return "";
        }

        string tapNetDescription = "";

        if (ncPin.Net.Category == NetCategory.Tap)
        {
            tapNetDescription = " (TAP net)";
        }
        else if (ncPin.Net.Category == NetCategory.TerminationVcc)
        {
            tapNetDescription = " (termination reference)";
        }
        else if (IsOnComplianceNet(ncPin))
        {
            tapNetDescription = " (compliance net)";
        }

        return accessCollection[ncPin].GetDescription()  + tapNetDescription;
    }

    /// <summary>
    /// A compliance net is a constant net whose constant value comes from a source of Board
    /// priority.
    /// </summary>
    private static bool IsOnComplianceNet(NCPin ncPin)
    {
        return (ncPin.Net.IsConstantNet) && (ncPin.Net.ConstantValueSourcePriority == ConstProviderPriority.Board);
    }

    /// <summary>
    /// Order matters. A GroupedN pin shows its partner's type with "(Grouped n)". Any other pin
    /// with a partner shows its own type with "(Grouped p)". TAP types print bare. A pin with no
    /// input, control or output cell that is neither NoJtag nor TriState gets "(no JTAG)".
    /// Everything else prints its type name.
    /// </summary>
    private string GetPinTypeDescription(NCPin ncPin)
    {
        if (ncPin.Type == NCPinType.GroupedN)
        {
            return ncPin.GroupedPin!.Type + " (Grouped n)";
        }

        if (ncPin.GroupedPin != null)
        {
            return ncPin.Type + " (Grouped p)";
        }

        if (ncPin.Type.IsTap())
        {
            return ncPin.Type.ToString();
        }

        if (ncPin.ScanCellC == null && ncPin.ScanCellI == null && ncPin.ScanCellO == null &&
            ncPin.Type != NCPinType.NoJtag && ncPin.Type != NCPinType.TriState)
        {
            return ncPin.Type + " (no JTAG)";
        }

        return ncPin.Type.ToString();
    }

    /// <summary>
    /// Each value selects one cell computed in ColumnToDisplayString; the static lists above pick
    /// which cells a row shows.
    /// </summary>
    internal enum Column
    {
        PinNumberOnDevice,
        PinNumberOnNet,
        PinName,
        Net,
        JtagAccess,
        Type,
        InputCell,
        ControlCell,
        OutputCell,
        DisableValue,
        Busses,
        NetDisableValue,
        OtherBussesOnNet,
        DotSixEnabled,
        DigitalAccess
    }

    /// <summary>
    /// Only a control cell marked IsCommonControl yields a list: the pin numbers of every pin it
    /// controls. Without a control cell, or when it is not common, the result is null.
    /// </summary>
    private static IEnumerable<string>? ControlledPinsList(NCPin pin)
    {
        if (pin.ScanCellC?.IsCommonControl ?? false)
        {
            return pin.ScanCellC.ControlledPins.Select(p => p.PinNum);
        }

        return null;
    }

    /// <summary>
    /// The descriptor as Tag lets a selected row be traced back to this pin; rows for pins already
    /// on the chain are dimmed.
    /// </summary>
    private TreeListComboRow CreateTreeListComboRow(IEnumerable<PinDescriptor> pinChain,
                                                    IEnumerable<string>        rowData)
    {
        return new TreeListComboRow(rowData)
               {
                   Tag     = Descriptor,
                   DimItem = pinChain.Contains(Descriptor)
               };
    }

    /// <summary>
    /// The public row builders differ only in column set and fallback column.
    /// </summary>
    public TreeListComboRow PinOnNetProperties(IEnumerable<PinDescriptor> pinChain, GetPropertiesServices getPropertiesService)
    {
        return CreateTreeListComboRow(pinChain,
                                      GetPropertyNamesForDisplay(getPropertiesService, ColumnsOnNet, Column.PinNumberOnNet));
    }

    public TreeListComboRow PinOnOtherNetProperties(IEnumerable<PinDescriptor> pinChain,
                                                    GetPropertiesServices      getPropertiesService)
    {
        return CreateTreeListComboRow(pinChain,
                                      GetPropertyNamesForDisplay(getPropertiesService, ColumnsOnOtherNet, Column.PinNumberOnNet));
    }

    public TreeListComboRow GetPropertiesForDisplayOnNonJtagDevice(IEnumerable<PinDescriptor> pinChain,
                                                                   GetPropertiesServices      getPropertiesService)
    {
        return CreateTreeListComboRow(pinChain,
                                      GetPropertyNamesForDisplay(getPropertiesService,
                                                                 ColumnsOnNonJtagDevice,
                                                                 Column.PinNumberOnDevice));
    }

    public TreeListComboRow GetPropertiesForDisplayOnExternalHardwareDevice(IEnumerable<PinDescriptor> pinChain,
                                                                            GetPropertiesServices getPropertiesService)
    {
        return CreateTreeListComboRow(pinChain,
                                      GetPropertyNamesForDisplay(getPropertiesService,
                                                                 ColumnsOnExternalHardwareDevice,
                                                                 Column.PinNumberOnDevice));
    }

    /// <summary>
    /// When the control cell is shared, cell 0 (the pin number) gets a tooltip listing the
    /// controlled pin numbers joined with ", ".
    /// </summary>
    public TreeListComboRow GetPropertiesForDisplayOnJtagDevice(IEnumerable<PinDescriptor> pinChain,
                                                                GetPropertiesServices      getPropertiesInfo)
    {
        var controlCellList = ControlledPinsList(m_netClasses.GetNCPin(Descriptor)!);
        TreeListComboRow pinProperties = CreateTreeListComboRow(pinChain,
                                                                GetPropertyNamesForDisplay(getPropertiesInfo, ColumnsOnJtagDevice, Column.PinNumberOnDevice));

        if (controlCellList != null)
        {
            var toolTip = controlCellList.StringJoin(", ");
            pinProperties.SetToolTip(0, toolTip);
        }

        return pinProperties;
    }

    /// <summary>
    /// Lazy. If the net descriptor, the net-class net or the net-class pin is missing, the row has
    /// a single cell for the fallback column, so the pin number still shows. Otherwise there is one
    /// cell per listed column. The info record is built before the check, with IsMcd false.
    /// </summary>
    private IEnumerable<string> GetPropertyNamesForDisplay(
        GetPropertiesServices           info,
        IEnumerable<Column>             columnCollection,
        Column                          fallbackColumn)
    {
        var netDescriptor = m_queryPin.GetNet(Descriptor);
        var net = m_netClasses.GetNCNet(netDescriptor);
        var ncpin = m_netClasses.GetNCPin(Descriptor);
        ColumnToDisplayInfo columnDisplayInfo = new ColumnToDisplayInfo(netDescriptor, net, ncpin, false);

        if (netDescriptor == null || net == null || ncpin == null)
        {
            yield return ColumnToDisplayString(fallbackColumn, info, columnDisplayInfo);
        }
        else
        {
            foreach (var column in columnCollection)
            {
                yield return ColumnToDisplayString(column, info, columnDisplayInfo);
            }
        }
    }

    /// <summary>
    /// Bundles the lookups shared by every cell of one row; IsMcd is passed on to the scan-cell
    /// display strings.
    /// </summary>
    internal record ColumnToDisplayInfo(NetDescriptor NetDescriptor, NCNet Net, NCPin Pin, bool IsMcd);

    /// <summary>
    /// Overridable so listings can change cell text. Columns not handled here give an empty string.
    /// JtagAccess uses PinAccess for any pin type, whereas the properties pane's Access row is
    /// limited to NoJtag pins. DigitalAccess is the inverse of IsLimitedConcurrency.
    /// </summary>
    internal virtual string ColumnToDisplayString(Column column, GetPropertiesServices getProperties,
                                                  ColumnToDisplayInfo info)
    {
        switch (column)
        {
            case Column.PinNumberOnDevice: return Descriptor.PinKey;
            case Column.PinNumberOnNet: return m_queryPin.DisplayName(Descriptor);
            case Column.PinName: return m_queryPin.GetPortName(Descriptor);
            case Column.Net: return m_queryNet.DisplayName(info.NetDescriptor);
            case Column.Type: return GetPinTypeDescription(info.Pin);
            case Column.InputCell: return info.Pin.InputCellDisplayString(info.IsMcd)!;
            case Column.ControlCell: return info.Pin.ControlCellDisplayString(info.IsMcd)!;
            case Column.OutputCell: return info.Pin.OutputCellDisplayString(info.IsMcd)!;
            case Column.JtagAccess: return PinAccess(getProperties.PinAccess);
            case Column.DisableValue: return getProperties.ConstantStore.GetConstantValueDescription(Descriptor);
            case Column.Busses: return getProperties.BusService.GetBussesOnPinDisplayText(Descriptor);
            case Column.NetDisableValue: return m_queryNet.GetConstantValueDescription(info.NetDescriptor, out string _)!;
            case Column.OtherBussesOnNet:
                return getProperties.BusService.GetOtherBussesOnNetDisplayText(info.NetDescriptor, Descriptor);
            case Column.DotSixEnabled: return info.Pin.IsACPin ? "Yes" : "No";
            case Column.DigitalAccess: return info.Pin.IsLimitedConcurrency ? "No" : "Yes";
            default: return "";
        }
    }

    /// <summary>
    /// Static so net and component items can build pin rows too. It gives one row per pin in the
    /// given order, with the display name as text and Name and the descriptor as Tag.
    /// pinChain.Contains is evaluated for every pin to set dimming.
    /// </summary>
    public static IEnumerable<TreeListComboRow> GetPinNodesToExplore(
        IQueryPinController              pinController,
        IEnumerable<PinDescriptor>       pinChain,
        IEnumerable<PinDescriptor>       pinlist)
    {
        foreach (var pinInfo in pinlist)
        {
            string name = pinController.DisplayName(pinInfo);
            yield return new TreeListComboRow(name)
                         {
                             Name    = name,
                             Tag     = pinInfo,
                             DimItem = pinChain.Contains(pinInfo)
                         };
        }
    }

    /// <summary>
    /// Identity is the descriptor alone, so two instances made by Factory for the same pin are
    /// equal and hash alike.
    /// </summary>
    public override bool Equals(object? obj)
    {
        return obj is ExplorerPin pin &&
               Descriptor.Equals(pin.Descriptor);
    }

    public override int GetHashCode()
    {
        return Descriptor.GetHashCode();
    }

    public override string ToString()
    {
        return Descriptor.ToString();
    }

    /// <summary>
    /// Null when there is no net-class pin or it is NoJtag, and the properties pane then skips the
    /// table. The name "JTAGProperties" must match the key in GetPropertiesDefaultState.
    /// </summary>
    internal virtual TreeListComboTable? JtagProperties()
    {
        NCPin? ncPin = m_netClasses.GetNCPin(Descriptor);

        if (ncPin == null || ncPin.Type == NCPinType.NoJtag)
        {
            return null;
        }

        TreeListComboTable table = new TreeListComboTable("JTAGProperties", new[] { "JTAG Properties" });

        GetJtagInfoNodes(ncPin).ForEach(r => table.AddTableRow(r));
        return table;
    }

    /// <summary>
    /// Each row copies its value into DataValue. The control-cell disable value row appears only
    /// when the control cell display is not "-". The grouped pin row appears only with a non-empty
    /// grouped name. Its Tag is a new descriptor built from the partner's board name, component
    /// reference and pin number, so the row can point at that pin.
    /// </summary>
    protected IEnumerable<TreeListComboRow> GetJtagInfoNodes(NCPin ncPin)
    {
        string value = ncPin.Name;

        yield return new TreeListComboRow(new[] { "Name", value })
                     {
                         DataValue = value
                     };

        value = m_queryPin.GetComplianceValueDescription(Descriptor);
        yield return new TreeListComboRow(new[] { "Compliance Value", value })
                     {
                         DataValue = value
                     };

        value = ncPin.InputCellDisplayString(false)!;
        yield return new TreeListComboRow(new[] { "Input Cell No.", value })
                     {
                         DataValue = value
                     };

        string cellControl = ncPin.ControlCellDisplayString(false)!;
        yield return new TreeListComboRow(new[] { "Control Cell No.", cellControl })
                     {
                         DataValue = cellControl
                     };

        if (cellControl.Equals("-") == false)
        {
            value = ncPin.CellControlDisableValue();
            yield return new TreeListComboRow(new[] { "Control Cell Disable Value", value })
                         {
                             DataValue = value
                         };
        }

        value = ncPin.OutputCellDisplayString(false)!;
        yield return new TreeListComboRow(new[] { "Output Cell No.", value })
                     {
                         DataValue = value
                     };

        value = m_queryPin.GetGroupedPinDisplayName(Descriptor);
        if (string.IsNullOrEmpty(value) == false)
        {
            yield return new TreeListComboRow(new[] { "Grouped Pin", value })
                         {
                             DataValue = value,
                             Tag       = new PinDescriptor(ncPin.GroupedPin!.Component.Board.Name, ncPin.GroupedPin.Component.Reference, ncPin.GroupedPin.PinNum)
                         };
        }

        value = ncPin.IsACPin ? "Yes" : "No";
        yield return new TreeListComboRow(new[] { "1149.6 pin?", value })
                     {
                         DataValue = value
                     };

        value = GetPinTypeDescription(ncPin);
        yield return new TreeListComboRow(new[] { "Type", value })
                     {
                         DataValue = value
                     };
    }

    /// <summary>
    /// Always returns a table, despite the nullable type. It is named with nameof so it matches its
    /// default-state key, and it is filled from the device component's summary properties, with
    /// pinChain passed through.
    /// </summary>
    private TreeListComboTable? DeviceSummary(IEnumerable<PinDescriptor> pinChain)
    {
        string deviceName = m_queryDevice.DisplayName(Descriptor.Device);
        TreeListComboTable table = new TreeListComboTable(nameof(DeviceSummary), new[] { "Device (" + deviceName + ")" });

        var properties = m_componentFactory.CreateComponent(Descriptor.Device);
        properties.GetComponentProperties(isSummary: true, pinChain).ForEach(r => table.AddTableRow(r));

        return table;
    }
}
