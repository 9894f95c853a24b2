/*
 * Holds a designer-side board whose nets and components are keyed by name and by reference. Each
 * component is classified by the extension of its categorisation string: ".pdd" means passive, any
 * other extension means JTAG, and no extension means uncategorised. CheckConsistency first runs
 * CheckNetlistConsistency to compare components and nets with the NCBoard, then compares JTAG
 * devices and PDD connections with the MELMELIA board, including whether their files exist in the
 * project directory. Both checks store the progress reporter in a field that ReportProgress reads,
 * so concurrent checks on one instance would share it. Mismatches are collected as errors rather
 * than thrown, and a check returns true only when it collects none.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using MELMELIA.Collections;
using MELMELIA.Common;
using MELMELIA.Errors;
using MELMELIA.IO;
using MELMELIA.NetClasses;
using MELMELIA.ProjectClasses;

namespace MELMELIA.DesignerPlugins.Common.BusinessLayer.NetClasses
{
    public abstract class DesignerBoardBase : IDesignerBoard
    {
        /// <summary>
        /// Each check sets this field when it starts. CheckConsistency resets it to null at the
        /// end, but CheckNetlistConsistency does not.
        /// </summary>
        private IProgress<Progress> m_progress;

        protected readonly Dictionary<string, IDesignerNet> m_netDictionary;
        protected readonly Dictionary<string, IDesignerComponent> m_componentDictionary;

        /// <summary>
        /// The extension is compared with case-sensitive ==, so a file ending ".PDD" is classed as
        /// JTAG.
        /// </summary>
        private const string PddExtension = ".pdd";

        public DesignerBoardBase(string projectName)
        {
            Name = projectName;
            m_componentDictionary = new Dictionary<string, IDesignerComponent>();
            m_netDictionary = new Dictionary<string, IDesignerNet>();
        }

        public string Name { get; set; }

        public IEnumerable<IDesignerNet> Nets => m_netDictionary.Values;

        public IEnumerable<IDesignerNet> PowerNets => m_netDictionary.Values.Where(n => n.IsPowerNet);

        public IEnumerable<IDesignerNet> GroundNets => m_netDictionary.Values.Where(n => n.IsGroundNet);

        public IEnumerable<IDesignerComponent> Components => m_componentDictionary.Values;

        public IEnumerable<IDesignerComponent> PassiveComponents => m_componentDictionary.Values.Where(c => IsPassiveComponent(c));

        public IEnumerable<IDesignerComponent> JtagComponents => m_componentDictionary.Values.Where(c => IsJtagComponent(c));

        /// <summary>
        /// For example, "r12.pdd" gives ".pdd" and is passive.
        /// </summary>
        public bool IsPassiveComponent(IDesignerComponent component)
        {
            return Path.GetExtension(component.CategorisationString) == PddExtension;
        }

        /// <summary>
        /// For example, "u1.bsd" gives ".bsd" and is JTAG, while an empty or null categorisation
        /// gives an empty or null extension and is not JTAG.
        /// </summary>
        public bool IsJtagComponent(IDesignerComponent component)
        {
            string extension = Path.GetExtension(component.CategorisationString);

            return !string.IsNullOrEmpty(extension) && extension != PddExtension;
        }

        /// <summary>
        /// Returns null for an unknown name instead of throwing.
        /// </summary>
        public IDesignerNet GetNetByName(string netName)
        {
            if (m_netDictionary.TryGetValue(netName, out var net))
            {
                return net;
            }

            return null;
        }

        public IDesignerComponent GetComponentByReference(string reference)
        {
            if (m_componentDictionary.TryGetValue(reference, out var component))
            {
                return component;
            }
            return null;
        }

        /// <summary>
        /// Takes the chain's TDI and TDO pins, skipping null entries. For each one, it checks that
        /// the device exists on this board and owns a pin with that number, and the first miss
        /// returns false. A chain with no TAP pins passes.
        /// </summary>
        public bool CheckTapPins(IChainDescription chain)
        {
            var tapPins = chain.TdiPins.Concat(chain.TdoPins).Where(p => p != null).Select(p => p.Pin);

            foreach (var pin in tapPins)
            {
                if (!m_componentDictionary.TryGetValue(pin.Device.Reference, out var device))
                {
                    return false;
                }

                if  (!device.Pins.Any(p => p.Number == pin.Pin))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// errors is created inside CheckNetlistConsistency. If that check fails, this method
        /// returns early without comparing JTAG or passive devices and leaves m_progress set.
        /// </summary>
        public bool CheckConsistency(Board board, IProgress<Progress> progress, out List<Error> errors)
        {
            m_progress = progress;

            if (!CheckNetlistConsistency(board.NCBoard, progress, out errors))
            {
                return false;
            }

            var jtagDesignerComponents = JtagComponents.ToList();

            // A count mismatch is recorded, but checking continues so that the per-device errors
            // are also reported.
            if (board.JtagDevices.Count != jtagDesignerComponents.Count)
            {
                errors.Add(new Error($"JTAG device counts do not match. MELMELIA board has {board.JtagDevices.Count} JTAG devices, DesignerBoard has {jtagDesignerComponents.Count}."));
            }

            int devCount = 0;
            foreach (var jtag in jtagDesignerComponents)
            {
                ReportProgress("Checking JTAG component consistency...", devCount++, jtagDesignerComponents.Count);

                if (!File.Exists(board.Io.GetFullPath(jtag.CategorisationString)))
                {
                    errors.Add(new Error($"BSDL file ({jtag.CategorisationString}) missing from the project directory."));
                }

                var boardJtagCompoenent = board.JtagDevices.FirstOrDefault(d => d.Reference == jtag.Reference);
                if (boardJtagCompoenent == null)
                {
                    errors.Add(new Error($"NCBoard missing JTAG device {jtag.Reference}."));
                }
                else
                {
                    // Only the first BSDL file is compared. A device with no BSDL files gives a
                    // null name here, which never equals a JTAG categorisation, because that
                    // categorisation always has a non-empty extension.
                    var ioFailFile = boardJtagCompoenent.AllBsdlFiles.FirstOrDefault();

                    if (ioFailFile?.FileName != jtag.CategorisationString)
                    {
                        var message = FormattableMessage.Construct(
                            $"Inconsistent BSDL file names for JTAG device {jtag.Reference}. ",
                            $"MELMELIA board has {ioFailFile?.FileName}, DesignerBoard has {jtag.CategorisationString}.");
                        errors.Add(new Error(message));
                    }
                }
            }
            // Reporting 1 of 1 marks the stage complete even when there were no items.
            ReportProgress("Checking JTAG component consistency...", 1, 1);

            var passiveDesignerComponents = PassiveComponents.ToList();

            if (board.PDDConnections.Count() != passiveDesignerComponents.Count)
            {
                errors.Add(new Error($"Passive device counts do not match. MELMELIA board has {board.PDDConnections.Count()} Passive devices, DesignerBoard has {passiveDesignerComponents.Count}."));
            }

            int passiveCount = 0;
            foreach (var passive in passiveDesignerComponents)
            {
                ReportProgress("Checking passive component consistency...", passiveCount++, passiveDesignerComponents.Count);

                if (!File.Exists(board.Io.GetFullPath(passive.CategorisationString)))
                {
                    errors.Add(new Error($"PDD file ({passive.CategorisationString}) missing from the project directory."));
                }

                // The match uses only the reference part of the connection's DeviceRef and ignores
                // the board name.
                var boardPassiveCompoenent = board.PDDConnections.FirstOrDefault(p => p.Reference.Reference == passive.Reference);
                if (boardPassiveCompoenent == null)
                {
                    errors.Add(new Error($"NCBoard missing Passive device {passive.Reference}."));
                }
                else if (boardPassiveCompoenent.Filename.FileName != passive.CategorisationString)
                {
                    var message = FormattableMessage.Construct(
                        $"Inconsistent PDD file names for Passive device {passive.Reference}. ",
                        $"MELMELIA board has {boardPassiveCompoenent.Filename.FileName}, DesignerBoard has {passive.CategorisationString}.");
                    errors.Add(new Error(message));
                }
            }
            ReportProgress("Checking passive component consistency...", 1, 1);
            m_progress = null;

            return errors.Count == 0;
        }

        /// <summary>
        /// Components are checked one way: each designer reference must exist on the NCBoard, while
        /// extra NCBoard components appear only through the count mismatch. Nets are checked both
        /// ways. A designer net missing from the NCBoard is an error only if it has pins, and an
        /// NCBoard net unknown here is an error unless it is BSDL-only.
        /// </summary>
        public bool CheckNetlistConsistency(NCBoard ncBoard, IProgress<Progress> progress, out List<Error> errors)
        {
            m_progress = progress;
            errors = new List<Error>();

            if (ncBoard.GetComponentCount() != m_componentDictionary.Count)
            {
                errors.Add(new Error($"Component counts do not match. NCBoard has {ncBoard.GetComponentCount()} components, DesignerBoard has {m_componentDictionary.Count}."));
            }

            // A list is searched linearly for each designer reference, so the cost grows with the
            // product of the two component counts.
            var ncComponentReferences = ncBoard.Components.Select(c => c.Reference).ToList();
            int compCount = 0;
            foreach (string referece in m_componentDictionary.Keys)
            {
                ReportProgress("Checking component consistency...", compCount++, m_componentDictionary.Count);

                if (!ncComponentReferences.Contains(referece))
                {
                    errors.Add(new Error($"NCBoard missing component {referece}."));
                }
            }
            ReportProgress("Checking component consistency...", 1, 1);

            int netCount = 0;
            int totalNets = m_netDictionary.Count;
            foreach (var designerNet in m_netDictionary)
            {
                ReportProgress("Checking designer net consistency...", netCount++, totalNets);

                var ncNet = ncBoard.GetNet(designerNet.Key);
                if (ncNet == null)
                {
                    if (designerNet.Value.Pins.Count() > 0)
                    {
                        errors.Add(new Error($"NCBoard missing net {designerNet.Key}"));
                    }
                }
            }
            ReportProgress("Checking designer net consistency...", 1, 1);

            netCount = 0;
            totalNets = ncBoard.Nets.Count;
            foreach (var ncNet in ncBoard.Nets)
            {
                ReportProgress("Checking internal net consistency...", netCount++, totalNets);

                if (!m_netDictionary.ContainsKey(ncNet.Name))
                {
                    if (!IsBsdlOnlyNet(ncNet))
                    {
                        errors.Add(new Error($"NCBoard contains extra net {ncNet.Name}"));
                    }
                }
            }
            ReportProgress("Checking internal net consistency...", 1, 1);

            return errors.Count == 0;
        }

        /// <summary>
        /// A net is BSDL-only when it has exactly one connected pin and that pin is in its
        /// component's BsdlOnlyPins. The count test runs first, so First() in HasBsdlOnlyPin never
        /// sees an empty sequence.
        /// </summary>
        private bool IsBsdlOnlyNet(NCNet net)
        {
            return net.AllConnectedPins.Count() == 1 && HasBsdlOnlyPin(net);
        }

        private bool HasBsdlOnlyPin(NCNet net)
        {
            NCPin pin = net.AllConnectedPins.First();
            return pin.Component.BsdlOnlyPins.Contains(pin);
        }

        private void ReportProgress(string processDescription, int done, int total)
        {
            Progress.ReportProgress(m_progress, processDescription, done, total);
        }
    }
}
