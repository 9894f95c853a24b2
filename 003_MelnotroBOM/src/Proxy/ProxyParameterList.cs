namespace Melnotro.BOM.Proxy
{
    using System.Collections.Generic;

    /// <summary>
    /// Class for Proxy Parameter List
    /// </summary>
    /// <example>
    /// This fragment illustrates how to use the <c>ProxyParameterList</c> class:
    /// <code>
    /// void TestMethod()
    /// {
    ///    var listItem = new ProxyParameterList(IParameterList);
    /// }
    /// </code>
    /// </example>
    public sealed class ProxyParameterList : IProxyParameterList
    {
        /// <summary>
        /// The variable referencing the parameterlist.
        /// </summary>
        private readonly IParameterList parameters;

        /// <summary>
        /// Initialize with the value of Iparameterlist type
        /// </summary>
        /// <param name="parameters">Iparameterlist value</param>
        public ProxyParameterList(IParameterList parameters) => this.parameters = parameters;

        /// <summary>
        /// Exposes the pairs of the parameter list one at a time as name and value items for the
        /// host.
        /// </summary>
        private sealed class ProxyParameterListEnumerator : IProxyParameterListEnumerator
        {
            #region internal classes

            /// <summary>
            /// Holds a copy of one key/value pair, so it keeps its name and value even after the
            /// list changes.
            /// </summary>
            private sealed class ProxyParameterListEnumerableItem : IProxyParameterListEnumerableItem
            {
                private readonly KeyValuePair<string, string> item;

                public ProxyParameterListEnumerableItem(KeyValuePair<string, string> item) => this.item = item;

                public string GetName() => this.item.Key;

                public string GetValue() => this.item.Value;
            }

            #endregion


            /// <summary>
            /// The enumerator of the underlying parameter list; MoveNext and Reset go straight to
            /// it.
            /// </summary>
            private readonly IEnumerator<KeyValuePair<string, string>> enumerator;

            public ProxyParameterListEnumerator(IEnumerator<KeyValuePair<string, string>> enumerator) => this.enumerator = enumerator;

            /// <summary>
            /// Wraps the current pair in a new item on every call.
            /// </summary>
            public IProxyParameterListEnumerableItem GetCurrent() => new ProxyParameterListEnumerableItem(this.enumerator.Current);

            public bool MoveNext() => this.enumerator.MoveNext();

            public void Reset() => this.enumerator.Reset();
        }

        /// <summary>
        /// To Get the parameterlist enumerator
        /// </summary>
        /// <returns>The value of Iparameterlist</returns>
        public IProxyParameterListEnumerator GetEnumerator() => new ProxyParameterListEnumerator(this.parameters.GetEnumerator());

        /// <summary>
        /// To Get count of parameters present
        /// </summary>
        /// <returns>The count of parameters</returns>
        public int GetCount() => this.parameters.Count;

        /// <summary>
        /// To verify whether name is present or not
        /// </summary>
        /// <param name="name">To verify name of parameter</param>
        /// <returns>bool value for contains</returns>
        public bool Contains(string name) => this.parameters.Contains(name);

        /// <summary>
        /// To Get the value of parameter with specified name
        /// </summary>
        /// <param name="name">To verify name of parameter</param>
        /// <returns>Value of parameter name type string</returns>
        public string GetStrValue(string name) => this.parameters[name];

        /// <summary>
        /// To Get the value of parameter with specified name
        /// </summary>
        /// <param name="name">To verify name of parameter</param>
        /// <returns>Value of parameter name with bool type</returns>
        public bool GetBoolValue(string name) => this.parameters.Get(name, false);

        /// <summary>
        /// To Get the value of parameter with specified name
        /// </summary>
        /// <param name="name">To verify name of parameter</param>
        /// <returns>Value of parameter name with int type</returns>
        public int GetIntValue(string name) => this.parameters.Get(name, 0);

        /// <summary>
        /// To Get the value of parameter with specified name
        /// </summary>
        /// <param name="name">To verify name of parameter</param>
        /// <returns>Value of parameter name with double type</returns>
        public double GetFloatValue(string name) => this.parameters.Get(name, 0.0);

        /// <summary>
        /// To Set the value of parameter with specified name
        /// </summary>
        /// <param name="name">To verify name of parameter</param>
        /// <param name="value">value of type string</param>
        public void SetStrValue(string name, string value) => this.parameters[name] = value;

        /// <summary>
        /// To Set the value of parameter with specified name
        /// </summary>
        /// <param name="name">To verify name of parameter</param>
        /// <param name="value">value of type bool</param>
        public void SetBoolValue(string name, bool value) => this.parameters.Set(name, value);

        /// <summary>
        /// To Set the value of parameter with specified name
        /// </summary>
        /// <param name="name">To verify name of parameter</param>
        /// <param name="value">value of type int</param>
        public void SetIntValue(string name, int value) => this.parameters.Set(name, value);

        /// <summary>
        /// To Set the value of parameter with specified name
        /// </summary>
        /// <param name="name">To verify name of parameter</param>
        /// <param name="value">value of type double</param>
        public void SetFloatValue(string name, double value) => this.parameters.Set(name, value);

        /// <summary>
        /// Clearing the parameters
        /// </summary>
        public void Clear() => this.parameters.Clear();

        /// <summary>
        /// To Verify whether the specified key value is removed
        /// </summary>
        /// <param name="name">To verify name of parameter</param>
        /// <returns>bool value of successfully removed item</returns>
        public bool Remove(string name) => this.parameters.Remove(name);
    }
}
