/*
 * Creates a functional block from a system design module, copying its designator, title and
 * source. Unlike the project block creator, it sets no source id.
 */
using System;
using Rt_SystemDesign.Interfaces;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.Eco.Implementation;

namespace Melnotro.Designer.SystemDesign.ExternalData.SdObjectCreators.Sd
{
    internal static class FunctionalBlockCreator
    {
        internal static FunctionalBlock CreateBlock(ISdModule module, Func<int> getId = null)
        {
            if (getId == null) getId = () => 0;

            FunctionalBlock block = new FunctionalBlock(getId())
            {
                Designator = module.GetDesignator(),
                Title = module.GetTitle(),
                Source = module.GetSource()
            };

            return block;
        }
    }
}
