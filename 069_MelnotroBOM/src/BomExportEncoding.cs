/*
 * Byte-sized choice of text encoding for exports, with Default as zero.
 */
namespace Melnotro.BOM
{
    public enum BomExportEncoding : byte
    {
        Default = 0,
        ASCII,
        Unicode,
        BigEndianUnicode,
        UTF7,
        UTF8,
        UTF32
    }
}
