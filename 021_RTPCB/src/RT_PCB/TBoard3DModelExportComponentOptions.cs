/*
 * Byte-coded export scope: all components 0, selected components 1.
 */
namespace RT_PCB
{
	public enum TBoard3DModelExportComponentOptions : byte
	{
		eBoard3DModelExportComponentOptions_AllComponents,
		eBoard3DModelExportComponentOptions_SelectedComponents
	}
}
