/*
 * Helpers for transmission lines in a stackup. One measures how far a line's calculated impedance
 * is from its profile's target, as a percentage. The other resolves a line id to its definition,
 * impedance profile, layer and stack, and formats a description from their names.
 */
using Melnotro.Data.Dimensional;
using Melnotro.Infrastructure;
using Melnotro.Infrastructure.Extensions;
using Melnotro.LayerStackManager.Services;
using System.Collections.Generic;
using System.Linq;

namespace Melnotro.LayerStackManager.Implementation.Editors
{
    internal static class TransmissionLineCalculatorUtils
    {
        /// <summary>
        /// Uses Zdif for differential lines and Z otherwise, then subtracts the target and divides
        /// by it. A line at 55 against a target of 50 gives |5/50| × 100 = 10 percent. Returns null
        /// when the electric parameters or the chosen impedance are missing.
        /// </summary>
        public static RelativeValue? GetImpedanceError(ITransmissionLine transmissionLine, IImpedanceProfile impedanceProfile)
        {
            ElectricResistanceValue? impedanceValue  = (transmissionLine.IsDifferential ? transmissionLine.ElectricParameters?.Zdif : transmissionLine.ElectricParameters?.Z) - impedanceProfile.Impedance;
            DimValue? errorToTarget = impedanceValue / (DimValue)impedanceProfile.Impedance;
            DimValue? errorPercentage = errorToTarget?.Abs();
            return errorPercentage == null ? null : new RelativeValue(errorPercentage.Value.Value * 100, RelativeUnit.Percents);
        }

        public static void PrintTransmissionLineInfo(IStackupDocumentInternal document, TransmissionLineId transmissionLineId)
        {
            // If the line, its profile or its layer is missing, the method ends with nothing done.
            ITransmissionLine transmissionLineDef = document.Stackup.GetActualTransmissionLine(transmissionLineId);
            if (transmissionLineDef == null)
            {
                return;
            }

            IImpedanceProfile profile = document.Stackup.ImpedanceProfiles.Dictionary.GetOrDefault(transmissionLineId.ProfileId);
            if (profile == null)
            {
                return;
            }

            List<ILayer> stackLayers = document.Stackup.GetLayersOfStack(transmissionLineDef.Id.StackId).ToList();

            // The layer is located by id within its stack's layer list, and a negative index means
            // it is not in that stack.
            int layerIndex = stackLayers.FirstIndexWhere(x => x.Id == transmissionLineDef.Id.LayerId);
            if (layerIndex < 0)
            {
                return;
            }

            ILayer          topLayer = stackLayers[layerIndex];
            ILayerStack topStack = document.Stackup.Stacks.GetByKey(topLayer.LayerId.StackId);
            // The profile label joins AutoName and CustomName with no separator.
            string                   txt = string.Format("Profile {0} ITransmissionLine : Stack {1} Layer {2}", profile.AutoName + profile.CustomName, topStack.Name, topLayer.Name);
        }
    }
}
