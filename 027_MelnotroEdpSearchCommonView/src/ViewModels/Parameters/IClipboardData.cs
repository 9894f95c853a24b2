/*
 * Supplies the text that the implementing object places on the clipboard.
 */
namespace Melnotro.Edp.Search.Common.View.ViewModels.Parameters
{
    public interface IClipboardData
    {
        string GetClipboardData();
    }
}
