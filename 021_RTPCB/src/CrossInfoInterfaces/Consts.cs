/*
 * Holds one separator character, the control character with code 1.
 */
namespace CrossInfoInterfaces
{
    public class Consts
    {
        public const char CSeparator                                            = (char)1;
    }
}
