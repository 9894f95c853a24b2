/*
 * Declares an empty public class that has no members, state or behavior.
 */
namespace Comparators.Interfaces
{
    public class Consts
    {
    }
}
