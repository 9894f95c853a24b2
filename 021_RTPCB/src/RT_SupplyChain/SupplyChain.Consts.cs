/*
 * Empty constants class for the supply chain namespace; it declares no members.
 */
namespace RT_SupplyChain
{
    public class Consts
    {
    }
}
