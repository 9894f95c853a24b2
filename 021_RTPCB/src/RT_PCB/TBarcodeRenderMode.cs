/*
 * Byte-coded render mode: eRender_ByMinWidth 0, eRender_ByFullWidth 1.
 */
namespace RT_PCB
{
	public enum TBarcodeRenderMode : byte
	{
		eRender_ByMinWidth,
		eRender_ByFullWidth
	}
}
