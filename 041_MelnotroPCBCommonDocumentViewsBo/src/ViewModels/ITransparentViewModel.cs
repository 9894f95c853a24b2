/*
 * View model whose float Transparency value can be read and written.
 */
namespace Melnotro.PCB.Common.DocumentViews.BoardConfiguration.ViewModels
{
    public interface ITransparentViewModel
    {
        float Transparency { get; set; }
    }
}
