using System.Linq;
using Melnotro.Data.Dimensional;
using Melnotro.ImpedanceCalculator;
using RT_PCB;

namespace Melnotro.LayerStackManager.Module.PcbIntegration
{
    internal partial class PcbStackupExporter
    {
        private void ClearSplitPlanesOnLayers(IPCB_LayerSet layerSet)
        {
            var splitPlanes = PcbBoard.GetPrimitives(new TObjectSet(TObjectId.eSplitPlaneObject), layerSet).ToArray();
            foreach (var splitPlane in splitPlanes)
            {
                PcbBoard.RemovePCBObject(splitPlane);
            }
        }

        /// <summary>
        /// Impedance-driven rules that name a profile the stack-up no longer has lose the link.
        /// </summary>
        private void UnlinkRemovedProfilesFromDRCRules()
        {
            foreach (var pcbRule in PcbBoard.GetPrimitives(new TObjectSet(TObjectId.eRuleObject)).ToArray())
            {
                var profileId = GetImpedanceProfileIdFromRule(pcbRule);
                if (!string.IsNullOrEmpty(profileId) && !Stackup.ImpedanceProfiles.Any(p => p.Id.ToPCBString() == profileId))
                {
                    ResetImpedanceProfileIdInRule(pcbRule);
                }
            }
        }

        /// <summary>
        /// Impedance-driven rules take their profile's impedance band and, per layer and substack
        /// of the profile's lines, the widths (and pair gaps) the calculator solves for the band.
        /// Without a calculator only the impedances are written.
        /// </summary>
        private void UpdateDRCRules()
        {
            var calculator = Document.ImpedanceCalculatorComponent?.GetCalculator();
            foreach (var pcbRule in PcbBoard.GetPrimitives(new TObjectSet(TObjectId.eRuleObject)).ToArray())
            {
                var profileId = GetImpedanceProfileIdFromRule(pcbRule);
                var profile = string.IsNullOrEmpty(profileId) ? null : Stackup.ImpedanceProfiles.FirstOrDefault(p => p.Id.ToPCBString() == profileId);
                if (profile == null)
                {
                    continue;
                }

                var impedance = profile.Impedance.ConvertTo(ElectricResistanceUnit.Ohm).Value;
                var tolerance = impedance * profile.Tolerance.ConvertTo(RelativeUnit.Percent).Value / 100d;
                var widthRule = pcbRule as IPCB_MaxMinWidthConstraint;
                var pairRule = pcbRule as IPCB_DifferentialPairsRoutingRule;
                widthRule?.SetState_MinImpedance(impedance - tolerance);
                widthRule?.SetState_MaxImpedance(impedance + tolerance);
                widthRule?.SetState_FavoredImpedance(impedance);
                pairRule?.SetState_MinImpedance(impedance - tolerance);
                pairRule?.SetState_MaxImpedance(impedance + tolerance);
                pairRule?.SetState_FavoredImpedance(impedance);
                if (calculator == null)
                {
                    continue;
                }

                foreach (var transmissionLine in Stackup.TransmissionLines.Where(tl => tl.Id.ProfileId == profile.Id && LsmToPcbStackupMapping.LayerMapping.ContainsKey(tl.Id.LayerId)))
                {
                    var layer = LsmToPcbStackupMapping.LayerMapping[transmissionLine.Id.LayerId].NewPcbLayerId;
                    var stackId = transmissionLine.Id.StackId.ToPCBString();
                    var width = (transmissionLine.TraceWidth ?? LengthValue.Zero).ToPCBCoords();
                    var minWidth = ComputeTraceWidthLimit(calculator, profile, transmissionLine, true);
                    var maxWidth = ComputeTraceWidthLimit(calculator, profile, transmissionLine, false);
                    widthRule?.SetState_MinWidthAtSubStack(layer, stackId, minWidth);
                    widthRule?.SetState_MaxWidthAtSubStack(layer, stackId, maxWidth);
                    widthRule?.SetState_FavoredWidthAtSubStack(layer, stackId, width);
                    if (pairRule != null)
                    {
                        pairRule.SetState_MinWidthAtSubStack(layer, stackId, minWidth);
                        pairRule.SetState_MaxWidthAtSubStack(layer, stackId, maxWidth);
                        pairRule.SetState_PreferedWidthAtSubStack(layer, stackId, width);
                        pairRule.SetState_MinGapAtSubStack(layer, stackId, ComputeDiffPairGapLimit(calculator, profile, transmissionLine, true));
                        pairRule.SetState_MaxGapAtSubStack(layer, stackId, ComputeDiffPairGapLimit(calculator, profile, transmissionLine, false));
                        pairRule.SetState_PreferedGapAtSubStack(layer, stackId, (transmissionLine.TraceGap ?? LengthValue.Zero).ToPCBCoords());
                    }
                }
            }
        }
    }
}
