/*
 * Finds the RTComponent in a circuit that a multicore board's main component names, by board name
 * and reference.
 */
using MELMELIA.NetClasses;
using MELMELIA.Common;

namespace MELMELIA.Runtime.Circuit
{
	internal static class MulticoreBoardInformationExtensions
	{
		public static RTComponent ResolveMainComponent(this MulticoreBoardInformation info, RTCircuit circuit)
		{
			return circuit.GetComponent(info.MainComponent.BoardName, info.MainComponent.Reference);
		}
	}
}
