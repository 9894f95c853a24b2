namespace Melnotro.Edp.Interfaces.WorkspaceManager {
	/// <summary>
	/// eMapByAny permits either designator or unique-id matching.
	/// </summary>
	public enum TComponentMappingMethod : byte
	{
		eMapByDesignator,
		eMapByUniqueId,
		eMapByAny
	}

	public enum TDiffPairNetType : byte
	{
		eNTUnknown,
		eNTPositiveNet,
		eNTNegativeNet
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

public enum TModificationGroup : byte
{
	eModificationGroup_Component,
	eModificationGroup_Net,
	eModificationGroup_Parameter,
	eModificationGroup_ClassCluster,
	eModificationGroup_SystemLevel
}

public enum TModificationLevel : byte
{
	eModificationLevel_Off,
	eModificationLevel_On
}

/// <summary>
/// The only enum here with unprefixed members and a trailing comma.
/// </summary>
public enum TStorageKind : byte
{
	Simple,
	StandaloneVCS,
	Managed,
};
}
