/*
 * Declares a memberless Consts class inside the PcbDotNetHelperFactory namespace.
 */
using Basic;
using GeometryWithFiltering;
using RT_PCB;

namespace PcbDotNetHelperFactory
{
    public class Consts
    {
    }
}
