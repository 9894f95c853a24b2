using Melnotro.BOM.Catalog;

namespace Melnotro.BOM.Schema
{
    /// <summary>
    /// An interface describing an abstract object structure in Bom line as a part of BOM line items.
    /// </summary>
    /// <remarks>Bom line is basically a collection of such entities.</remarks>
    public interface IBomComponent
    {
        /// <summary>
        /// Reference to schema allows to have components that don't belong to any schema instance. Sometimes that's critical for proper creation of logic for supporting user operations.
        /// </summary>
        IBomSchema Schema { get; }

        /// <summary>
        /// A catalog item that is associated with given component.
        /// </summary>
        IBomCatalogItem CatalogItem { get; }

        /// <summary>
        /// Groups of components are made available via hierarchies and all instances have a reference to their parent.
        /// </summary>
        IBomComponent Parent { get; }

        /// <summary>
        /// A reference to the base component. Base components are guts of the project, i.e. real instances
        /// that are present in project or CPL.
        /// </summary>
        IBomComponent BaseComponent { get;}
        
        /// <summary>
        /// An identifier of an instance of a component within schema proper. Should be unique, but not guaranteed as of now.
        /// </summary>
        long Id { get; }

        /// <summary>
        /// An identifier of a catalog item that is linked to this instance.
        /// </summary>
        long CatalogId { get; }

        /// <summary>
        /// The quantity of components associated with given line.
        /// </summary>
        /// <remarks>
        /// Bom supports variations where quantity is different for different variations.
        /// By default (or when not defined) - quantity is the same for all variations.
        /// </remarks>
        int Quantity { get; set; }

        /// <summary>
        /// The accessor to <see cref="Quantity"/> for a particular variation.
        /// </summary>
        IIndexableProperty<string, int> QuantityForVariant { get; }

        /// <summary>
        /// A list of parameters built from combination of catalog item parameters and document data.
        /// By default, schema reader doesn't transfer all available parameters into this collection.
        /// In any case you should not rely on overriding catalog item parameters.
        /// </summary>
        IBomParameterDictionary Parameters { get; }
    }
}
