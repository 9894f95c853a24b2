using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Melnotro.BOM.Schema
{
    /// <summary>
    /// A document model that represents BOM as logical entity.
    /// </summary>
    /// <remarks>
    /// The usual sequence or operation you need to achieve in BOM is generation of this entity from a form of one of BOM documents.
    /// Then performing manipulations on top of the entity and serializing it back into some form of BOM document.
    /// </remarks>
    public interface IBomSchema
    {
        /// <summary>
        /// The factory parameter can use to add (or remove) components dynamically.
        /// </summary>
        IBomSchemaFactory Factory { get; }

        /// <summary>
        /// A reference to a repository of catalog items that serves original BOM parameters.
        /// </summary>
        IBomManager Manager { get; }

        /// <summary>
        /// A version number. Possibly will be removed since Bom document does not store its version number.
        /// </summary>
        long Version { get; }
        
        /// <summary>
        /// The parameter stores the file name to serialize into. It's likely to happen that new documents will move back
        /// and forward during various conditions. Normalization of path name happens whenever schema is switched to serialize into
        /// another stream.
        /// </summary>
        string DocumentFileName { get; set; }

        /// <summary>
        /// Returns the creation time of this instance.
        /// </summary>
        DateTime CreatedAt { get; set; }

        /// <summary>
        /// Returns list of components that is initialized when reading BOM document. This is your starting point to drill-down into the Bom content.
        /// </summary>
        IList<IBomComponent> Components { get; }

        /// <summary>
        /// Helper to clear components list and assign new ones without recreating collection.
        /// </summary>
        /// <param name="otherComponents">List of components to use.</param>
        void AssignComponents(IEnumerable<IBomComponent> otherComponents);

        /// <summary>
        /// This parameter tells which parameters are available. DO NOT CHANGE AN ITEM ACCESS FROM THIS COLLECTION!.
        /// </summary>
        IList<IBomParameterDefinition> ParameterDefinitions { get; }

        /// <summary>
        /// This parameter is here to store totals. Generally bill of material contains lines of BOM, in addition to that contains summary lines.
        /// Users want vital parameters parameters to show up as summary lines so that viewing merged BOM content immediately allows to see if
        /// out of stock situation will occur.
        /// </summary>
        IBomParameterDictionary Totals { get; }

        /// <summary>
        /// Perform recalculation of summary fields for this schema.
        /// </summary>
        void UpdateTotals();
    }
}
