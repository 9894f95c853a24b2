/*
 * Grouping strategy that ignores its input and always returns an empty list of sections.
 */
using System.Collections.Generic;
using SpisokSpace;
namespace Group
{
    class NotGroup : Group.IGroup
    {

        List<Spisok> IGroup.group(List<string[]> elements)
        {
            return new List<Spisok>();
        }
    }
}
