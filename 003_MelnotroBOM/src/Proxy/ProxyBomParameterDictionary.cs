using System.Collections.Generic;
using System.Linq;
using Melnotro.BOM.Schema;

namespace Melnotro.BOM.Proxy
{
    /// <summary>Implementation of <c>IProxyBomParameterDictionary</c>.</summary>
    /// <example>
    /// This fragment illustrates how to use the <c>ProxyBomParameterDictionary</c> class:
    /// <code>
    /// void TestMethod()
    /// {
    ///    var listItem = new ProxyBomParameterDictionary(IBomParameterDictionary);
    /// }
    /// </code>
    /// </example>
    internal sealed class ProxyBomParameterDictionary : IProxyBomParameterDictionary
    {
        #region internal classes

        /// <summary>
        /// Walks the dictionary's parameters and wraps each one in a ProxyBomParameter, which
        /// exposes both its definition and its value.
        /// </summary>
        private sealed class ProxyBomParameterEnumerator : IProxyBomParameterEnumerator
        {
            private readonly IEnumerator<IBomParameter> enumerator;

            public ProxyBomParameterEnumerator(IEnumerator<IBomParameter> enumerator) => this.enumerator = enumerator;

            /// <summary>
            /// A new proxy is built on every call, so two calls for the same item return different
            /// objects.
            /// </summary>
            public IProxyBomParameter GetCurrent() => new ProxyBomParameter(this.enumerator.Current);

            public bool MoveNext() => this.enumerator.MoveNext();

            public void Reset() => this.enumerator.Reset();
        }

        #endregion


        #region Private data members
        /// <summary>
        /// The variable referencing the proxybomparameter dictionary.
        /// </summary>
        private readonly IBomParameterDictionary parameters;
        #endregion


        /// <summary>
        /// Initialize with the IBomParameterDictionary parameters
        /// </summary>
        /// <param name="parameters">The IBomParameterDictionary value</param>
        public ProxyBomParameterDictionary(IBomParameterDictionary parameters) => this.parameters = parameters;

        /// <summary>
        /// To Get the count of items
        /// </summary>
        /// <returns>The number of items</returns>
        public int GetCount() => this.parameters.Count;

        /// <summary>
        /// To Get the Enumerator
        /// </summary>
        /// <returns>Value of proxybomparameter type</returns>
        public IProxyBomParameterEnumerator GetEnumerator() => new ProxyBomParameterEnumerator(this.parameters.GetEnumerator());

        /// <summary>
        /// To Get Items
        /// </summary>
        /// <param name="name">Name of item</param>
        /// <returns>Items in list</returns>
        public IProxyBomParameter GetItem(string name) => new ProxyBomParameter(this.parameters[name]);

        /// <summary>
        /// To verify the bom schema parameters name exist exist
        /// </summary>
        /// <param name="name">To Check name of item</param>
        /// <returns>bool value for contains</returns>
        public bool Contains(string name) => this.parameters.Contains(name);

        /// <summary>
        /// To verify whether the proxy specified is true or not
        /// </summary>
        /// <param name="name">To verify name of Parameter</param>
        /// <param name="parameter">The proxy parameter value</param>
        /// <returns>If is true then return true</returns>
        public bool TryGetParameter(string name, out IProxyBomParameter parameter)
        {
            // TryGet is used so that a missing name gives false instead of the exception the
            // indexer in GetItem may throw.
            if (this.parameters.TryGet(name, out var p))
            {
                parameter = new ProxyBomParameter(p);
                return true;
            }

            // The out parameter must be assigned on every path; null goes with a false result.
            parameter = null;
            return false;
        }

        /// <summary>
        /// To verify whether the specified value is true or not
        /// </summary>
        /// <param name="name">To verify name of parameter</param>
        /// <param name="value">value of type object</param>
        /// <returns>If is true then return true</returns>
        public bool TryGetValue(string name, out object value) => this.parameters.TryGet(name, out value);

        /// <summary>
        /// To verify whether the specified name is within the list
        /// </summary>
        /// <param name="name">To verify name of parameter</param>
        /// <returns>To return the value from list</returns>
        public object GetValue(string name) => this.parameters.Value[name];

        /// <summary>
        /// To verify whether the specified name is within the list
        /// </summary>
        /// <param name="name">To verify name of parameter</param>
        /// <returns>return value of parameter name as string type</returns>
        public string GetStrValue(string name) => this.parameters.StrValue[name];

        /// <summary>
        /// To verify whether the specified name is within the list
        /// </summary>
        /// <param name="name">To verify name of parameter</param>
        /// <returns>return value of parameter name as bool type</returns>
        public bool GetBoolValue(string name) => this.parameters.BoolValue[name];

        /// <summary>
        /// To verify whether the specified name is within the list
        /// </summary>
        /// <param name="name">To verify name of parameter</param>
        /// <returns>return value of parameter name as int type</returns>
        public int GetIntValue(string name) => this.parameters.IntValue[name];

        /// <summary>
        /// To verify whether the specified name is within the list
        /// </summary>
        /// <param name="name">To verify name of parameter</param>
        /// <returns>return value of parameter name as double type</returns>
        public double GetFloatValue(string name) => this.parameters.FloatValue[name];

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

        /// <summary>
        /// To set value of parameters
        /// </summary>
        /// <param name="name">To verify name of parameter</param>
        /// <param name="value">value of type object</param>
        public void SetValue(string name, object value) => this.parameters.Value[name] = value;

        /// <summary>
        /// To set value of parameters
        /// </summary>
        /// <param name="name">To verify name of parameter</param>
        /// <param name="value">value of type string</param>
        public void SetStrValue(string name, string value) => this.parameters.StrValue[name] = value;

        /// <summary>
        /// To set value of parameters
        /// </summary>
        /// <param name="name">To verify name of parameter</param>
        /// <param name="value">value of type bool</param>
        public void SetBoolValue(string name, bool value) => this.parameters.BoolValue[name] = value;

        /// <summary>
        /// To set value of parameters
        /// </summary>
        /// <param name="name">To verify name of parameter</param>
        /// <param name="value">value of type int</param>
        public void SetIntValue(string name, int value) => this.parameters.IntValue[name] = value;

        /// <summary>
        /// To set value of parameters
        /// </summary>
        /// <param name="name">To verify name of parameter</param>
        /// <param name="value">value of type double</param>
        public void SetFloatValue(string name, double value) => this.parameters.FloatValue[name] = value;

        /// <summary>
        /// To get the name value pairs of parameters
        /// </summary>
        /// <param name="includeSystemParameters">To verify whether system parameters are included</param>
        /// <returns>To return the items in name value pairs</returns>
        public string GetNameValuePairs(bool includeSystemParameters) =>
            ParameterList.FromEnumerable(
                this.parameters.Where(p => !p.IsSystem || includeSystemParameters).Select(p =>
                    new KeyValuePair<string, string>(p.Name, p.StrValue))).AsString();
    }
}
