/*
 * Builds a reference to a net from its board and net names, resolved at once against the net's own
 * circuit.
 */
using MELMELIA.NetClasses;

namespace MELMELIA.ProjectClasses
{
    public static class NCNetExtensions
    {
        public static NetRef ToNetRef(this NCNet ncNet)
        {
            var board = ncNet.Board;
            var netRef = new NetRef(board.Name, ncNet.Name);
            netRef.Resolve(ncNet.Circuit, board);
            return netRef;
        }
    }
}
