/*
 * Declares routing: CreateRoute yields points joining two oriented endpoints for a connection
 * type, and objects register by Layer2Id.
 */
using System.Collections.Generic;
using Melnotro.Sch.Core.Design;

namespace Melnotro.Sch.Core.Router
{
    public interface IRouter
    {
        void Route();

        List<Point> CreateRoute(Point srcLocation, Orientations srcOrientation, Point dstLocation, Orientations dstOrientation, Rt_Schematic.TObjectId connectionType);

        void RegisterTransformedObject(Layer2Id id);
    }
}
