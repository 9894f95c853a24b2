/*
 * Declares byte-based enums for component mapping, differential pair nets, document modes,
 * modification groups and levels, and storage kinds.
 */
namespace Melnotro.Edp.Interfaces.WorkspaceManager {
	public enum TComponentMappingMethod : byte
	{
		eMapByDesignator,
		eMapByUniqueId,
		eMapByAny
	}

	/// <summary>
	/// The added names mostly reuse values 0 to 2. DIFF_NOT (3), eDPNT_DiffN (4) and eDPNT_DiffP
	/// (5), however, are new values and not aliases of the first three.
	/// </summary>
	public enum TDiffPairNetType : byte
	{
		eNTUnknown,
		eNTPositiveNet,
		eNTNegativeNet,
		// Names the callers use for these members.
		eDiffPairNetType_Negative = eNTNegativeNet,
		eDiffPairNetType_Positive = eNTPositiveNet,
		eDiffPairNetType_Unknown = eNTUnknown,
		// Names the callers use for these members.
		DIFF_NEGATIVE = eDiffPairNetType_Negative,
		DIFF_NOT = 3,
		DIFF_POSITIVE = eDiffPairNetType_Positive,
		eDPNT_DiffN = 4,
		eDPNT_DiffP = 5,
	}
public enum TDocumentMode : byte
{
	eDocumentMode_Unknown,
	eDocumentMode_Library,
	eDocumentMode_SourceDocument,
	eDocumentMode_Output,
	eDocumentMode_PrimaryImplementationDocument,
	eDocumentMode_ControlPanel
}

/// <summary>
/// The plural names reuse values 0 to 2. eModificationGroup_StructureClasses is a new value, 5, one
/// past eModificationGroup_SystemLevel.
/// </summary>
public enum TModificationGroup : byte
{
	eModificationGroup_Component,
	eModificationGroup_Net,
	eModificationGroup_Parameter,
	eModificationGroup_ClassCluster,
	eModificationGroup_SystemLevel,
	// Names the callers use for these members.
	eModificationGroup_Components = eModificationGroup_Component,
	eModificationGroup_Nets = eModificationGroup_Net,
	eModificationGroup_Parameters = eModificationGroup_Parameter,
	eModificationGroup_StructureClasses = 5,
}

public enum TModificationLevel : byte
{
	eModificationLevel_Off,
	eModificationLevel_On
}

public enum TStorageKind : byte
{
	Simple,
	StandaloneVCS,
	Managed,
};
}
