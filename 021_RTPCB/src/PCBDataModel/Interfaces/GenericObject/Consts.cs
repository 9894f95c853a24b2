/*
 * Declares the GenericObject namespace's Consts class with an empty body.
 */
using GeometryWithFiltering;
using OriginalDelphiTypes;
using RT_PCB;

namespace PCBDataModel.Interfaces.GenericObject
{
    public class Consts
    {
    }
}
