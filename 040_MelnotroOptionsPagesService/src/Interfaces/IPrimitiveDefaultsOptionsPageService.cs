/*
 * Contract for a service that returns a WPF options view for given page actions and a provider.
 */
using RT_ClientServerInterface;
using System.Windows.Controls;

namespace Melnotro.OptionsPages.Service.Interfaces
{
    public interface IPrimitiveDefaultsOptionsPageService
    {
        UserControl GetOptionsView(IOptionPageActions optionPageActions, IOptionsPageProvider provider);
    }
}
