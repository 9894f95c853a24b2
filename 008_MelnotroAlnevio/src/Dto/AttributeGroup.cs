/*
 * Names a group and lists the attribute names that belong to it.
 */
using Melnotro.Alnevio.Dto;
using System.Collections.Generic;

namespace Melnotro.Alnevio.Dto
{
    public class AttributeGroup
    {
        public string Name { get; set; }
        public List<string> AttributeNames { get; set; }
    }
}
