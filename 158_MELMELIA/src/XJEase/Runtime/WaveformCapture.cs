/*
 * Records a timeline of drive and read values while waveform saving is on, for the pins named in a
 * WaveformConfig. It makes one WaveformScan per detected hardware scan and sends batches of them
 * to the UI. A scan is detected by comparing the JTAG chain, PIO and per-board external hardware
 * scan counters against baselines taken by UpdateScanCounts. Values read during a capture are
 * written into the previous WaveformScan, while drive values go into the newest one. Logic-block
 * pins with no definite value yet are deferred with a snapshot of their blocks' truth-table rows
 * and inferred on the next capture from the reads seen then. JtagChain must be set before
 * SaveWaveform is turned on, since that setter dereferences it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MELMELIA.Common;
using MELMELIA.PinMap;
using MELMELIA.Runtime;
using MELMELIA.Runtime.Circuit;
using MELMELIA.XJEase.Target;

namespace MELMELIA.XJEase.Runtime
{
  /// <summary>
  /// Class to capture waveform data on the runtime side
  /// </summary>
  internal class WaveformCapture
  {
    private readonly RTCircuit m_circuit;
    private readonly WaveformConfig m_waveformConfig;
    private readonly IRuntimeIo m_io;
    private readonly IRuntimeJtag m_jtag;
    private JtagChain m_jtagChain;
    /// <summary>
    /// Captured scans waiting to be sent; the last element is the scan currently being filled and
    /// stays in the list after each send.
    /// </summary>
    private List<WaveformScan> m_waveformData;

    /// <summary>
    /// Scan counter baseline per external-hardware board, registered in FillInRuntimePinReferences
    /// and refreshed by UpdateScanCounts.
    /// </summary>
    private readonly Dictionary<RTBoard, int> m_externalHardwareScanCounts =
      new Dictionary<RTBoard, int>();

    /// <summary>
    /// Per board, whether its counter moved since the baseline; set by CheckWhatRan and read by
    /// CanReadValueFromPinBeUsed, and its keys decide which boards UpdateScanCounts refreshes.
    /// </summary>
    private readonly Dictionary<RTBoard, bool> m_externalHardwareScanned =
      new Dictionary<RTBoard, bool>();

    private int m_lastJtagScanCount;
    private uint m_lastPioScanCount;
    /// <summary>
    /// True when the JTAG chain counter differed from its baseline at the last CheckWhatRan; it
    /// gates whether reads from JTAG pins are used.
    /// </summary>
    private bool m_jtagScanned;
    private bool m_pioScanned;

    /// <summary>
    /// Pins with no definite value in the current scan; InferLogicForLastScan resolves them against
    /// the next capture's reads, then clears the list.
    /// </summary>
    private readonly List<WaveformLogicPin> m_delayedScanPins =
      new List<WaveformLogicPin>();

    /// <summary>
    /// Truth-table rows snapshotted for the deferred pins' blocks, with at most one entry per block
    /// between captures.
    /// </summary>
    private readonly Dictionary<RTLogicBlock, List<List<TTPinVal>>>
      m_savedLogicBlocks = new Dictionary<RTLogicBlock, List<List<TTPinVal>>>();

    private bool m_saveWaveform;
    /// <summary>
    /// Set by a new-scan-required event; it suppresses inference of deferred pins and makes the
    /// next capture insert an extra scan.
    /// </summary>
    private bool m_breakInScans;
    /// <summary>
    /// Set by a skip-read event; it stops read values being written back into the previous scan
    /// until the next capture completes.
    /// </summary>
    private bool m_skipRead;
    private int m_maximumScansToSend;
    /// <summary>
    /// Once true, later batches go through WaveformScanAppend instead of WaveformScan.
    /// </summary>
    private bool m_waveformDataSent;
    /// <summary>
    /// Events ORed together since the last scan was created; the next new scan takes them and they
    /// are reset.
    /// </summary>
    private WaveformScanEvents m_scanEvents;
    private FileLocation m_currentLocation;

    /// <summary>
    /// Pins of JTAG and external components, whose own output and read values are recorded.
    /// </summary>
    private readonly List<IActivePin> m_waveformIActivePins =
      new List<IActivePin>();

    /// <summary>
    /// Pins of logic components, valued through the logic blocks on their nets.
    /// </summary>
    private readonly List<IActivePin> m_waveformLogicPins =
      new List<IActivePin>();

    /// <summary>
    /// Remaining pins, valued from their net's current input and current driver.
    /// </summary>
    private readonly List<IActivePin> m_waveformOtherPins =
      new List<IActivePin>();

    private readonly List<PioPin> m_pioPins = new List<PioPin>();

    public WaveformCapture(RTCircuit circuit, WaveformConfig waveformConfig,
      IRuntimeIo io, IRuntimeJtag jtag)
    {
      m_circuit = circuit;
      m_waveformConfig = waveformConfig;
      m_io = io;
      m_jtag = jtag;
    }

    public JtagChain JtagChain
    {
      set
      {
        // When saving is on, the counters are rebaselined to the new chain so scans it already
        // counted are not taken as new.
        m_jtagChain = value;
        if (m_saveWaveform == false)
        {
          return;
        }

        UpdateScanCounts();
      }
    }

    public bool SaveWaveform
    {
      get => m_saveWaveform;
      set
      {
        // Setting the same value is a no-op, so data already captured survives.
        if (m_saveWaveform == value)
        {
          return;
        }

        m_saveWaveform = value;
        m_jtagChain.SaveWaveform = value;
        // Every change, on or off, discards captured scans and deferred state.
        m_waveformData = new List<WaveformScan>();
        m_delayedScanPins.Clear();
        m_savedLogicBlocks.Clear();

        // Pin lists and the batch limit are rebuilt only when turning on with a config; counters
        // are rebaselined first so earlier scans are not captured.
        if (m_saveWaveform && (m_waveformConfig != null))
        {
          UpdateScanCounts();
          FillInRuntimePinReferences();
        }
      }
    }

    /// <summary>
    /// Sorts the configured pins into four lists by component kind, tested in the order JTAG,
    /// external, logic, other, so each component's pins land in one list. Pins match by
    /// DisplayName, PIO pins by Name.
    /// </summary>
    private void FillInRuntimePinReferences()
    {
      m_waveformIActivePins.Clear();
      m_waveformLogicPins.Clear();
      m_waveformOtherPins.Clear();
      m_pioPins.Clear();

      // Board registrations are rebuilt from the current circuit on each call.
      m_externalHardwareScanCounts.Clear();
      m_externalHardwareScanned.Clear();

      foreach (RTComponent comp in m_circuit.AllComponents)
      {
        if (comp.IsJtagComponent) //JTAGCHAIN
        {
          foreach (RTPin pin in comp.Pins)
          {
            if (m_waveformConfig.Pins.Contains(pin.DisplayName))
            {
              m_waveformIActivePins.Add(pin);
            }
          }

          continue;
        }

        if ((comp.Type & NCCompType.External) != 0)
        {
          foreach (IActivePin pin in comp.Pins)
          {
            if (m_waveformConfig.Pins.Contains(pin.DisplayName))
            {
              m_waveformIActivePins.Add(pin);
            }
          }

          // Registers the board with a zero baseline until the next UpdateScanCounts.
          m_externalHardwareScanCounts[comp.Board] = 0;
          m_externalHardwareScanned[comp.Board] = false;
          continue;
        }

        if (comp.IsLogic)
        {
          foreach (IActivePin pin in comp.Pins)
          {
            if (m_waveformConfig.Pins.Contains(pin.DisplayName))
            {
              m_waveformLogicPins.Add(pin);
            }
          }

          continue;
        }

        foreach (IActivePin pin in comp.Pins)
        {
          if (m_waveformConfig.Pins.Contains(pin.DisplayName))
          {
            m_waveformOtherPins.Add(pin);
          }
        }
      }

      foreach (PioPin testPin in m_jtagChain.Hwif.PinMap.PioPins)
      {
        if (m_waveformConfig.Pins.Contains(testPin.Name))
        {
          m_pioPins.Add(testPin);
        }
      }

      CalculateMaxScansToSend();
    }

    /// <summary>
    /// Sizes send batches to about 2000 pin values, clamped to 25..500 scans. For example, 10 pins
    /// gives 2000/10 = 200 scans, 100 pins gives 20, which is raised to 25, and 1 pin gives 2000,
    /// which is capped at 500.
    /// </summary>
    private void CalculateMaxScansToSend()
    {
      int countPins = m_waveformIActivePins.Count
                      + m_waveformLogicPins.Count
                      + m_waveformOtherPins.Count
                      + m_pioPins.Count;

      // Treating no pins as one avoids division by zero and yields the 500 cap.
      if (countPins == 0)
      {
        countPins = 1;
      }

      m_maximumScansToSend = Math.Min(2000 / countPins, 500);
      m_maximumScansToSend = Math.Max(m_maximumScansToSend, 25);

      // Replaces the capture list with one pre-sized to the batch limit.
      m_waveformData = new List<WaveformScan>(m_maximumScansToSend);
    }

    /// <summary>
    /// Sends all captured scans as one batch, the first through WaveformScan and later ones through
    /// WaveformScanAppend.
    /// </summary>
    public void SendWaveformScansToUi()
    {
      if (m_saveWaveform == false || m_waveformData?.Any() != true)
      {
        return;
      }

      // After the first send, a lone element is the in-progress scan already sent with the
      // previous batch, so there is nothing new.
      if (m_waveformData.Count == 0
          || (m_waveformDataSent && m_waveformData.Count == 1))
      {
        return;
      }

      if (m_waveformDataSent)
      {
        m_io.UserInteraction.WaveformScanAppend(m_waveformData);
      }
      else
      {
        m_io.UserInteraction.WaveformScan(m_waveformData);
      }

      // Keep the final element in the list as it's the current work in
      // progress. Reduce element count down to just this element and then
      // add it to the end of the list already sent to the UI.
      var lastTwo = new List<WaveformScan>(m_waveformData.Count)
      {
        m_waveformData.Last()
      };
      // Keeping it also leaves a target for the next capture's read values, which
      // SetWaveformDataLastScan writes into the second-to-last entry.
      m_waveformData = lastTwo;
      // Make sure we never send this initial part of the list again.
      m_waveformDataSent = true;
    }

    public void SetWaveformCurrentLocation(FileLocation location)
    {
      m_currentLocation = location;
    }

    public void ClearWaveformCurrentLocation()
    {
      // New scans then carry an empty location.
      m_currentLocation = FileLocation.Empty;
    }

    /// <summary>
    /// Accumulates events for the next scan. A new-scan-required event rebaselines the counters, so
    /// activity before it is not captured, and flags a break. A skip-read event blocks read
    /// write-back until the next capture.
    /// </summary>
    public void AddScanEvent(WaveformScanEvents events)
    {
      if (!m_saveWaveform)
        return;

      if (events.NewScanRequired())
      {
        m_breakInScans = true;
        UpdateScanCounts();
      }

      if (events.SkipRead())
      {
        m_skipRead = true;
      }

      m_scanEvents |= events;
    }

    /// <summary>
    /// Public capture entry: records the events, applies a non-empty location to this capture only,
    /// then captures if anything scanned. Afterwards the location is cleared to Empty, not restored
    /// to the one set before.
    /// </summary>
    public void SaveWaveformData(WaveformScanEvents events = WaveformScanEvents.None,
      FileLocation location = new FileLocation(),
      XJInteger.IntValue pioReadData = new XJInteger.IntValue())
    {
      if (!m_saveWaveform)
        return;

      AddScanEvent(events);

      if (!location.IsEmpty)
      {
        m_currentLocation = location;
      }

      SaveWaveformData(pioReadData);

      if (!location.IsEmpty)
      {
        m_currentLocation = FileLocation.Empty;
      }
    }

    private void SaveWaveformData(XJInteger.IntValue pioReadData)
    {
      // No capture without a hardware interface or while it is in TRST.
      if (!m_saveWaveform || m_jtagChain.Hwif == null || m_jtagChain.Hwif.InTrst)
      {
        return;
      }

      // Compares each counter with its baseline; the resulting flags stay as set for the rest of
      // this capture and decide which reads are used.
      void CheckWhatRan()
      {
        m_jtagScanned = m_jtagChain.ScanCount != m_lastJtagScanCount;
        foreach (KeyValuePair<RTBoard, int> kvp in m_externalHardwareScanCounts)
        {
          m_externalHardwareScanned[kvp.Key] = kvp.Key.ExternalHardware.ScanCount != kvp.Value;
        }

        m_pioScanned = m_jtagChain.Hwif.PioScanCount != m_lastPioScanCount;
      }

      bool AnythingScanned()
      {
        return m_jtagScanned || m_externalHardwareScanned.Values.Any(v => v) || m_pioScanned;
      }

      CheckWhatRan();
      // Non-zero PIO read data forces a capture even when no counter moved.
      if (pioReadData.IsZero && !AnythingScanned())
      {
        return;
      }

      // Inside a module the scan is only tagged with MODULE_SCAN and the counters are left as they
      // are, so a later call at depth zero still sees the moved counters and captures.
      if (m_jtag.ModuleDepth > 0)
      {
        AddScanEvent(WaveformScanEvents.MODULE_SCAN);
        return;
      }

      // Rebaselines now so the next call detects only later scans; the flags from CheckWhatRan
      // still hold for this capture.
      UpdateScanCounts();

      // Must run before SaveNewWaveformData adds the new scan, because inference writes into the
      // last scan, which here is still the previous one.
      InferLogicForLastScan();
      SaveNewWaveformData(pioReadData);

      SendToUiIfEnoughScansCaptured();
    }

    private void SendToUiIfEnoughScansCaptured()
    {
      // Reaching the batch limit flushes the scans, leaving only the in-progress one.
      if (m_waveformData.Count >= m_maximumScansToSend)
      {
        SendWaveformScansToUi();
      }
    }

    /// <summary>
    /// Copies the current counters into the baselines for every registered board, the JTAG chain
    /// and the PIO; the chain and interface are skipped when null.
    /// </summary>
    public void UpdateScanCounts()
    {
      if (!m_saveWaveform)
      {
        return;
      }

      foreach (KeyValuePair<RTBoard, bool> kvp in m_externalHardwareScanned)
      {
        m_externalHardwareScanCounts[kvp.Key] = kvp.Key.ExternalHardware.ScanCount;
      }

      if (m_jtagChain != null)
      {
        m_lastJtagScanCount = m_jtagChain.ScanCount;
        if (m_jtagChain.Hwif != null)
        {
          m_lastPioScanCount = m_jtagChain.Hwif.PioScanCount;
        }
      }
    }

    /// <summary>
    /// Appends a scan carrying the accumulated events and current location, with an entry per
    /// selected pin. Display names must be unique across the four lists, since adding a duplicate
    /// key to the Pins dictionary throws.
    /// </summary>
    private void AddNewScan()
    {
      var scan = new WaveformScan(m_waveformConfig.Pins.Count(),
        m_scanEvents, m_currentLocation);
      // Cleared so each event is attached to a single scan.
      m_scanEvents = WaveformScanEvents.None;

      foreach (IActivePin pin in m_waveformIActivePins)
      {
        scan.Pins.Add(pin.DisplayName, new DriveValuePair());
      }

      foreach (IActivePin pin in m_waveformLogicPins)
      {
        scan.Pins.Add(pin.DisplayName, new DriveValuePair());
      }

      foreach (IActivePin pin in m_waveformOtherPins)
      {
        scan.Pins.Add(pin.DisplayName, new DriveValuePair());
      }

      foreach (PioPin testPin in m_pioPins)
      {
        scan.Pins.Add(testPin.Name, new DriveValuePair());
      }

      m_waveformData.Add(scan);
    }

    private void SaveNewWaveformData(XJInteger.IntValue pioReadData)
    {
      // After a break an extra scan is added first: it takes the pending events, and this
      // capture's reads, which go to the second-to-last scan, land in it instead of the scan
      // before the break. With skip-read set no reads are written back, so none is added.
      if (m_breakInScans && !m_skipRead)
      {
        if (m_waveformData.Count > 0)
        {
          AddNewScan();
        }
      }

      // This scan receives the capture's drive values and block intent values.
      AddNewScan();

      foreach (IActivePin pin in m_waveformIActivePins)
      {
        AddPinToWaveformData(pin);
      }

      foreach (IActivePin pin in m_waveformLogicPins)
      {
        AddLogicBlockPinToWaveformData(pin);
      }

      foreach (IActivePin pin in m_waveformOtherPins)
      {
        AddActivePinNetToWaveformData(pin);
      }

      AddPioPinsToWaveformData(pioReadData);

      // Break and skip-read apply to one capture only.
      m_breakInScans = false;
      m_skipRead = false;
    }

    /// <summary>
    /// Records the pin's own output as the write value when it is output-ready and enabled,
    /// otherwise Hiz. Its read value goes into the previous scan when the read is usable.
    /// </summary>
    private void AddPinToWaveformData(IActivePin pin)
    {
      DriveValue writeValue = DriveValue.Hiz;
      if (CanWriteValueFromPinBeUsed(pin))
      {
        writeValue = pin.ReadOutput() ? DriveValue.H : DriveValue.L;
      }

      if (!ReadPin(pin, out bool value))
      {
        SetWaveformDataLastScan(pin.DisplayName, value ? DriveValue.H : DriveValue.L);
      }

      SetWaveformData(pin.DisplayName, writeValue, DriveValue.Hiz);
    }

    /// <summary>
    /// Values a logic-component pin from the blocks on its net that include it; the first block
    /// with a definite state wins. The tuple is passed swapped, so an ActiveInput state lands in
    /// the read slot and an ActiveOutput state in the write slot. If no block gives a value, the
    /// pin is deferred with all those blocks.
    /// </summary>
    private void AddLogicBlockPinToWaveformData(IActivePin pin)
    {
      List<RTLogicBlock> currentBlocks = new List<RTLogicBlock>();
      foreach (RTLogicBlock logicBlock in pin.Net.LogicBlocks)
      {
        if (logicBlock.IsPinPartOfBlock(pin))
        {
          currentBlocks.Add(logicBlock);
          (DriveValue writeValue, DriveValue readValue) =
            GetLogicBlockIntentValue(logicBlock, pin.Net);
          if (writeValue != DriveValue.Hiz || readValue != DriveValue.Hiz)
          {
            SetWaveformData(pin.DisplayName, readValue, writeValue);
            return;
          }
        }
      }

      // A pin that is in no block gets no value and is not deferred.
      if (currentBlocks.Count == 0)
      {
        return;
      }

      m_delayedScanPins.Add(new WaveformLogicPin(pin, currentBlocks));
      foreach (RTLogicBlock logicBlock in currentBlocks)
      {
        SaveLogicBlockForNextScan(logicBlock);
      }
    }

    /// <summary>
    /// Values a plain pin from its net. A pin on the current input adds a read value to the
    /// previous scan, and a block there adds an expected read value now. The current driver, pin or
    /// block, gives the write value. A block with no definite value defers the pin.
    /// </summary>
    private void AddActivePinNetToWaveformData(IActivePin pin)
    {
      DriveValue intentValue = DriveValue.Hiz;
      DriveValue writeValue = DriveValue.Hiz;

      RTNet net = pin.Net;

      if (net.CurrentInput != null)
      {
        if (net.CurrentInput.IsPin)
        {
          if (!ReadPin(net.CurrentInput.Pin, out bool value))
          {
            SetWaveformDataLastScan(pin.DisplayName, value ? DriveValue.H : DriveValue.L);
          }
        }
        else if (net.CurrentInput.IsBlock)
        {
          (DriveValue blockWriteValue, _) = GetLogicBlockIntentValue(net.CurrentInput.Block, pin.Net);
          if (blockWriteValue == DriveValue.Hiz)
          {
            m_delayedScanPins.Add(new WaveformLogicPin(pin, new[] {net.CurrentInput.Block}));
            SaveLogicBlockForNextScan(net.CurrentInput.Block);
          }

          intentValue = blockWriteValue;
        }
      }

      if (net.CurrentDriver != null)
      {
        if (net.CurrentDriver.IsPin)
        {
          if (CanWriteValueFromPinBeUsed(net.CurrentDriver.Pin))
          {
            writeValue = net.CurrentDriver.Pin.ReadOutput() ? DriveValue.H : DriveValue.L;
          }
        }
        else
        {
          (_, DriveValue readValue) = GetLogicBlockIntentValue(net.CurrentDriver.Block, pin.Net);
          if (readValue == DriveValue.Hiz)
          {
            m_delayedScanPins.Add(new WaveformLogicPin(pin, new[] {net.CurrentDriver.Block}));
            SaveLogicBlockForNextScan(net.CurrentDriver.Block);
          }

          writeValue = readValue;
        }
      }

      // Inverted on purpose.
      SetWaveformData(pin.DisplayName, writeValue, intentValue);
    }

    /// <summary>
    /// Snapshots a block's constrained rows once between captures. With more than one row, rows are
    /// dropped where an enable or direction control node that is currently an active input differs
    /// from its current state. For example, four rows with two differing on such a node leaves two.
    /// </summary>
    private void SaveLogicBlockForNextScan(RTLogicBlock logicBlock)
    {
      if (m_savedLogicBlocks.ContainsKey(logicBlock))
      {
        return;
      }

      List<List<TTPinVal>> allConstrainedRows = logicBlock.AllConstrainedRows();
      if (allConstrainedRows.Count > 1)
      {
        for (int i = 0; i < logicBlock.Nodes.Count; i++)
        {
          if (!logicBlock.CurrentNodeStates[i].IsActiveInput())
          {
            continue;
          }

          if (!logicBlock.EnableControlNodes.Contains(logicBlock.Nodes[i])
              && !logicBlock.DirectionControlNodes.Contains(logicBlock.Nodes[i]))
          {
            continue;
          }

          for (int j = 0; j < allConstrainedRows.Count; j++)
          {
            if (allConstrainedRows[j][i] != logicBlock.CurrentNodeStates[i])
            {
              // j is stepped back so the row shifted into index j is also checked.
              allConstrainedRows.RemoveAt(j--);
            }
          }
        }
      }

      m_savedLogicBlocks[logicBlock] = allConstrainedRows;
    }

    /// <summary>
    /// With several constrained rows left, the node counts only if SingleValAvailable says so.
    /// PickDefaultState runs either way and changes the block's current states, which are then read
    /// for the result.
    /// </summary>
    private (DriveValue writeValue, DriveValue readValue) GetLogicBlockIntentValue(
      RTLogicBlock logicBlock, RTNet activePinNet)
    {
      RTLogicBlockNode node = logicBlock.GetRTNode(activePinNet);

      if (logicBlock.ConstrainedNumTTRows > 1)
      {
        bool valAvailable = logicBlock.SingleValAvailable(node);
        logicBlock.PickDefaultState();
        if (!valAvailable)
        {
          return (DriveValue.Hiz, DriveValue.Hiz);
        }
      }

      return ConvertTTPinVal(logicBlock.CurrentNodeStates[node.NodeIndex]);
    }

    /// <summary>
    /// Resolves the pins deferred by the previous capture using this capture's reads. After a break
    /// they are dropped unresolved, and both deferred collections are cleared in every case.
    /// </summary>
    private void InferLogicForLastScan()
    {
      if (!m_breakInScans)
      {
        foreach (WaveformLogicPin delayedScanPin in m_delayedScanPins)
        {
          foreach (RTLogicBlock logicBlock in delayedScanPin.LogicBlocks)
          {
            // The first block that fixes the pin's value ends the search for that pin.
            if (InferLogicForPin(delayedScanPin.PinToSave, logicBlock))
            {
              break;
            }
          }
        }
      }

      m_delayedScanPins.Clear();
      m_savedLogicBlocks.Clear();
    }

    /// <summary>
    /// Keeps the saved rows not contradicted by this capture's reads and writes the agreed value
    /// into the last scan, swapped into read and write slots as in AddLogicBlockPinToWaveformData.
    /// </summary>
    private bool InferLogicForPin(IActivePin pin, RTLogicBlock block)
    {
      // Goes through the state table saves rows where the CONSTRAINED nodes
      // match in this scan: ignore driving ACTIVE_OUTPUTS and non constrained nodes
      List<List<TTPinVal>> fullyConstrainedRows = new List<List<TTPinVal>>();
      ConstrainBlockCheckingOutputNodes(block, fullyConstrainedRows);

      int nodeIndex = block.GetRTNode(pin.Net).NodeIndex;

      // Goes through the fully constrained rows, only looking at the column for this particular pin
      // If every row has the same (ACTIVE_INPUT or ACTIVE_OUTPUT) value, that is returned, otherwise returns Undefined
      // If contradictory SHOULD be a result, we shouldn't be in here
      TTPinVal compare = TTPinVal.DrivingOutput; // DrivingOutput is not valid in the table however this makes it easier to write the method
      bool first = true;

      foreach (List<TTPinVal> row in fullyConstrainedRows)
      {
        if (row[nodeIndex].IsActiveInput() == false
            && row[nodeIndex].IsActiveOutput() == false)
        {
          return false;
        }

        if (first)
        {
          compare = row[nodeIndex];
          first = false;
          continue;
        }

        if (compare != row[nodeIndex])
        {
          return false;
        }
      }

      if (compare.IsActiveInput() || compare.IsActiveOutput())
      {
        (DriveValue writeValue, DriveValue readValue) = ConvertTTPinVal(compare);
        SetWaveformData(pin.DisplayName, readValue, writeValue);
        return true;
      }

      return false;
    }

    /// <summary>
    /// A row is rejected only when one of its ActiveOutput nodes has a readable pin driver on the
    /// node's net whose level differs; nets with no readable pin driver leave the row in.
    /// </summary>
    private void ConstrainBlockCheckingOutputNodes(RTLogicBlock block,
      List<List<TTPinVal>> fullyConstrainedRows)
    {
      foreach (List<TTPinVal> row in m_savedLogicBlocks[block])
      {
        bool rowMatches = true;
        for (int i = 0; i < row.Count; i++)
        {
          if (!row[i].IsActiveOutput())
            continue;

          (bool valueFound, bool driverIsUDC) = CheckReadValueMatches(block.Nodes[i].RelevantNet, row[i]);

          if (!driverIsUDC || valueFound)
          {
            continue;
          }

          rowMatches = false;
          break;
        }

        if (rowMatches)
        {
          fullyConstrainedRows.Add(row);
        }
      }
    }

    /// <summary>
    /// The first pin among the net's inputs that reads successfully decides: (true, true) if its
    /// level equals the given TTPinVal.L or TTPinVal.H, otherwise (false, true). (false, false)
    /// means no pin could be read.
    /// </summary>
    private (bool driversMatch, bool driverIsUdc) CheckReadValueMatches(RTNet net,
      TTPinVal value)
    {
      foreach (RTNetDriver driver in net.NetInputs)
      {
        if (!driver.IsPin)
        {
          continue;
        }

        if (!ReadPin(driver.Pin, out bool val))
        {
          if ((value == TTPinVal.L && !val) || (value == TTPinVal.H && val))
          {
            return (true, true);
          }

          return (false, true);
        }
      }

      return (false, false);
    }

    private bool CanWriteValueFromPinBeUsed(IActivePin pin)
    {
      return pin.IsOutputReady && pin.IsEnabled;
    }

    /// <summary>
    /// A read counts only if the pin is input-ready and its hardware scanned in this capture: the
    /// JTAG chain for JTAG components, otherwise the board's flag. Pins on unregistered boards are
    /// never read.
    /// </summary>
    private bool CanReadValueFromPinBeUsed(IActivePin pin)
    {
      if (!pin.IsInputReady)
      {
        return false;
      }

      if (pin.Component.IsJtagComponent)
      {
        if (m_jtagScanned)
        {
          return true;
        }
      }
      else
      {
        if (m_externalHardwareScanned.TryGetValue(pin.Component.Board,
          out bool scanned))
        {
          return scanned;
        }
      }

      return false;
    }

    /// <summary>
    /// Returns false only when reading is allowed and pin.Read returned false; callers treat that
    /// case as a valid value.
    /// </summary>
    private bool ReadPin(IActivePin pin, out bool value)
    {
      value = false;
      return CanReadValueFromPinBeUsed(pin) == false || pin.Read(out value);
    }

    /// <summary>
    /// Puts an ActiveInput state in the first slot and an ActiveOutput state in the second, as L or
    /// H by level; any other state gives Hiz for both.
    /// </summary>
    private (DriveValue writeValue, DriveValue readValue) ConvertTTPinVal(TTPinVal pinVal)
    {
      if (pinVal.IsActiveInput())
      {
        if (pinVal.IsLow())
        {
          return (DriveValue.L, DriveValue.Hiz);
        }

        return (DriveValue.H, DriveValue.Hiz);
      }

      if (pinVal.IsActiveOutput())
      {
        if (pinVal.IsLow())
        {
          return (DriveValue.Hiz, DriveValue.L);
        }

        return (DriveValue.Hiz, DriveValue.H);
      }

      return (DriveValue.Hiz, DriveValue.Hiz);
    }

    /// <summary>
    /// Merges into the newest scan, where Hiz counts as unset. For example, a stored write H and a
    /// new write L keep H, while a stored Hiz read takes the new read. The list must hold at least
    /// one scan.
    /// </summary>
    private void SetWaveformData(string displayName, DriveValue writeValue, DriveValue readValue)
    {
      var writeValueInDictionary = DriveValue.Hiz;
      var readValueInDictionary = DriveValue.Hiz;

      if (m_waveformData.Last().Pins.ContainsKey(displayName))
      {
        DriveValuePair pinAndVal = m_waveformData.Last().Pins[displayName];
        writeValueInDictionary = pinAndVal.WriteValue;
        readValueInDictionary = pinAndVal.ReadValue;
      }

      // We don't want to overwrite a value if it's already been saved
      DriveValue newWriteValue = writeValueInDictionary == DriveValue.Hiz
        ? writeValue
        : writeValueInDictionary;
      DriveValue newReadValue = readValueInDictionary == DriveValue.Hiz
        ? readValue
        : readValueInDictionary;
      m_waveformData.Last().Pins[displayName] = new DriveValuePair(newWriteValue, newReadValue);
    }

    /// <summary>
    /// Writes a read value into the second-to-last scan and keeps that scan's write value; with
    /// five scans it updates index 3. Nothing is written with fewer than two scans or while
    /// skip-read is set.
    /// </summary>
    private void SetWaveformDataLastScan(string displayName, DriveValue readValue)
    {
      if (m_waveformData.Count < 2 || m_skipRead)
        return;

      Dictionary<string, DriveValuePair> waveformData = m_waveformData[m_waveformData.Count - 2].Pins;
      DriveValuePair currentData = new DriveValuePair();
      if (waveformData.ContainsKey(displayName))
      {
        currentData = waveformData[displayName];
      }

      var newValue = new DriveValuePair(currentData.WriteValue, readValue);
      waveformData[displayName] = newValue;
    }

    /// <summary>
    /// Gets a PIO pins read data from the PIO as a <see cref="DriveValue"/>
    /// </summary>
    /// <param name="pin">The PIO pin to get a read value for</param>
    /// <param name="pioReadData">The data read from the PIO</param>
    private DriveValue GetPioPinReadValue(PioPin pin, XJInteger.IntValue pioReadData)
    {
      // All-zero read data is treated as no read, so every pin reports Hiz.
      if (pioReadData.IsZero)
      {
        return DriveValue.Hiz;
      }

      // PinNum is one-based, so bit PinNum-1 is selected (PinNum 3 tests bit 2); any non-zero
      // result counts as H.
      XJInteger.IntValue result = pioReadData.Select(new BitRange(new XJInteger.IntValue(pin.Pin.PinNum - 1u)));
      if (result.IsZero)
      {
        return DriveValue.L;
      }

      return DriveValue.H;
    }

    /// <summary>
    /// Read values go into the previous scan only when a PIO scan ran. Write states come from the
    /// interface's PIO state, indexed by PinNum-1, and a Z state is not recorded.
    /// </summary>
    private void AddPioPinsToWaveformData(XJInteger.IntValue pioReadData)
    {
      DriveValue[] pinWriteStates = m_jtagChain.Hwif.GetPioState();
      foreach (PioPin testPin in m_pioPins)
      {
        if (m_pioScanned)
        {
          DriveValue value = GetPioPinReadValue(testPin, pioReadData);
          SetWaveformDataLastScan(testPin.Name, value);
        }

        if (pinWriteStates[testPin.Pin.PinNum - 1] != DriveValue.Z)
        {
          SetWaveformData(testPin.Name, pinWriteStates[testPin.Pin.PinNum - 1], DriveValue.Hiz);
        }
      }
    }
  }
}
