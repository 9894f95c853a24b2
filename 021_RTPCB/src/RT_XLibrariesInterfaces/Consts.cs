/*
 * Declares an empty Consts class that holds no constants for this library.
 */
using System.Collections.Concurrent;

namespace RT_XLibrariesInterfaces
{
    public class Consts
    {
    }
}
