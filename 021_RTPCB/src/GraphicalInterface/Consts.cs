/*
 * Declares the GraphicalInterface Consts class, which has no members.
 */
using Basic;
using GeometryWithFiltering;
using InterfaceType;
using OriginalDelphiTypes;

namespace GraphicalInterface
{
    public class Consts
    {
    }
}
