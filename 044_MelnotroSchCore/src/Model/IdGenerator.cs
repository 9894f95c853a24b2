/*
 * Produces Layer2Id values from ids generated by the inherited UniqueIdGenerator, which can be
 * seeded with an existing id mapping.
 */
namespace Melnotro.Sch.Core.Model
{
    using Interfaces;
    using DataModel;
    using Core.Design;
    using System.Collections.Generic;

    public class IdGenerator : UniqueIdGenerator, IIdGenerator
    {
        public IdGenerator()
        {
        }

        public IdGenerator(Dictionary<string, string> uniqueIdsMappings) : base(uniqueIdsMappings)
        {
        }

        public Layer2Id NewId() => new Layer2Id(GenerateUniqueId());
    }
}
