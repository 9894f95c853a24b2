/*
 * Declares a Consts class for this namespace that has no members.
 */
using DXPApiUtils;
using GeometryWithFiltering;
using RT_PCB;
using PCBDataModel.Interfaces.PolygonalShape;

namespace DMObjectInteraction.Interfaces
{
    public class Consts
    {
    }
}
