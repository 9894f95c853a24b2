/*
 * Creates functional blocks from external project objects, either components or sheet symbols.
 * Each block gets the object's designator, its title and the name of its owning document, and the
 * object's unique id becomes the block's source id.
 */
using System;
using RT_Workspace;
using Melnotro.Designer.SystemDesign.Eco.Implementation;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.LogicalObjects.Interfaces;

namespace Melnotro.Designer.SystemDesign.ExternalData.SdObjectCreators.Edp
{
    internal static class FunctionalBlockCreator
    {
        /// <summary>
        /// Dispatches on the runtime type, testing for a component first. An object that is neither
        /// a component nor a sheet symbol yields null, so callers must be ready for it.
        /// </summary>
        internal static FunctionalBlock CreateBlock(IDMObject edpObject, Func<int> getId = null)
        {
            if (edpObject is IComponent) return CreateBlock((IComponent) edpObject, getId);
            if (edpObject is ISheetSymbol) return CreateBlock((ISheetSymbol)edpObject, getId);
            return null;
        }
        /// <summary>
        /// Components take their full physical and logical designators, while sheet symbols take
        /// the plain ones.
        /// </summary>
        internal static FunctionalBlock CreateBlock(IComponent edpComponent, Func<int> getId = null)
        {
            // The default supplier returns 0 for every id requested.
            if (getId == null) getId = () => 0;

            FunctionalBlock block = new FunctionalBlock(getId())
            {
                Designator = edpComponent.DM_FullPhysicalDesignator(),
                Title = edpComponent.DM_FullLogicalDesignator(),
                Source = edpComponent.DM_OwnerDocumentName()
            };

            block.SetSourceId(edpComponent.DM_UniqueId(), getId);

            return block;
        }

        internal static FunctionalBlock CreateBlock(ISheetSymbol edpSheetSymbol, Func<int> getId = null)
        {
            if (getId == null) getId = () => 0;

            FunctionalBlock block = new FunctionalBlock(getId())
            {
                Designator = edpSheetSymbol.DM_PhysicalDesignator(),
                Title = edpSheetSymbol.DM_LogicalDesignator(),
                Source = edpSheetSymbol.DM_OwnerDocumentName()
            };

            block.SetSourceId(edpSheetSymbol.DM_UniqueId(), getId);

            return block;
        }
    }
}
