/*
 * Document-level data: three settable vault identifier strings, the version, document and revision
 * ids with the revision date, the feature set, layer-type extensions, and the stored stack-up.
 */
namespace Melnotro.LayerStackManager
{
    using System;
    using System.Collections.Generic;
    using Melnotro.Infrastructure.Features;
    using Melnotro.LayerStackManager.LayerSchema;

    public interface IStackupDocumentData
    {
        String              VaultGuid { get; set; }
        String              VaultItemGuid { get; set; }
        String              VaultRevisionGuid { get; set; }
        Version             Version { get; }
        Guid                DocumentId { get; }
        Guid                RevisionId { get; }
        DateTime            RevisionDate { get; }

        IEnumerable<IFeatureDescriptor> FeatureSet { get; }
        IEnumerable<ITypeExtensionMetadata> LayerTypeExtensions { get; }
        IStackupData                    Stackup { get; }
    }
}
