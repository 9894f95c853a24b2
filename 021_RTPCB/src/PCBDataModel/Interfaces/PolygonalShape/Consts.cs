/*
 * Declares a Consts class for PolygonalShape that contains no members.
 */
using GeometryWithFiltering;
using RT_PCB;

namespace PCBDataModel.Interfaces.PolygonalShape
{
    public class Consts
    {
    }
}
