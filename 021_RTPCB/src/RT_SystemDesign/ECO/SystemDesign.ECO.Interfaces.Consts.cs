/*
 * Empty constants class for the ECO interfaces namespace, with no members.
 */
namespace RT_SystemDesign.ECO
{
    public class Consts
    {
    }
}
