using System.Collections.Generic;
using Melnotro.BOM.Schema;

namespace Melnotro.BOM.Proxy
{
    /// <summary>
    /// Class for accessing proxybomparameter values in a defined list.
    /// </summary>
    /// <example>
    /// This fragment illustrates how to use the <c>ProxyBomParameterDefinitionList</c> class:
    /// <code>
    /// void TestMethod()
    /// {
    ///    var listItem = new ProxyBomParameterDefinitionList(IList&lt;IBomParameterDefinition&gt;);
    /// }
    /// </code>
    /// </example>
    internal sealed class ProxyBomParameterDefinitionList : IProxyBomParameterDefinitionList
    {
        #region internal classes

        /// <summary>
        /// Adapts the definition enumerator; each GetCurrent call builds a new definition proxy.
        /// </summary>
        private sealed class ProxyBomParameterDefinitionEnumerator : IProxyBomParameterDefinitionEnumerator
        {
            private readonly IEnumerator<IBomParameterDefinition> enumerator;

            public ProxyBomParameterDefinitionEnumerator(IEnumerator<IBomParameterDefinition> enumerator) => this.enumerator = enumerator;

            /// <summary>
            /// The result is a plain definition proxy with no value access, even when the item is
            /// also a parameter.
            /// </summary>
            public IProxyBomParameterDefinition GetCurrent() => new ProxyBomParameterDefinition(this.enumerator.Current);

            public bool MoveNext() => this.enumerator.MoveNext();

            /// <summary>
            /// Reset is passed to the inner enumerator, which may not support it.
            /// </summary>
            public void Reset() => this.enumerator.Reset();
        }

        #endregion


        #region Private data members
        /// <summary>
        /// The variable referencing the item.
        /// </summary>
        private readonly IList<global::Melnotro.BOM.Schema.IBomParameterDefinition> items;
        #endregion

        /// <summary>
        /// Initializes the constructor for BomParameterDefinition list
        /// </summary>
        /// <param name="items">BomParameterDefinition values assigned to list</param>
        public ProxyBomParameterDefinitionList(IList<global::Melnotro.BOM.Schema.IBomParameterDefinition> items)
        {
            // Keeps a reference to the schema's list, not a copy, so the proxy reflects later
            // changes.
            this.items = items;
        }

        /// <summary>
        /// To Get the Enumerator
        /// </summary>
        /// <returns>Value of BomParameterDefinition</returns>
        public IProxyBomParameterDefinitionEnumerator GetEnumerator() => new ProxyBomParameterDefinitionEnumerator(this.items.GetEnumerator());

        /// <summary>
        /// To Get the count of items
        /// </summary>
        /// <returns>The number of items</returns>
        public int GetCount() => this.items.Count;

        /// <summary>
        /// To Get Items
        /// </summary>
        /// <param name="index">index value of the list</param>
        /// <returns>Items in list</returns>
        public IProxyBomParameterDefinition GetItem(int index) => new ProxyBomParameterDefinition(this.items[index]);
    }
}
