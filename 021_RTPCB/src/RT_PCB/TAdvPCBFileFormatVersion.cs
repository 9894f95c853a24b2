/*
 * Byte-coded file format versions, numbered from zero in declaration order, from
 * ePCBFileFormatNone at 0 to eAdvPCBFormat_PadViaLibrary_V6 at 16; IPCB_Violation.IsSaveable takes
 * one as argVer.
 */
namespace RT_PCB
{
	public enum TAdvPCBFileFormatVersion : byte
	{
		ePCBFileFormatNone,
		eAdvPCBFormat_Binary_V3,
		eAdvPCBFormat_Library_V3,
		eAdvPCBFormat_ASCII_V3,
		eAdvPCBFormat_Binary_V4,
		eAdvPCBFormat_Library_V4,
		eAdvPCBFormat_ASCII_V4,
		eAdvPCBFormat_Binary_V5,
		eAdvPCBFormat_Library_V5,
		eAdvPCBFormat_ASCII_V5,
		eAdvPCBFormat_Binary_V6,
		eAdvPCBFormat_Library_V6,
		eAdvPCBFormat_ASCII_V6,
		eAdvPCBFormat_Binary_V6_CS,
		eAdvPCBFormat_Binary_V6_CM,
		eAdvPCBFormat_Binary_V6_PCBWorks,
		eAdvPCBFormat_PadViaLibrary_V6
	}
}
