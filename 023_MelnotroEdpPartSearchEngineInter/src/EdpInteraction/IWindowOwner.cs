/*
 * Contract for assigning an owner to a given WPF Window.
 */
using System.Windows;

namespace Melnotro.Edp.PartSearch.Engine.Interfaces.EdpInteraction
{
    public interface IWindowOwner
    {
        void SetOwner(Window window);
    }
}
