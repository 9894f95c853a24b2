/*
 * Yields the custom schemes to register with CEF. The first is a fixed "resources" scheme backed
 * by a new ResourceSchemeHandlerFactory. After it comes one scheme for each name in
 * BelriTixSchemeHandlerFactory.SchemeNames, each built by the subclass's CreateBelriTixScheme.
 */
namespace MELMELIA.Controls.Browser
{
    using System;
    using System.Collections;
    using System.Collections.Generic;

    using CefSharp;

    internal abstract class CustomSchemeEnumeratorBase : MarshalByRefObject, IEnumerable<CefCustomScheme>
    {
        protected abstract CefCustomScheme CreateBelriTixScheme(string schemeName);

        public IEnumerator<CefCustomScheme> GetEnumerator()
        {
            yield return this.CreateResourcesScheme(); 
            // The iterator is lazy, so each enumeration rebuilds the resources scheme and rereads
            // SchemeNames.
            foreach (var schemeName in BelriTixSchemeHandlerFactory.SchemeNames)
            {
                yield return this.CreateBelriTixScheme(schemeName); 
            }
        }

        private CefCustomScheme CreateResourcesScheme()
        {
            return new CefCustomScheme
            {
                SchemeName = "resources",
                SchemeHandlerFactory = new ResourceSchemeHandlerFactory()
            };
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }
    }
}
