using Melnotro.Infrastructure.Wpf;

namespace Melnotro.LayerStackManager.UI.ViewModels
{
    /// <summary>
    /// The pages of the stack-up options; a page's name is the settings segment the grids of its
    /// settings view keep their layout under.
    /// </summary>
    public abstract class StackupOptionsPageBase
    {
        public abstract IViewModel ViaSpans { get; }
    }
}
