/*
 * Result codes for checking a layer number: no error, already in use, or out of range.
 */
namespace Melnotro.PCB.Common.DocumentViews.BoardConfiguration.Infra
{
    public enum NumberValidationCodeEnum
    {
        LayerNoError = 0,
        LayerInUsed = 1,
        LayerOutOfRange = 2,
    }
}
