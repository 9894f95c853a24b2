using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Connections;

namespace Melnotro.Designer.SystemDesign.LogicalObjects.Helpers
{
    internal static partial class ConnectionHelper
    {
        /// <summary>True for connections made of several wires between parts (harnesses and cables).</summary>
        internal static bool IsHarnessOrCable(this LogicalConnection connection)
            => connection is HarnessConnection || connection is CableConnection;

        /// <summary>True for a single wire connection.</summary>
        internal static bool IsWire(this LogicalConnection connection) => connection is WireConnection;
    }
}
