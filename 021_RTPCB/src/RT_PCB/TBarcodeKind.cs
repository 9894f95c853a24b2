/*
 * Byte-coded barcode kind: eBarcode39 is 0, eBarCode128 is 1.
 */
namespace RT_PCB
{
	public enum TBarcodeKind : byte
	{
		eBarcode39,
		eBarCode128
	}
}
