/*
 * Keeps a board's components and physical nets as lists and checks them against a loaded board:
 * first component and net counts and names, then JTAG devices and their BSDL files, then passive
 * components and their PDD connections. Components are split by the extension of their
 * categorisation string: ".pdd" means passive, any other non-empty extension means JTAG, and no
 * extension means neither. CheckConsistency stores the progress sink in a field that the shared
 * ReportProgress helper reads during each stage. Any mismatch returns false at once.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MELMELIA.Common;
using MELMELIA.NetClasses;
using MELMELIA.ProjectClasses;

namespace MELMELIA.Melnotro.BusinessLayer.NetClasses
{
    using GenerateNetlistProgress = MELMELIA.DesignerPlugins.Common.BusinessLayer.Progress;
  internal class MelnotroBoard
  {
    public MelnotroBoard(string name, IEnumerable<MelnotroComponent> cmps, IEnumerable<PhysicalNet> nets)
    {
      Name = name;
      // The inputs are copied into lists so the counts and indexed comparisons below work on a
      // fixed snapshot.
      m_cmps = cmps.ToList();
      m_nets = nets.ToList();
    }

    public IEnumerable<MelnotroComponent> Components => m_cmps;
    public IEnumerable<PhysicalNet> Nets => m_nets;
    public IEnumerable<PhysicalNet> PowerNets => m_nets.Where(n => n.IsPowerNet);
    public IEnumerable<PhysicalNet> GroundNets => m_nets.Where(n => n.IsGroundNet);

    /// <summary>
    /// For example, "R1.pdd" gives the extension ".pdd" and counts as passive.
    /// </summary>
    public IEnumerable<MelnotroComponent> PassiveComponents => m_cmps.Where(c => Path.GetExtension(c.CategorisationString) == ".pdd");
    public IEnumerable<MelnotroComponent> JtagComponents 
    {
      get
      {
        var jtagComponents = new List<MelnotroComponent>();
        for (var i = 0; i < m_cmps.Count; i++)
        {
          // Progress is reported on every read of this property whenever a sink is set.
          ReportProgress("Identifying JTAG components...", i, m_cmps.Count);

          var ext = Path.GetExtension(m_cmps[i].CategorisationString);
          // For example, "chip.bsd" is treated as JTAG, while a string with no extension gives an
          // empty extension and is skipped.
          if (!string.IsNullOrEmpty(ext) && ext != ".pdd")
            jtagComponents.Add(m_cmps[i]);
        }
      
        return jtagComponents;
      }
    }

    public bool CheckConsistency(Board board, IProgress<GenerateNetlistProgress> progress)
    {
      m_progress = progress;

      if (!CheckNetlistConsistency(board.NCBoard))
      {
        return false;
      }

      // Check JTAG components
      var melnotroJtagCompsLeftToCheck = new List<MelnotroComponent>(JtagComponents);

      // The counts must match before the per-reference lookups below can show that both sides hold
      // the same set of JTAG components.
      if (board.JtagDevices.Count != melnotroJtagCompsLeftToCheck.Count)
      {
        return false;
      }

      var checkCount = 0;
      foreach (var jtag in melnotroJtagCompsLeftToCheck)
      {
        ReportProgress("Checking JTAG component consistency...", checkCount++, melnotroJtagCompsLeftToCheck.Count);

        var device = board.JtagDevices.FirstOrDefault(d => d.Reference == jtag.Reference);

        // The categorisation string is a file path that board.Io resolves, and that file must
        // exist.
        if (device == null || !File.Exists(board.Io.GetFullPath(jtag.CategorisationString)))
        {
          return false;
        }

        // Only the device's first BSDL file is checked, and its file name must equal the
        // categorisation string.
        var bsdlFile = device.AllBsdlFiles.FirstOrDefault();
        if (bsdlFile == null || bsdlFile.FileName != jtag.CategorisationString)
        {
          return false;
        }
      }

      // Reports the stage as complete (1 of 1) once the loop finishes.
      ReportProgress("Checking JTAG component consistency...", 1, 1);

      // Check passive components
      var melnotroPassivesLeftToCheck = new List<MelnotroComponent>(PassiveComponents);

      if (board.PDDConnections.Count() != melnotroPassivesLeftToCheck.Count)
      {
        return false;
      }

      var passiveCheckCount = 0;
      foreach (var passive in melnotroPassivesLeftToCheck)
      {
        ReportProgress("Checking passive component consistency...", passiveCheckCount++, melnotroPassivesLeftToCheck.Count);

        // Passives are matched on the reference held inside the connection's Reference object.
        var pddConn = board.PDDConnections.FirstOrDefault(p => p.Reference.Reference == passive.Reference);
        if (pddConn == null || !File.Exists(board.Io.GetFullPath(passive.CategorisationString)) ||
            pddConn.Filename.FileName != passive.CategorisationString)
        {
          return false;
        }
      }

      ReportProgress("Checking passive component consistency...", 1, 1);

      // The sink is cleared only on this success path.
      m_progress = null;

      return true;
    }

    public bool CheckNetlistConsistency(NCBoard ncBoard)
    {
      // Components and nets should already be sorted alphabetically in the netlist
      if (ncBoard.GetComponentCount() != m_cmps.Count)
      {
        return false;
      }

      if (ncBoard.GetNetCount() != m_nets.Count)
      {
        return false;
      }

      // Sort netlist components alphabetically too
      var ncComponentsAlphSorted = ncBoard.Components.OrderBy(c => c.Reference).ToList();

      // The comparison is position by position, so m_cmps must already be in the same order that
      // OrderBy on Reference produces.
      for (var i = 0; i < m_cmps.Count; ++i)
      {
        ReportProgress("Checking component consistency...", i, m_cmps.Count);

        if (ncComponentsAlphSorted[i].Reference != m_cmps[i].Reference)
        {
          return false;
        }
      }
      ReportProgress("Checking component consistency...", 1, 1);

      // The nets are also compared by position, so m_nets must already follow GetNetSortedList's
      // order.
      var nets = ncBoard.GetNetSortedList();
      for (var i = 0; i < m_nets.Count; ++i)
      {
        ReportProgress("Checking net consistency...", i, m_nets.Count);

        if (nets[i].Name != m_nets[i].Name)
        {
          return false;
        }
      }

      ReportProgress("Checking net consistency...", 1, 1);

      return true;
    }

    public bool CheckTapPins(IChainDescription chain)
    {
      // Collects the chain's TDI and TDO pins and skips null entries. Each pin's device must be a
      // component here that has a pin whose Number equals the pin's Pin value.
      IEnumerable<PinRef> tapPins = chain.TdiPins.Concat(chain.TdoPins).Where(p => p != null).Select(p => p.Pin);
      foreach (PinRef pin in tapPins)
      {
        MelnotroComponent component = m_cmps.FirstOrDefault(c => c.Reference == pin.Device.Reference);
        if (component == null || component.Pins.Any(p => p.Number == pin.Pin) == false)
          return false;
      }
      return true;
    }

    void ReportProgress(string processDescription, int done, int total)
    {
      if (m_progress != null)
      {
        // Decimal division, so done 3 of total 4 gives 0.75. The end-of-stage calls pass 1 of 1,
        // so an empty list never divides by zero.
        decimal progress = ((decimal)done) / total;
        m_progress.Report(new GenerateNetlistProgress(processDescription, progress));
      }
    }

    #region fields
    readonly List<MelnotroComponent> m_cmps;
    readonly List<PhysicalNet> m_nets;
    /// <summary>
    /// Set by CheckConsistency and read by ReportProgress. While it is null, nothing is reported.
    /// </summary>
    IProgress<GenerateNetlistProgress> m_progress;
    public string Name;
    #endregion
  }
}
