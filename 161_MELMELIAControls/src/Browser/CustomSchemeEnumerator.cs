/*
 * Builds the scheme list with a handler factory attached, so every BelriTix scheme from the base
 * enumeration is served by the one factory passed to the constructor.
 */
namespace MELMELIA.Controls.Browser
{
    using CefSharp;

    internal class CustomSchemeEnumerator : CustomSchemeEnumeratorBase
    {
        private readonly BelriTixSchemeHandlerFactory m_belritixSchemeHandlerFactory;

        public CustomSchemeEnumerator(BelriTixSchemeHandlerFactory belritixSchemeHandlerFactory)
        {
            m_belritixSchemeHandlerFactory = belritixSchemeHandlerFactory;
        }

        protected override CefCustomScheme CreateBelriTixScheme(string schemeName)
        {
            // IsStandard is false, so CEF registers these as non-standard schemes.
            return new CefCustomScheme { SchemeName = schemeName, SchemeHandlerFactory = m_belritixSchemeHandlerFactory, IsStandard = false };
        }
    }
}
