/*
 * Splits a connection segment at a point. Execute reads the editor's connectivity tolerance and
 * stops if the id is not a connection or a junction already lies within tolerance of the point.
 * Otherwise it finds the segment near the point and splits it there, drawing new ids from the
 * handler's IdGenerator.
 */
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Core.Editor;
using Melnotro.Sch.Core.Extensions;
using Connection = Melnotro.Sch.Core.Design.Connection;

namespace Melnotro.Sch.Core.Commands
{
    public class SplitSegment : Command
    {
        private readonly Layer2Id connectionId;
        private readonly Point location;

        public SplitSegment(Layer2Id connectionId, Point location)
        {
            this.connectionId = connectionId;
            this.location = location;
        }

        public override void Execute(ModelEditHandler editHandler) {
            var connectivityTolerance = editHandler.GetConnectivityTolerance();

            if (!(editHandler.GetObject(connectionId) is Connection connection)) {
                return;
            }

            if (connection.GetJunction(location, connectivityTolerance) != null) {
                return;
            }

            var idx = connection.FindSegmentIdx(location, connectivityTolerance);
            // An index of -1 means no segment lies within tolerance, so nothing changes.
            if (idx != -1) {
                connection.SplitSegment(idx, location, editHandler.IdGenerator);
            }
        }
    }
}
