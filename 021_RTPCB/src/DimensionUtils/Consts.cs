/*
 * Declares the DimensionUtils Consts class, whose body is empty.
 */
using Basic;

namespace DimensionUtils
{
    public class Consts
    {
    }
}
