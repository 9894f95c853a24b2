/*
 * Hands out one shared helper factory: the Lazy calls GetDotNetHelperFactory on the first Factory
 * read, thread-safely, then returns that instance.
 */
using System;

namespace Basic
{
    public static class DotNetHelpers
    {
        public static RT_DotNetHelperFactory.IDotNetHelperFactory Factory
        {
            get { return LazyFactory.Value; }
        }
        private static readonly Lazy<RT_DotNetHelperFactory.IDotNetHelperFactory> LazyFactory =
            new Lazy<RT_DotNetHelperFactory.IDotNetHelperFactory>(Melnotro.Dxp.Interfaces.DxpImports.GetDotNetHelperFactory);
    }
}
