/*
 * Empty constants class for the tree list adapter, with no members.
 */
namespace Rt_TreeListAdapter
{
    public class Consts
    {
    }
}
