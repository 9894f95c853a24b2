using System;
using System.Collections.Generic;
using System.IO;
using Melnotro.Infrastructure.Features;
using Melnotro.LayerStackManager.LayerSchema;
using Melnotro.LayerStackManager.Services;

namespace Melnotro.LayerStackManager.Module.Serialization
{
    internal abstract partial class StackupDocumentKvlSerializerBase
    {
        /// <summary>Writes the document; a given stack-up is written in place of the document's own.</summary>
        void IStackupDocumentDataSerializerEngine.Serialize(Stream stream, IStackupDocumentData document, IStackupData stackupData)
        {
            Serialize(stream, stackupData == null ? document : new DocumentWithStackup(document, stackupData));
        }

        private sealed class DocumentWithStackup : IStackupDocumentData
        {
            private readonly IStackupDocumentData document;

            public DocumentWithStackup(IStackupDocumentData document, IStackupData stackup)
            {
                this.document = document;
                Stackup = stackup;
            }

            public string VaultGuid { get => document.VaultGuid; set => document.VaultGuid = value; }
            public string VaultItemGuid { get => document.VaultItemGuid; set => document.VaultItemGuid = value; }
            public string VaultRevisionGuid { get => document.VaultRevisionGuid; set => document.VaultRevisionGuid = value; }
            public Version Version => document.Version;
            public Guid DocumentId => document.DocumentId;
            public Guid RevisionId => document.RevisionId;
            public DateTime RevisionDate => document.RevisionDate;
            public IEnumerable<IFeatureDescriptor> FeatureSet => document.FeatureSet;
            public IEnumerable<ITypeExtensionMetadata> LayerTypeExtensions => document.LayerTypeExtensions;
            public IStackupData Stackup { get; }
        }
    }
}
