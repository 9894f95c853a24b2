using System.Collections.Generic;
using System.Linq;
using CefSharp;

namespace MELMELIA.Controls.Browser
{
    /// <summary>
    /// The help schemes are registered once for the whole browser engine; requests on them are
    /// passed to the scheme handler factory registered for the browser they come from.
    /// </summary>
    public static class CefInitialisationManager
    {
        private static readonly Dictionary<IBrowser, ISchemeHandlerFactory> s_browserSchemes = new Dictionary<IBrowser, ISchemeHandlerFactory>();

        public static void RegisterBelriTixBrowserSchemes(IBrowser browser, ISchemeHandlerFactory factory)
        {
            lock (s_browserSchemes)
                s_browserSchemes[browser] = factory;
        }

        /// <summary>Removes the factory from every browser it was registered for.</summary>
        public static void UnregisterBelriTixBrowserSchemes(ISchemeHandlerFactory factory)
        {
            lock (s_browserSchemes)
            {
                foreach (var browser in s_browserSchemes.Where(p => p.Value == factory).Select(p => p.Key).ToList())
                    s_browserSchemes.Remove(browser);
            }
        }

        /// <summary>The handler for a help-scheme request of <paramref name="browser"/>, or null when none is registered.</summary>
        public static IResourceHandler CreateBelriTixHandler(IBrowser browser, IFrame frame, string schemeName, IRequest request)
        {
            ISchemeHandlerFactory factory;
            lock (s_browserSchemes)
                s_browserSchemes.TryGetValue(browser, out factory);
            return factory?.Create(browser, frame, schemeName, request);
        }
    }
}
