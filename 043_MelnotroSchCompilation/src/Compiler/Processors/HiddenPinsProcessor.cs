/*
 * Creates signals for hidden pins that no other processor reached, then for the alternate hidden
 * pins left over. For each recorded hidden pin with no pin visit at its hierarchy path, the pin is
 * wrapped in an out-link and compiled into a global signal. Each hidden pin then takes in the
 * matching alternate pins stored under its hidden net name and removes them from
 * VisitedAlternateHiddenPins. Every net name still listed afterwards becomes one more signal,
 * built from its remaining pins, so the second loop depends on the first having run.
 */
using Melnotro.Sch.Compilation.Model;
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.SignalCreator.Model;
using Melnotro.Sch.SignalCreator.Signals;
using Rt_Schematic;
using System;
using System.Linq;

namespace Melnotro.Sch.Compilation.Compiler.Processors
{
	public class HiddenPinsProcessor : IObjectsProcessor
	{
		private readonly SignalsCreator signalsCreator;
		private readonly CompiledData compiledData;

		public HiddenPinsProcessor(SignalsCreator signalsCreator, CompiledData compiledData)
		{
			this.signalsCreator = signalsCreator;
			this.compiledData = compiledData;
		}

		public void Process(CompilationState compilationState)
		{
			foreach (var hiddenPin in compilationState.VisitedHiddenPins)
			{
				if (!compilationState.IsVisited(
					CompilationState.CreatePinVisit(hiddenPin.Value.Id, hiddenPin.HierarchyPath)))
				{
					// The pin gets a fresh id and no further link data, so it can go through the
					// out-link overload of CreateSignal.
					var outLinkInfo = new OutLinkInfo(
						Layer3Id.Create(),
						(TObjectId)37,
						hiddenPin.Value,
						hiddenPin.HierarchyPath,
						null,
						null,
						null);

					var signalInfo = signalsCreator.CreateSignal(outLinkInfo, SignalType.Global);

					compilationState.AddVisitedConnectionLinks(signalInfo);
					compilationState.AddVisitedPins(signalsCreator.GetVisitedPins(), signalInfo);
					compiledData.AddSignal(signalInfo);
				}

				// This runs for both visited and newly compiled hidden pins, so every hidden pin
				// can claim matching alternates.
				TryAddAlternateHiddenPinsToHiddenPinSignals(hiddenPin, compilationState);
			}

			var alternateHiddenPins = compilationState.VisitedAlternateHiddenPins;
			foreach (var key in alternateHiddenPins.Keys)
			{
				var signalInfo = signalsCreator.CreateSignal(
					key,
					alternateHiddenPins[key].ToList());

				compilationState.AddVisitedPins(signalsCreator.GetVisitedPins(), signalInfo);
				compiledData.AddSignal(signalInfo);
			}
		}

		private void TryAddAlternateHiddenPinsToHiddenPinSignals(
			PinInfo hiddenPin,
			CompilationState compilationState)
		{
			var hiddenNetName = (hiddenPin.Value as HiddenPin)?.GetHiddenNetName();

			if (!string.IsNullOrEmpty(hiddenNetName) &&
				compilationState.VisitedAlternateHiddenPins.TryGetValue(
					hiddenNetName,
					out var alternatePinInfos))
			{
				for (int i = alternatePinInfos.Count - 1; i >= 0; i--)
				{
					var alternatePinInfo = alternatePinInfos[i];

					if (alternatePinInfo.Part is AlternatePartInfo alternatePartInfo)
					{
						// A match needs the alternate's original part to be the hidden pin's part,
						// and both designators, built with "." as separator, to be equal ignoring
						// case.
						if (alternatePartInfo.OriginalPartInfo.Id.Equals(hiddenPin.Part.Id) &&
							alternatePinInfo.GetDesignator(".")
								.Equals(hiddenPin.GetDesignator("."), StringComparison.OrdinalIgnoreCase))
						{
							// The alternate joins both the global and the local signal of the
							// hidden pin. It is then removed so the closing loop in Process does
							// not compile it again.
							hiddenPin.GlobalSignal.AddPin(alternatePinInfo);
							hiddenPin.LocalSignal.AddPin(alternatePinInfo);

							compilationState.VisitedAlternateHiddenPins.Remove(hiddenNetName, alternatePinInfo);
						}
					}
				}
			}
		}
	}
}
