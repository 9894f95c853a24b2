using System;
using System.Collections.Generic;
using System.IO;
using Melnotro.Infrastructure;
using Melnotro.Infrastructure.Extensions;
using Melnotro.Infrastructure.Collections;
using Melnotro.Infrastructure.Features;
using Melnotro.Data.Dimensional;
using Melnotro.ExtensibleLibraries;
using Melnotro.ImpedanceCalculator;
using Melnotro.LayerStackManager.LayerSchema;
using Melnotro.LayerStackManager.Services;

namespace Melnotro.LayerStackManager
{
    // Repeats the interface built from src/IBranchData.cs.
#if LSM_REPEATED_INTERFACES
    public interface IBranchData
    {
        Guid Id { get; }
        Guid? ParentBranchId { get; }
        String Name { get; }
        String Description { get; }
        IReadOnlyHashedList<Guid, IBranchSectionData> BranchSections { get; }
    }
#endif

	public class BranchData : IBranchData
    {
        /// <summary>
        /// The explicit interface exposes a read-only view typed to the interface, while the public
        /// property lets owners edit the concrete list.
        /// </summary>
        IReadOnlyHashedList<Guid, IBranchSectionData> IBranchData.BranchSections => BranchSections.AsGeneralizedReadOnlyHashedList<Guid, BranchSectionData, IBranchSectionData>();

        public Guid Id { get; set; }
        public Guid? ParentBranchId { get; set; }
        public String Name { get; set; }
        public String Description { get; set; }

        /// <summary>
        /// Keyed by Id, so each section Id must be unique within a branch.
        /// </summary>
        public HashedList<Guid, BranchSectionData> BranchSections { get; } = new HashedList<Guid, BranchSectionData>(l => l.Id);
	}

    // Repeats the interface built from src/IBranchSectionData.cs.
#if LSM_REPEATED_INTERFACES
    public interface IBranchSectionData
    {
        Guid Id { get; }
        Guid? ParentSectionId { get; }
        String Name { get; }
        IReadOnlyHashedList<Guid, IBranchSectionStackData> Stacks { get; }
    }
#endif

    public class BranchSectionData : IBranchSectionData
    {
        IReadOnlyHashedList<Guid, IBranchSectionStackData> IBranchSectionData.Stacks => Stacks.AsGeneralizedReadOnlyHashedList<Guid, BranchSectionStackData, IBranchSectionStackData>();

        public Guid Id { get; set; }
        public String Name { get; set; }
        public Guid? ParentSectionId { get; set; }

        /// <summary>
        /// Keyed by each stack entry's Id.
        /// </summary>
        public HashedList<Guid, BranchSectionStackData> Stacks { get; } = new HashedList<Guid, BranchSectionStackData>(s => s.Id);
	}

    /// <summary>
    /// Value key naming a section inside a branch; both GUIDs take part in equality, so the same Id
    /// under two branches gives two distinct keys.
    /// </summary>
    public struct BranchSectionId
    {
        public static bool operator ==(BranchSectionId left, BranchSectionId right) => left.Equals(right);
        public static bool operator !=(BranchSectionId left, BranchSectionId right) => !(left == right);

        public BranchSectionId(Guid id, Guid branchId)
        {
            Id = id;
            BranchId = branchId;
        }

        public Guid Id { get; }
        public Guid BranchId { get; }

        /// <summary>
        /// Labels read "BranchItemId" and "BranchSectionId" although the fields are Id and
        /// BranchId.
        /// </summary>
        public override string ToString() => $"BranchItemId={Id}, BranchSectionId={BranchId}";

        public override bool Equals(Object obj) => obj is BranchSectionId && 
                                                   Id.Equals(((BranchSectionId)obj).Id) &&
                                                   BranchId.Equals(((BranchSectionId)obj).BranchId);

        /// <summary>
        /// XOR of the two GUID hashes is symmetric, so swapping Id and BranchId gives the same
        /// hash; Equals still tells such pairs apart.
        /// </summary>
        public override Int32 GetHashCode() => Id.GetHashCode() ^ BranchId.GetHashCode();
    }

    // Repeats the interface built from src/IBranchSectionStackData.cs.
#if LSM_REPEATED_INTERFACES
    public interface IBranchSectionStackData
    {
        Guid Id { get; }
        LayerId? ParentLayerId { get; }
        LayerId? LayerId { get; }
        Guid? LayerStackId { get; }
        String Description { get; }
        MaterialUsage MaterialUsage { get; }
        SubStackSource Source { get; }
        Boolean IsLeftIntrusionsLinked { get; }
        LengthValue IntrusionLeftBottom { get; }
        LengthValue IntrusionLeftTop { get; }
        Boolean IsRightIntrusionsLinked { get; }
        LengthValue IntrusionRightBottom { get; }
        LengthValue IntrusionRightTop { get; }
    }
#endif

    /// <summary>
    /// Stack entry inside a branch section; ParentLayerId, LayerId and LayerStackId are all
    /// optional.
    /// </summary>
    public class BranchSectionStackData : IBranchSectionStackData
    {
        public BranchSectionStackData()
        {
        }

        /// <summary>
        /// Leaves Id as Guid.Empty, so the caller must assign an Id before adding the entry to a
        /// Stacks list keyed by it.
        /// </summary>
        public BranchSectionStackData(LayerId? parentLayerId, LayerId? layerId, Guid? layerStackId)
        {
            ParentLayerId = parentLayerId;
            LayerId = layerId;
            LayerStackId = layerStackId;
        }

        public Guid Id { get; set; }
        public LayerId? ParentLayerId { get; set; }
        public LayerId? LayerId { get; set; }
        public Guid? LayerStackId { get; set; }
        public String Description { get; set; }
        public MaterialUsage MaterialUsage { get; set; }
        public SubStackSource Source { get; set; }
        public Boolean IsLeftIntrusionsLinked { get; set; }

        public LengthValue IntrusionLeftBottom { get; set; }
        public LengthValue IntrusionLeftTop { get; set; }
        public Boolean IsRightIntrusionsLinked { get; set; }
        public LengthValue IntrusionRightBottom { get; set; }
        public LengthValue IntrusionRightTop { get; set; }
    }

    /// <summary>
    /// Value key naming a stack entry inside a branch section; equality needs both Id and
    /// BranchSectionId to match.
    /// </summary>
    public struct BranchSectionStackId
    {
        public static bool operator ==(BranchSectionStackId left, BranchSectionStackId right) => left.Equals(right);
        public static bool operator !=(BranchSectionStackId left, BranchSectionStackId right) => !(left == right);

        public BranchSectionStackId(Guid id, Guid branchSectionId)
        {
            Id = id;
            BranchSectionId = branchSectionId;
        }

        public Guid Id { get; }
        public Guid BranchSectionId { get; }

        public override string ToString() => $"BranchSectionStackId={Id}, BranchSectionId={BranchSectionId}";

        public override bool Equals(Object obj) => obj is BranchSectionStackId &&
                                                   Id.Equals(((BranchSectionStackId)obj).Id) &&
                                                   BranchSectionId.Equals(((BranchSectionStackId)obj).BranchSectionId);

        public override Int32 GetHashCode() => Id.GetHashCode() ^ BranchSectionId.GetHashCode();
    }

    public static class StackupDocumentFormats
    {
        public static readonly StackupDocumentFormat Kvl_8_0 = new StackupDocumentFormat(StackupDocumentSerializationFormat.KeyValueList, new Version(8, 0, 0, 0), ".stackup", "Stackup Document");
        public static readonly StackupDocumentFormat Xml_1_0 = new StackupDocumentFormat(StackupDocumentSerializationFormat.Xml, new Version(1, 0, 0, 0), ".lsx", "Xml Stackup Document");
        public static readonly StackupDocumentFormat Xml_1_1 = new StackupDocumentFormat(StackupDocumentSerializationFormat.Xml, new Version(1, 1, 0, 0), ".stackupx", "Xml Stackup Document");

        public static StackupDocumentFormat KvlDefault  => Kvl_8_0;
        public static StackupDocumentFormat XmlDefault => Xml_1_1;
        /// <summary>
        /// Default and KvlDefault both resolve to Kvl_8_0, so new documents are saved in the
        /// key-value list format unless the Xml format is picked.
        /// </summary>
        public static StackupDocumentFormat Default => Kvl_8_0;
        
        /// <summary>
        /// Built from Default, so this is "Unnamed.stackup"; it is a static readonly field, so
        /// Kvl_8_0 must be declared above it or Default would be read while still null.
        /// </summary>
        public static readonly String DefaultDocumentFileName = Path.ChangeExtension("Unnamed", Default.DefaultFileExtension);
        /// <summary>
        /// Must list every format the loader can recognise; it is initialised after the three
        /// format fields it refers to.
        /// </summary>
        public static readonly IEnumerable<StackupDocumentFormat> AllFormats = new[] { Kvl_8_0, Xml_1_0, Xml_1_1 };

        /// <summary>
        /// The first filter has a null format and covers all three extensions, so code mapping a
        /// chosen filter to a format must handle null.
        /// </summary>
        public static readonly FileDialogFilter[] FileOpenFilters = 
        {
            new FileDialogFilter(null, "All Stackup Documents|*.stackup;*.stackupx;*.lsx"),
            new FileDialogFilter(KvlDefault, "Default Stackup Documents|*.stackup"),
            new FileDialogFilter(XmlDefault, "Xml Stackup Documents|*.stackupx;*.lsx"),
        };

        /// <summary>
        /// Save offers only the default format of each kind, so the older Xml 1.0 format can be
        /// read but not written through these filters.
        /// </summary>
        public static readonly FileDialogFilter[] FileSaveFilters =
        {
            new FileDialogFilter(KvlDefault, "Stackup Document|*.stackup"),
            new FileDialogFilter(XmlDefault, "Xml Stackup Document|*.stackupx"),
        };
    }

    /// <summary>
    /// Pairs a format with a filter string in the "Description|*.ext;*.ext" form used by file
    /// dialogs; Format may be null for a catch-all entry.
    /// </summary>
    public class FileDialogFilter
    {
        public FileDialogFilter(StackupDocumentFormat format, String filterString)
        {
            Format = format;
            FilterString = filterString;
        }

        public StackupDocumentFormat Format { get; }
        public String FilterString { get; }
    }

    // Repeats the interface built from src/IDrillSpanData.cs.
#if LSM_REPEATED_INTERFACES
    public interface IDrillSpanData : ILayerSpanData
    {
        Guid Id { get; }
        String CustomName { get; }
        String AutoName { get; }
        DrillSpanType Type { get; }
        Boolean IsSymmetric { get; }
    }
#endif

    public class DrillSpanData : LayerSpanData, IDrillSpanData
    {
        public Guid Id { get; set; }
        public String CustomName { get; set; }
        public String AutoName { get; set; }
        public DrillSpanType Type { get; set; }
        public Boolean IsSymmetric { get; set; }
	}

    /// <summary>
    /// Value key for a drill span within a stack; an equal span Id in another stack is a different
    /// key.
    /// </summary>
    public struct DrillSpanId
    {
        public static bool operator ==(DrillSpanId left, DrillSpanId right) => left.Equals(right);
        public static bool operator !=(DrillSpanId left, DrillSpanId right) => !(left == right);

        public DrillSpanId(Guid id, Guid stackId)
        {
            Id = id;
            StackId = stackId;
        }

        public Guid Id { get; }
        public Guid StackId { get; }

        public override string ToString() => $"Id={Id}, StackId={StackId}";

        public override bool Equals(Object obj) => obj is DrillSpanId && 
                                                   Id.Equals(((DrillSpanId)obj).Id) 
                                                   && StackId.Equals(((DrillSpanId)obj).StackId);
		
		public override Int32 GetHashCode() => Id.GetHashCode() ^ StackId.GetHashCode();
    }

    // Repeats the interface built from src/ILayerSpanData.cs.
#if LSM_REPEATED_INTERFACES
    public interface ILayerSpanData
    {
        Guid? StartLayerId { get; }
        Guid? StopLayerId { get; }
    }
#endif

    /// <summary>
    /// Start and stop layer Ids may each be null, meaning that end of the span is not set.
    /// </summary>
    public class LayerSpanData : ILayerSpanData
    {
        public LayerSpanData()
        {
        }

        public LayerSpanData(Guid? startLayerId, Guid? stopLayerId)
        {
            StartLayerId = startLayerId;
            StopLayerId = stopLayerId;
        }

        public Guid? StartLayerId { get; set; }
        public Guid? StopLayerId { get; set; }
    }

    // Repeats the interface built from src/IDrillSpanData.cs.
#if LSM_REPEATED_INTERFACES
    public interface IImpedanceProfileData
    {
        Guid Id { get; }
        String CustomName { get; }
        String AutoName { get; }
        ImpedanceProfileType Type { get; }
        ElectricResistanceValue Impedance { get; }
        RelativePercentValue Tolerance { get; }
    }
#endif

    public class ImpedanceProfileData : IImpedanceProfileData
    {
        public Guid Id { get; set; }
        public String CustomName { get; set; }
        public String AutoName { get; set; }
        public ImpedanceProfileType Type { get; set; }
        public ElectricResistanceValue Impedance { get; set; }
        public RelativePercentValue Tolerance { get; set; }
	}

    /// <summary>
    /// Layer key scoped to a stack; equality compares both GUIDs, so the same layer Id in two
    /// stacks gives two distinct keys.
    /// </summary>
    public struct LayerId
    {
        public static bool operator ==(LayerId left, LayerId right) => left.Equals(right);
        public static bool operator !=(LayerId left, LayerId right) => !(left == right);

        public LayerId(Guid id, Guid stackId)
        {
            Id = id;
            StackId = stackId;
        }

        public Guid Id { get; }
        public Guid StackId { get; }

        /// <summary>
        /// Prints "MasterLayerId" for the Id field.
        /// </summary>
        public override string ToString() => $"MasterLayerId={Id}, StackId={StackId}";

        public override bool Equals(Object obj) => obj is LayerId && Id.Equals(((LayerId)obj).Id) && StackId.Equals(((LayerId)obj).StackId);
        /// <summary>
        /// XOR of two GUID hashes; a layer whose Id equals its StackId hashes to 0.
        /// </summary>
        public override Int32 GetHashCode() => Id.GetHashCode() ^ StackId.GetHashCode();
    }

    // Repeats the interface built from src/ILayerStackData.cs.
#if LSM_REPEATED_INTERFACES
    public interface ILayerStackData
    {
        Guid Id { get; }
        Guid? TemplateId { get; }
        String Name { get; }
        LayerStackType Type { get; }
        Boolean IsSymmetric { get; }
        Boolean LibraryCompliance { get; }
        Boolean IsFlex { get; }
        Boolean IsManaged { get; }
        IReadOnlyHashedList<Guid, ILayerData> Layers { get; }
        IReadOnlyHashedList<Guid, IViaSpanData> ViaSpans { get; }
        IReadOnlyHashedList<Guid, IDrillSpanData> DrillSpans { get; }
    }
#endif

    /// <summary>
    /// Layers, ViaSpans and DrillSpans are each keyed by their own Id, so Ids must be unique within
    /// one stack.
    /// </summary>
    public class LayerStackData : ILayerStackData
    {
        IReadOnlyHashedList<Guid, ILayerData> ILayerStackData.Layers => Layers.AsGeneralizedReadOnlyHashedList<Guid, LayerData, ILayerData>();
        IReadOnlyHashedList<Guid, IViaSpanData> ILayerStackData.ViaSpans => ViaSpans.AsGeneralizedReadOnlyHashedList<Guid, ViaSpanData, IViaSpanData>();
        IReadOnlyHashedList<Guid, IDrillSpanData> ILayerStackData.DrillSpans => DrillSpans.AsGeneralizedReadOnlyHashedList<Guid, DrillSpanData, IDrillSpanData>();

        public Guid Id { get; set; }
        public Guid? TemplateId { get; set; }
        public String Name { get; set; }
        public LayerStackType Type { get; set; }
        public Boolean IsSymmetric { get; set; }
        public Boolean LibraryCompliance { get; set; }
        public Boolean IsFlex { get; set; }
        public Boolean IsManaged { get; set; }

        public HashedList<Guid, LayerData> Layers { get; } = new HashedList<Guid, LayerData>(l => l.Id);
        public HashedList<Guid, ViaSpanData> ViaSpans { get; } = new HashedList<Guid, ViaSpanData>(vs => vs.Id);
        public HashedList<Guid, DrillSpanData> DrillSpans { get; } = new HashedList<Guid, DrillSpanData>(ds => ds.Id);
	}

    // Repeats the interface built from src/ILayerData.cs.
#if LSM_REPEATED_INTERFACES
    public interface ILayerData : IEntityDefinition
    {
        Guid Id { get; }
        String Name { get; }
        Boolean IsEnabled { get; }
        Boolean IsShared { get; }
        Boolean HasPrimitives { get; }
        Guid TypeId { get; }
    }
#endif

	/// <summary>
	/// Properties is exposed to IEntityDefinition as a read-only dictionary view of the same
	/// instance, so edits made through this class show through the interface.
	/// </summary>
	public class LayerData : ILayerData
    {
        IReadOnlyDictionary<String, Object> IEntityDefinition.Properties => Properties;

        public Guid Id { get; set; }

        public String Name { get; set; }

        public Boolean IsEnabled { get; set; }

        public Boolean IsShared { get; set; }

        public Boolean HasPrimitives { get; set; }

        public Dictionary<String, Object> Properties { get; } = new Dictionary<String, Object>();

        public Guid TypeId { get; set; }

        /// <summary>
        /// RevisionId and RevisionDate are not on ILayerData, so consumers working only through the
        /// interface cannot see them.
        /// </summary>
        public Guid RevisionId { get; set; }

        public DateTime RevisionDate { get; set; }
	}

    public class StackupDocumentFormat : IComparable
    {
        /// <summary>
        /// Null-safe equality: two nulls are equal, and a null on either side alone is unequal;
        /// Equals compares serialization kind and version only, so the file extension and display
        /// name play no part.
        /// </summary>
        public static Boolean operator ==(StackupDocumentFormat left, StackupDocumentFormat right) => ReferenceEquals(left, null) ? ReferenceEquals(right, null) : left.Equals(right);
        public static Boolean operator !=(StackupDocumentFormat left, StackupDocumentFormat right) => !(left == right);
        /// <summary>
        /// Ordering holds only within one serialization format: between an Xml and a Kvl format
        /// every one of &gt;, &gt;=, &lt; and &lt;= returns false, so these operators do not give a
        /// total order across formats.
        /// </summary>
        public static Boolean operator >(StackupDocumentFormat left, StackupDocumentFormat right) => left.SerializationFormat == right.SerializationFormat && left.Version > right.Version;
        public static Boolean operator >=(StackupDocumentFormat left, StackupDocumentFormat right) => left.SerializationFormat == right.SerializationFormat && left.Version >= right.Version;
        public static Boolean operator <(StackupDocumentFormat left, StackupDocumentFormat right) => left.SerializationFormat == right.SerializationFormat && left.Version < right.Version;
        public static Boolean operator <=(StackupDocumentFormat left, StackupDocumentFormat right) => left.SerializationFormat == right.SerializationFormat && left.Version <= right.Version;

        public StackupDocumentFormat(StackupDocumentSerializationFormat serializationFormat, Version version, String defaultFileExtension, String displayName)
        {
            SerializationFormat = serializationFormat;
            Version = version;
            DefaultFileExtension = defaultFileExtension;
            DisplayName = displayName;
        }

        public StackupDocumentSerializationFormat SerializationFormat { get; }

        public Version Version { get; }
        public String DefaultFileExtension { get; }
        public String DisplayName { get; }

        public override String ToString() => $"Format={SerializationFormat}, Version={Version}";

        /// <summary>
        /// Xml_1_0 and Xml_1_1 share a kind but differ in version, so they are unequal despite the
        /// same display name.
        /// </summary>
        public override Boolean Equals(Object obj) =>
            obj is StackupDocumentFormat format &&
            SerializationFormat.Equals(format.SerializationFormat) &&
            Version.Equals(format.Version);

        /// <summary>
        /// Hash follows the same two fields as Equals, keeping formats usable as dictionary keys.
        /// </summary>
        public override Int32 GetHashCode() => SerializationFormat.GetHashCode() ^ Version.GetHashCode();

        /// <summary>
        /// Formats of different serialization kinds compare as 0 here, even though Equals returns
        /// false for them, so a sort over mixed formats keeps Xml and Kvl entries in no defined
        /// relative order.
        /// </summary>
        public Int32 CompareTo(Object obj)
        {
            if (obj is StackupDocumentFormat format)
            {
                // Uses the overloaded operators, so Xml 1.1 compared with Xml 1.0 yields 1.
                if (this > format)
                {
                    return 1;
                }
                else if (this < format)
                {
                    return -1;
                }
            }
            else
            {
                // A null or non-format argument throws instead of sorting first, so every element
                // in a collection sorted through IComparable must be a StackupDocumentFormat.
                throw new ArgumentException($"Can not compare {this} with {obj}");
            }

            return 0;
        }
    }

    // Repeats the interface built from src/IStackupDocumentData.cs.
#if LSM_REPEATED_INTERFACES
    public interface IStackupDocumentData
    {
        Version Version { get; }
        Guid DocumentId { get; }

        Guid RevisionId { get; }

        DateTime RevisionDate { get; }

        IEnumerable<IFeatureDescriptor> FeatureSet { get; }
        IEnumerable<ITypeExtensionMetadata> LayerTypeExtensions { get; }
        IStackupData Stackup { get; }
    }
#endif

    /// <summary>
    /// Vault GUIDs and the editable collections are on the class only; the interface exposes
    /// read-only views.
    /// </summary>
    public class StackupDocumentData : IStackupDocumentData
    {
        IEnumerable<IFeatureDescriptor> IStackupDocumentData.FeatureSet => FeatureSet;
        IEnumerable<ITypeExtensionMetadata> IStackupDocumentData.LayerTypeExtensions => LayerTypeExtensions;
        IStackupData IStackupDocumentData.Stackup => Stackup;

        public Version Version { get; set; }
        public Guid DocumentId { get; set; }

        public Guid RevisionId { get; set; }

        public DateTime RevisionDate { get; set; }

        public StackupData Stackup { get; set; }

        // Vault GUIDs:
        public String VaultGuid { get; set; }
        public String VaultItemGuid { get; set; }
        public String VaultRevisionGuid { get; set; }

        /// <summary>
        /// FeatureSet and LayerTypeExtensions are keyed by each item's Id, so duplicate Ids cannot
        /// be held together.
        /// </summary>
        public HashedCollection<Guid, IFeatureDescriptor> FeatureSet { get; } = new HashedCollection<Guid, IFeatureDescriptor>(f => f.Id);
        public HashedCollection<Guid, ITypeExtensionMetadata> LayerTypeExtensions { get; } = new HashedCollection<Guid, ITypeExtensionMetadata>(te => te.Id);
    }

    // Repeats the interface built from src/IStackupData.cs.
#if LSM_REPEATED_INTERFACES
    public interface IStackupData
    {
        StackupType Type { get; }
        RoughnessModelType RoughnessModelType { get; }
        LengthValue RoughnessFactorModelSR { get; }
        RelativePercentValue RoughnessFactorModelRF { get; }
        IReadOnlyHashedList<Guid, ILayerStackData> Stacks { get; }
        IReadOnlyHashedList<Guid, IImpedanceProfileData> ImpedanceProfiles { get; }
        IReadOnlyHashedList<Guid, IBranchData> Branches { get; }
        IReadOnlyHashedCollection<TransmissionLineId, ITransmissionLineData> TransmissionLines { get; }
        IReadOnlyHashedList<Guid, ILayerStackData> StackTemplates { get; }
    }
#endif

    /// <summary>
    /// Each collection is keyed by its items' Id; TransmissionLines uses the three-part
    /// TransmissionLineId.
    /// </summary>
    public class StackupData : IStackupData
    {
        IReadOnlyHashedList<Guid, ILayerStackData> IStackupData.Stacks => Stacks.AsGeneralizedReadOnlyHashedList<Guid, LayerStackData, ILayerStackData>();
        IReadOnlyHashedList<Guid, IImpedanceProfileData> IStackupData.ImpedanceProfiles => ImpedanceProfiles.AsGeneralizedReadOnlyHashedList<Guid, ImpedanceProfileData, IImpedanceProfileData>();
        IReadOnlyHashedList<Guid, IBranchData> IStackupData.Branches => Branches.AsGeneralizedReadOnlyHashedList<Guid, BranchData, IBranchData>();
        IReadOnlyHashedCollection<TransmissionLineId, ITransmissionLineData> IStackupData.TransmissionLines => TransmissionLines.AsGeneralizedReadOnlyHashedCollection<TransmissionLineId, TransmissionLineData, ITransmissionLineData>();
        IReadOnlyHashedList<Guid, ILayerStackData> IStackupData.StackTemplates => StackTemplates.AsGeneralizedReadOnlyHashedList<Guid, LayerStackData, ILayerStackData>();

        public StackupType Type { get; set; }
        public Boolean IsSymmetric { get; set; }
        public Boolean LibraryCompliance { get; set; }

        public RoughnessModelType RoughnessModelType { get; set; }
        public LengthValue RoughnessFactorModelSR { get; set; }
        public RelativePercentValue RoughnessFactorModelRF { get; set; }

        public HashedList<Guid, LayerStackData> Stacks { get; } = new HashedList<Guid, LayerStackData>(ls => ls.Id);
        public HashedList<Guid, ImpedanceProfileData> ImpedanceProfiles { get; } = new HashedList<Guid, ImpedanceProfileData>(ip => ip.Id);
        public HashedList<Guid, BranchData> Branches { get; } = new HashedList<Guid, BranchData>(br => br.Id);
        public HashedCollection<TransmissionLineId, TransmissionLineData> TransmissionLines { get; } = new HashedCollection<TransmissionLineId, TransmissionLineData>(tl => tl.Id);
        /// <summary>
        /// StackTemplates uses the same LayerStackData type as Stacks but is held in a separate
        /// list.
        /// </summary>
        public HashedList<Guid, LayerStackData> StackTemplates { get; } = new HashedList<Guid, LayerStackData>(ls => ls.Id);
	}

    // Repeats the interface built from src/ITransmissionLineData.cs.
#if LSM_REPEATED_INTERFACES
    public interface ITransmissionLineData
    {
        TransmissionLineId Id { get; }
        Boolean IsEnabled { get; }
        Boolean IsDifferential { get; }
        Boolean HasPlating { get; }
        Boolean UseSolderMask { get; }
        TLCalculationMode CalcMode { get; }
        String CalculationError { get; }

        Guid? TopRefLayerId { get; }
        Guid? BottomRefLayerId { get; }
        LengthValue? TraceWidth { get; }
        DimensionlessValue? EtchFactor { get; }
        LengthValue? TraceGap { get; }
        TLElectricParameters ElectricParameters { get; }
        RelativePercentValue? ImpedanceError { get; }
        String TLTypeName { get; }
        Boolean IsCoated { get; }
        Guid? CoatedLayerId { get; }

        LengthValue? CoatedHeight1 { get; }
        LengthValue? CoatedHeight2 { get; }

        LengthValue? ClearanceToPlane { get; }
        Boolean IsCoplanar { get; }
    }
#endif

    public class TransmissionLineData : ITransmissionLineData
    {
        public TransmissionLineId Id { get; set; }
        public Boolean IsEnabled { get; set; }
        public Boolean IsDifferential { get; set; }
        public Boolean HasPlating { get; set; }
        public Boolean UseSolderMask { get; set; }
        public TLCalculationMode CalcMode { get; set; }
        public String CalculationError { get; set; }

        public Guid? TopRefLayerId { get; set; }
        public Guid? BottomRefLayerId { get; set; }
        public LengthValue? TraceWidth { get; set; }
        public DimensionlessValue? EtchFactor { get; set; }
        public LengthValue? TraceGap { get; set; }
        public TLElectricParameters ElectricParameters { get; set; }
        public RelativePercentValue? ImpedanceError { get; set; }
        public String TLTypeName { get; set; }

        public Boolean IsCoated { get; set; }

        public Guid? CoatedLayerId { get; set; }

        public LengthValue? CoatedHeight1 { get; set; }

        public LengthValue? CoatedHeight2 { get; set; }

        public LengthValue? ClearanceToPlane { get; set; }

        /// <summary>
        /// Flag that indicates that the line is coplanar.
        /// </summary>
        public Boolean IsCoplanar { get; set; }

    }

    public struct ViaSpanId
    {
        public static bool operator ==(ViaSpanId left, ViaSpanId right) => left.Equals(right);
        public static bool operator !=(ViaSpanId left, ViaSpanId right) => !(left == right);

        public ViaSpanId(Guid id, Guid stackId)
        {
            Id = id;
            StackId = stackId;
        }

        public Guid Id { get; }
        public Guid StackId { get; }

        public override string ToString() => $"Id={Id}, StackId={StackId}";
        public override Boolean Equals(Object obj) => obj is ViaSpanId && Id.Equals(((ViaSpanId)obj).Id) && StackId.Equals(((ViaSpanId)obj).StackId);
		public override Int32 GetHashCode() => Id.GetHashCode() ^ StackId.GetHashCode();
    }

    // Repeats the interface built from src/IViaSpanData.cs.
#if LSM_REPEATED_INTERFACES
    public interface IViaSpanData : ILayerSpanData
    {
        Guid Id { get; }
        String CustomName { get; }
        String AutoName { get; }
        ViaSpanType Type { get; }
        Boolean IsSymmetric { get; }
    }
#endif

    public class ViaSpanData : LayerSpanData, IViaSpanData
    {
        public Guid Id { get; set; }
        public String CustomName { get; set; }
        public String AutoName { get; set; }
        public ViaSpanType Type { get; set; }
        public Boolean IsSymmetric { get; set; }
	}

    /// <summary>
    /// Three-part key for a transmission line: one per impedance profile on one layer of one stack,
    /// so duplicates of that triple cannot coexist in TransmissionLines.
    /// </summary>
    public struct TransmissionLineId
    {
        public static bool operator ==(TransmissionLineId left, TransmissionLineId right) => left.Equals(right);
        public static bool operator !=(TransmissionLineId left, TransmissionLineId right) => !(left == right);

        public TransmissionLineId(Guid profileId, Guid layerId, Guid stackId)
        {
            ProfileId = profileId;
            LayerId = layerId;
            StackId = stackId;
        }

        /// <summary>
        /// Unlike the other id structs these setters are public, so changing a field of an id
        /// already stored as a key in a hashed collection would leave it filed under its old hash.
        /// </summary>
        public Guid ProfileId { get; set; }

        public Guid LayerId { get; set; }
        public Guid StackId { get; set; }

        /// <summary>
        /// Rebuilds the stack-scoped layer key from the LayerId and StackId fields, for lookups
        /// keyed by LayerId.
        /// </summary>
        public LayerId FullLayerId => new LayerId(LayerId, StackId);

        public override string ToString() => $"ProfileId={ProfileId}, LayerId={LayerId}, StackId={StackId}";

        public override Boolean Equals(Object obj) => obj is TransmissionLineId && 
                                                      ProfileId.Equals(((TransmissionLineId)obj).ProfileId) && 
                                                      LayerId.Equals(((TransmissionLineId)obj).LayerId) && 
                                                      StackId.Equals(((TransmissionLineId)obj).StackId);
        /// <summary>
        /// XOR over three GUID hashes; permuting equal GUIDs among the fields gives the same hash.
        /// </summary>
        public override Int32 GetHashCode() => ProfileId.GetHashCode() ^ LayerId.GetHashCode() ^ StackId.GetHashCode();
    }
}

namespace Melnotro.LayerStackManager.Services
{
    /// <summary>
    /// Sub-settings are made in the constructor and have no setter, so they are never null and are
    /// replaced only by changing their members.
    /// </summary>
    public class EditorSettings
    {
        public EditorSettings()
        {
            LayerEditorSettings = new LayerEditorSettings();
            TransmissionLineEditorSettings = new TransmissionLineEditorSettings();
        }

        public LayerEditorSettings LayerEditorSettings { get; }
        public TransmissionLineEditorSettings TransmissionLineEditorSettings { get; }
    }

    /// <summary>
    /// A default InsertOptions has IncludeDielectric false and LayerCount 0.
    /// </summary>
    public struct InsertOptions
    {
        public InsertOptions(Boolean includeDielectric, Int32 layerCount)
        {
            IncludeDielectric = includeDielectric;
            LayerCount = layerCount;
        }

        public Boolean IncludeDielectric { get; set; }

        public Int32 LayerCount { get; set; }
    }

    public class LayerEditorSettings
    {
        public Guid? StackId { get; set; }
        public Guid? LayerId { get; set; }

        public Boolean ForceUpdateMaterial { get; set; }
    }

    public static class StackupDefaultSettings
    {
        /// <summary>
        /// Lower bound for surface roughness: 0 micrometres.
        /// </summary>
        public static LengthValue MinimumRoughnessFactorModelSR { get; } = new LengthValue(0, LengthUnit.Micrometer);
        /// <summary>
        /// Default roughness factor passed to RelativePercentValue as 1.
        /// </summary>
        public static RelativePercentValue RoughnessFactorModelRF { get; } = new RelativePercentValue(1);
    }

    public class TransmissionLineEditorSettings
    {
        public Boolean ForceCorrection { get; set; }
        public Boolean ResetCoplanarReferenceLayers { get; set; }
	}
}

namespace Melnotro.LayerStackManager.LayerSchema
{
    /// <summary>
    /// Fixed type ids for the built-in layer types; files may store these values, so they must not
    /// change.
    /// </summary>
    public static class BaseLayerSchemaTypes
    {
        public static readonly Guid AbstractLayerTypeId = new Guid("{5EE2359D-AD77-4DAD-BD77-5A2334695235}");
        public static readonly Guid UnknownLayerTypeId = new Guid("{4AF561F4-6919-43D8-942A-D3579B371C26}");
        public static readonly Guid PhysicalLayerTypeId = new Guid("{DAA9ECCC-0064-462D-854E-0B9E829EF563}");
        public static readonly Guid DielectricLayerTypeId = new Guid("{56EB1CA5-014A-4387-A43E-1485F44F081E}");
        public static readonly Guid OverlayLayerTypeId = new Guid("{C7EF040E-8D00-490B-B00C-A7E7823FF174}");
        public static readonly Guid SolderMaskLayerTypeId = new Guid("{7B384237-13D8-4318-8BCB-ACCD8D9A51E7}");
        public static readonly Guid BikiniCoverlayLayerTypeId = new Guid("{8DE65238-89ED-47C5-BBF8-0F6F02D1899C}");
        public static readonly Guid PasteMaskTypeId = new Guid("{E6A36257-B90F-45E5-9F8D-A213ECDB687C}");
        public static readonly Guid MechanicalTypeId = new Guid("{7A47E6B3-B591-41F7-A27B-8C6B0477E458}");
    }
}
