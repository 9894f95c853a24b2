namespace Melnotro.BOM.Proxy
{
    using System.Collections.Generic;
    using Melnotro.BOM.Schema;

    /// <summary>Implementation of <c>IProxyBomComponentList</c>.</summary>
    /// <example>
    /// This fragment illustrates how to use the <c>ProxyBomComponentList</c> class:
    /// <code>
    /// void TestMethod()
    /// {
    ///    var bomComponent = new ProxyBomComponentList(IList&lt;IBomComponent&gt;);
    /// }
    /// </code>
    /// </example>
    internal sealed class ProxyBomComponentList : IProxyBomComponentList
    {
        #region internal classes

        /// <summary>
        /// Adapts the schema enumerator to the host interface; each GetCurrent call builds a fresh
        /// proxy around the current component.
        /// </summary>
        private sealed class ProxyBomComponentListEnumerator : IProxyBomComponentEnumerator
        {
            private readonly IEnumerator<IBomComponent> enumerator;

            public ProxyBomComponentListEnumerator(IEnumerator<IBomComponent> enumerator) => this.enumerator = enumerator;

            /// <summary>
            /// Called before MoveNext or after the end, this follows whatever the inner enumerator
            /// returns for Current.
            /// </summary>
            public IProxyBomComponent GetCurrent() => new ProxyBomComponent(this.enumerator.Current);

            public bool MoveNext() => this.enumerator.MoveNext();

            /// <summary>
            /// Reset is passed straight through, and list enumerators may not support it.
            /// </summary>
            public void Reset() => this.enumerator.Reset();
        }

        #endregion


        #region Private data members
        /// <summary>
        /// The variable referencing the bom component list.
        /// </summary>
        private readonly IList<global::Melnotro.BOM.Schema.IBomComponent> items;
        #endregion

        /// <summary>
        /// Initializes the <c>ProxyBomComponentList</c> class
        /// </summary>
        /// <param name="items">Items of ProxyBomComponents </param>
        public ProxyBomComponentList(IList<global::Melnotro.BOM.Schema.IBomComponent> items)
        {
            // Keeps a reference to the list, not a copy, so later changes to the list show up
            // through this proxy.
            this.items = items;
        }

        /// <summary>
        /// Gets the enumerator referencing IProxyBomComponentEnumerator type.
        /// </summary>
        /// <returns>The enumerator of component list</returns>
        public IProxyBomComponentEnumerator GetEnumerator() => new ProxyBomComponentListEnumerator(this.items.GetEnumerator());

        /// <summary>
        ///To get count of proxy BomComponentList
        /// </summary>
        /// <returns>The number of BomComponent identities in the list</returns>
        public int GetCount() => this.items.Count;

        /// <summary>
        /// Provides support for setting index in List collection
        /// </summary>
        /// <param name="index">Value of the index</param>
        /// <returns>The value of an index in the ProxyBomList</returns>
        public IProxyBomComponent GetItem(int index) => new ProxyBomComponent(this.items[index]);
    }
}
