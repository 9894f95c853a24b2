/*
 * Extension helpers on NCPin for reading and pruning test coverage. The profile-scoped queries
 * combine the cover of each enabled provider after masking it with that provider's per-pin logic
 * validity. The other helpers filter providers by coverage, profile or source type, or test the
 * JTAG capabilities of the pin's component.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MELMELIA.Common;
using MELMELIA.Models;
using MELMELIA.NetClasses;
using MELMELIA.NetClasses.TestCoverage;

namespace MELMELIA.TestCoverage
{
    internal static class NCPinExtensions
    {
        public static NCPin GetPinOrMcdCorePin(this NCPin pin)
        {
            return pin.GetMcdCorePin() ?? pin;
        }

        /// <summary>
        /// External hardware always counts as disableable; any other pin must be a JTAG output with
        /// ScanCellO or an ArgumentException is thrown, and the answer is whether ScanCellC exists.
        /// </summary>
        public static bool OutputCanBeDisabled(this NCPin pin)
        {
            if (pin.Component.Board.IsExternalHardware)
            {
                return true;
            }

            if (!pin.Component.ComponentType.IsFlagged(NCCompType.JTAGCOMPONENT) || pin.ScanCellO == null)
            {
                throw new ArgumentException("Function only valid on external hardware and JTAG output pins");
            }

            return pin.ScanCellC != null;
        }

        /// <summary>
        /// Cover is ORed across providers before testing, so two providers can jointly satisfy it.
        /// </summary>
        public static bool HasCoverEnabledInProfile(this NCPin pin, string profileName, NcTestCoverage cover)
        {
            var enabledCover = NcTestCoverage.None;
            foreach (var p in pin.TestCoverProviders)
            {
                if (p.Enabled && p.Profile == profileName)
                {
                    enabledCover |= GetValidCover(pin, p);
                }
            }

            return enabledCover.HasCover(cover);
        }

        public static bool HasNoCoverInProfile(this NCPin pin, string profileName)
        {
            // Also true for a pin with no providers.
            return pin.TestCoverProviders.All(p => !p.Enabled || p.Profile != profileName || GetValidCover(pin, p) == NcTestCoverage.None);
        }

        private static NcTestCoverage GetValidCover(NCPin pin, ITestCoverProvider p)
        {
            // A missing LogicValidity map or entry masks nothing; All is restored after a failed
            // TryGetValue because that call may overwrite the out value.
            NcTestCoverage logicValidity = NcTestCoverage.All;
            if (p.LogicValidity?.TryGetValue(pin, out logicValidity) != true)
            {
                logicValidity = NcTestCoverage.All;
            }

            var cover = p.Cover & logicValidity;
            return cover;
        }


        public static IEnumerable<ITestCoverProvider> GetProvidersFromProfileWithCoverage(this NCPin pin, string profileName, params NcTestCoverage[] cover)
            => pin.GetProvidersWithCoverage(cover).Where(p => p.Profile == profileName);

        public static IEnumerable<ITestCoverProvider> GetXJEaseProvidersFromProfileWithCoverage(this NCPin pin, string profileName, params NcTestCoverage[] cover)
            => pin.GetProvidersFromProfileWithCoverage(profileName, cover).Where(p => p.SourceType.IsXJEaseTestOrMax());

        public static bool HasNonXJEaseCover(this NCPin pin, NcTestCoverage cover)
        { 
            // Profile and Enabled are not checked here; TargetFile sources are excluded along with
            // XJEase ones.
            return pin.TestCoverProviders.Any(p => p.Cover.HasCover(cover) && !p.SourceType.IsXJEaseTestOrMax() && p.SourceType != CoverageSourceType.TargetFile);
        }

        public static bool IsReadOrWriteCapableJtagPin(this NCPin pin)
        {
            return pin.Component.IsJtagComponent && (pin.IsJtagPinOrGroupedWithJtagPin || pin.ScanCellI_AC != null);
        }

        public static void ClearAllButFunctionalCoverage(this NCPin pin, Func<ITestCoverProvider, bool> toClearSelector)
        {
            // The ToList snapshot lets providers be removed while looping. Selected providers
            // carrying Functional are cut to Functional only, and the rest are removed.
            var toClear = pin.TestCoverProviders.Where(toClearSelector).ToList();

            foreach (var p in toClear)
            {
                if (p.Cover.HasCover(NcTestCoverage.Functional))
                {
                    p.Cover = NcTestCoverage.Functional;
                }
                else
                {
                    pin.RemoveTestCoverProvider(p);
                }
            }
        }
    }
}
