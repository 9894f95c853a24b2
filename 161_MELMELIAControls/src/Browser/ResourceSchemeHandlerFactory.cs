/*
 * Hands CEF a new ResourceSchemeHandler for every request, whatever the browser, frame, scheme or
 * request.
 */
namespace MELMELIA.Controls.Browser
{
    using CefSharp;

    internal class ResourceSchemeHandlerFactory : ISchemeHandlerFactory
    {
        public IResourceHandler Create(IBrowser browser, IFrame frame, string schemeName, IRequest request)
        {
            return new ResourceSchemeHandler();
        }
    }
}
