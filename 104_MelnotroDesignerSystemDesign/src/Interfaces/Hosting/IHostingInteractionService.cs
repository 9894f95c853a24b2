/*
 * Host interaction contract: Initialize takes a DXP server module, and the other members set
 * status bar text, return a folder path and return a license flag.
 */
namespace Melnotro.Designer.SystemDesign.Interfaces.Hosting
{
    public interface IHostingInteractionService
    {
        void Initialize(DXP.ServerModule serverModule);

        void SetStatusBarText(int index, string text);

        string GetExtensionTemplatesFolder();

        bool IsAdLicenseValid();
    }
}
