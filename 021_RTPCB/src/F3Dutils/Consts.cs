/*
 * Declares an empty Consts class within the F3Dutils namespace.
 */
namespace F3Dutils
{
    public class Consts
    {
    }
}
