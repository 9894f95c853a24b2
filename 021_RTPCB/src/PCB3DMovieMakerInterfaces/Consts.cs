/*
 * Declares an empty Consts class in the PCB3DMovieMakerInterfaces namespace.
 */
namespace PCB3DMovieMakerInterfaces
{
    public class Consts
    {
    }
}
