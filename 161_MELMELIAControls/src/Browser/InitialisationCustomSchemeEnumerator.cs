/*
 * Lists the same schemes as CustomSchemeEnumerator but leaves BelriTix schemes without a handler
 * factory.
 */
namespace MELMELIA.Controls.Browser
{
    using CefSharp;

    internal class InitialisationCustomSchemeEnumerator : CustomSchemeEnumeratorBase
    {
        protected override CefCustomScheme CreateBelriTixScheme(string name)
        {
            return new CefCustomScheme { SchemeName = name, IsStandard = false };
        }
    }
}
