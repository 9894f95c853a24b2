/*
 * Validates a JTAG chain description against the project, one TDI/TDO pair per chain index. Check
 * clears the previous results and tap net classifications, then creates a TapChainOrder entry for
 * each index. It checks a chain when its TDI is null or used by some profile that is not
 * deselected. Errors raised against chain pins are also recorded so FoundError, ErrorAgainstPin
 * and ErrorAgainstChain can answer later. IsChainComplete is true only after Check has run and
 * while no errors are held.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MELMELIA.Collections;
using MELMELIA.Common;
using MELMELIA.Common.GenericTap;
using MELMELIA.Errors;
using MELMELIA.NetClasses;
using MELMELIA.ProjectClasses.Pinmap;

namespace MELMELIA.ProjectClasses
{
    public partial class ChainCheck : ChainCheckBase
    {
        private readonly Project m_project;
        /// <summary>
        /// ClearCheck resets this flag, so IsChainComplete stays false until Check finishes again.
        /// </summary>
        private bool m_checked;

        public bool IsChainComplete => m_errorsAndWarnings.Errors.Count == 0 && m_checked;
        public List<NCComponent> ChainOrder { get; } = new List<NCComponent>();
        public Dictionary<int, List<NCComponent>> TapChainOrder { get; } = new Dictionary<int, List<NCComponent>>();
        /// <summary>
        /// StartCheck removes the tap classification from each listed net before emptying the list.
        /// </summary>
        private readonly List<NCNet> m_tapNets = new List<NCNet>();
        private readonly List<ChainDescriptionPin> m_pinsWithErrors = new List<ChainDescriptionPin>();

        public ChainCheck(IChainDescription chain, Project project)
            : base(chain)
        {
            m_project = project ?? throw new ArgumentNullException(nameof(project));
        }

        private void StartCheck()
        {
            ClearCheck();

            foreach (var n in m_tapNets)
            {
                n.RemoveNetTapClassification();
            }

            m_tapNets.Clear();
        }

        private NCPin GetRtckPin(NCComponent device)
        {
            // Matches a pin whose BSDL name contains "RTCK" in any case and which has no scan
            // cells, so a boundary-scan cell pin with that name is not picked.
            bool IsRtckPin(NCPin p)
            {
                return p.Bsdl?.Name?.Contains("RTCK", StringComparison.OrdinalIgnoreCase) == true
                       && p.ScanCellI == null
                       && p.ScanCellO == null
                       && p.ScanCellC == null
                       && p.ScanCellACSel == null
                       && p.ScanCellI_AC == null;
            }

            return device.Pins.FirstOrDefault(IsRtckPin);
        }

        public override bool Check()
        {
            ChainOrder.Clear();
            TapChainOrder.Clear();

            StartCheck();

            bool isValidChain = true;
            // TdoPins is indexed alongside TdiPins, so it must have at least as many entries.
            for(int i = 0; i < m_chain.TdiPins.Count; i++)
            {
                ChainDescriptionPin tdi = m_chain.TdiPins[i];
                ChainDescriptionPin tdo = m_chain.TdoPins[i];
                
                // Add would throw on a repeated key, but the dictionary was cleared above, so each
                // index is added once per Check.
                TapChainOrder.Add(i, new List<NCComponent>());

                //single chain
                if (tdi is null || IsTdiUsed(tdi))
                {
                    if (!CheckSingleChain(tdi, tdo, i))
                    {
                        isValidChain = false;
                    }
                }
            }

            m_checked = true;
            return isValidChain;
        }

        private bool IsTdiUsed(ChainDescriptionPin tdi)
        {
            // With no deselected profiles, every TDI counts as used.
            if (!m_project.DeselectedProfiles.Any())
            {
                return true;
            }

            var deslectedProfiles = m_project.DeselectedProfiles.ToSet();

            var profilesInUse = m_chain.Profiles.Where(p => !deslectedProfiles.Contains(p.Name)).ToList();

            // A TDI is used when an active profile uses a subchain whose tap group includes the
            // TDI's chain index.
            return m_chain.Subchains.Any(sc => profilesInUse.Any(p => p.UsesSubchain(sc.Name) && sc.TapGroup.TapIndex(tdi.ChainIndex)));
        }

        public override void ClearCheck()
        {
            base.ClearCheck();

            m_pinsWithErrors.Clear();
            m_checked = false;
        }

        public bool FoundError => m_pinsWithErrors.Count > 0;
        
        public bool ErrorAgainstPin(PinDescriptor pin)
        {
            return m_pinsWithErrors.Any(x => Equals(x.Pin.ToDescriptor(), pin));
        }

        public bool ErrorAgainstChain(int chainId)
        {
            return m_pinsWithErrors.Any(x => x.ChainIndex == chainId);
        }

        private void AddPinError(ErrorCategory category, FormattableString message, ChainDescriptionPin chainPin)
        {
            // The pin is recorded before the error is added, and the error is tagged for the
            // reader JTAG pins screen.
            m_pinsWithErrors.Add(chainPin);

            AddError(new Error(category, message) { Screens = new[] { ScreenId.ReaderJtagPins } });
        }
    }
}
