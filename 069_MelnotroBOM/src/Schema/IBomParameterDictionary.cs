using System.Collections.Generic;

namespace Melnotro.BOM.Schema
{
    /// <summary>
    /// A dictionary of component parameters.
    /// </summary>
    public interface IBomParameterDictionary : ICollection<IBomParameter>
    {
        /// <summary>
        /// Direct access for parameter values based on parameter name.
        /// </summary>
        /// <param name="name">Name of a parameter.</param>
        /// <remarks>Can be used only for existing parameter. If non-existing name is passed - throws.</remarks>
        /// <returns>Parameter value.</returns>
        IBomParameter this[string name] { get; set; }

        /// <summary>
        /// Get a list of parameter names in this dictionary.
        /// </summary>
        ICollection<string> Names { get; }

        /// <summary>
        /// Checks whether such parameter exists in dictionary or not.
        /// </summary>
        /// <param name="name">Parameter name.</param>
        /// <returns>Returns <c>true</c> if parameter exists in dictionary. Otherwise, returns <c>false</c>.</returns>
        bool Contains(string name);

        /// <summary>
        /// Attempts to retrieve the reference to a parameter by name, in accord
        /// with the <see cref="IDictionary{TKey,TValue}.TryGetValue" /> system.
        /// </summary>
        /// <param name="name">Name of a parameter.</param>
        /// <param name="parameter">Variable where parameter reference will be put.</param>
        /// <returns>Returns <c>true</c> if parameter exists in dictionary. Otherwise, returns <c>false</c>.</returns>
        bool TryGet(string name, out IBomParameter parameter);

        /// <summary>
        /// Attempts to retrieve the parameter value by name, in accord
        /// with the <see cref="IDictionary{TKey,TValue}.TryGetValue" /> system.
        /// Use only value types here
        /// </summary>
        /// <typeparam name="T">Type of parameter value to retrieve.</typeparam>
        /// <param name="name">Name of a parameter.</param>
        /// <param name="value">Variable where parameter value will be put.</param>
        /// <returns>Returns <c>true</c> if parameter exists in dictionary. Otherwise, returns <c>false</c>.</returns>
        /// <remarks>
        /// If you're using value types - never pass <c>default</c> or <c>null</c> values here.
        /// If you're using reference types - you can pass default values, but avoid <c>null</c>s if possible
        /// to prevent unexpected behavior.
        /// </remarks>
        bool TryGet<T>(string name, out T value);

        /// <summary>
        /// Retrieves the reference to a parameter by name and returns a default if it doesn't exist.
        /// </summary>
        /// <param name="name">Name of a parameter.</param>
        /// <returns>Returns parameter or default if doesn't exist.</returns>
        IBomParameter Get(string name);

        /// <summary>
        /// Retrieves the parameter value by name and returns a default if it doesn't exist.
        /// Use only value types here
        /// </summary>
        /// <typeparam name="T">Type of parameter value to retrieve.</typeparam>
        /// <param name="name">Name of a parameter.</param>
        /// <param name="defaultValue">Variable where parameter value will be put.</param>
        /// <returns>Returns parameter value if it exists or <paramref name="defaultValue"/> if doesn't.</returns>
        /// <remarks>
        /// If you're using value types - never pass <c>default</c> or <c>null</c> values here.
        /// If you're using reference types - you can pass default values, but avoid <c>null</c>s if possible
        /// to prevent unexpected behavior.
        /// </remarks>
        T Get<T>(string name, T defaultValue = default(T));
        
        /// <summary>
        /// A specialized version of add method that allows to either replace existing parameter or add the new one.
        /// </summary>
        /// <param name="parameter">Reference to parameter.</param>
        void Set(IBomParameter parameter);

        /// <summary>
        /// A specialized version of add method that allows to either set value if parameter exists or add the new one.
        /// </summary>
        /// <typeparam name="T">Value type.</typeparam>
        /// <param name="name">Name of the parameter to replace or create.</param>
        /// <param name="value">Parameter's value.</param>
        /// <param name="source">Parameter's source.</param>
        /// <param name="comparer">Comparer used to compare parameters between variations.</param>
        /// <remarks>Specific parameter implementations like a group can define their own semantics of replacing.</remarks>
        void Set<T>(string name, T value, BomParameterSource source = BomParameterSource.BOM, IComparer<IBomParameter> comparer = null);

        /// <summary>
        /// A specialized version of add method that allows to either set value if parameter exists or add the new one.
        /// </summary>
        /// <typeparam name="T">Value type.</typeparam>
        /// <param name="name">Name of the parameter to replace or create.</param>
        /// <param name="valueFactory">Function to produce the parameter's value.</param>
        /// <param name="source">Parameter's source.</param>
        /// <param name="comparer">Comparer used to compare parameters between variations.</param>
        /// <remarks>Specific parameter implementations like a group can define their own semantics of replacing.</remarks>
        void Set<T>(string name, System.Func<T> valueFactory, BomParameterSource source = BomParameterSource.BOM, IComparer<IBomParameter> comparer = null);

        /// <summary>
        /// A specialized version of add method that allows to check whether newly added parameter would be added or would not.
        /// </summary>
        /// <param name="parameter">Reference to parameter.</param>
        /// <returns>Returns <c>true</c> if parameter was added, otherwise <see langword="false"/></returns>
        bool Add(IBomParameter parameter);

        /// <summary>
        /// A specialized version of add method that allows to check whether newly added parameter would be added or would not.
        /// </summary>
        /// <typeparam name="T">Value type.</typeparam>
        /// <param name="name">Name of the parameter to replace or create.</param>
        /// <param name="value">Parameter's value.</param>
        /// <param name="source">Parameter's source.</param>
        /// <param name="comparer">Comparer used to compare parameter between variations.</param>
        /// <returns>Returns <c>true</c> if parameter was added, otherwise <see langword="false"/></returns>
        bool Add<T>(string name, T value, BomParameterSource source = BomParameterSource.BOM, IComparer<IBomParameter> comparer = null);

        /// <summary>
        /// A specialized version of add method that allows to check whether newly added parameter would be added or would not.
        /// </summary>
        /// <typeparam name="T">Value type.</typeparam>
        /// <param name="name">Name of the parameter to replace or create.</param>
        /// <param name="valueFactory">Function to produce the parameter's value.</param>
        /// <param name="source">Parameter's source.</param>
        /// <param name="comparer">Comparer used to compare parameter between variations.</param>
        /// <returns>Returns <c>true</c> if parameter was added, otherwise <see langword="false"/></returns>
        bool Add<T>(string name, System.Func<T> valueFactory, BomParameterSource source = BomParameterSource.BOM, IComparer<IBomParameter> comparer = null);

        /// <summary>
        /// Adds system parameter, ignoring source. System parameters don't effect change calculation.
        /// </summary>
        /// <typeparam name="T">Value type.</typeparam>
        /// <param name="name">Name of the parameter.</param>
        /// <param name="value">Parameter's value.</param>
        bool AddSystem<T>(string name, T value);

        /// <summary>
        /// Adds system parameter, ignoring source. System parameters don't effect change calculation.
        /// </summary>
        /// <typeparam name="T">Value type.</typeparam>
        /// <param name="name">Name of the parameter.</param>
        /// <param name="valueFactory">Function to produce parameter's value.</param>
        bool AddSystem<T>(string name, System.Func<T> valueFactory);

        /// <summary>
        /// Removes the parameter by its name.
        /// </summary>
        /// <param name="name">Name of the parameter to remove.</param>
        /// <returns>true if such parameter was found and removed. false otherwise.</returns>
        bool Remove(string name);

        /// <summary>
        /// Direct indexable access to all parameter's values.
        /// </summary>
        IIndexableProperty<string, object> Value { get; }

        /// <summary>
        /// Direct indexable access to all string parameter's values.
        /// Always succeeds because parameter's value can be returned as a string, regardless of parameter type.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "Bool")]
        IIndexableProperty<string, string> StrValue { get; }

        /// <summary>
        /// Direct indexable access to all Boolean parameter's values.
        /// Only succeeds if parameter is truly of Boolean type. Otherwise, will throw.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "Bool")]
        IIndexableProperty<string, bool> BoolValue { get; }

        /// <summary>
        /// Direct indexable access to all int parameter's values.
        /// Only succeeds if parameter is truly of int type. Otherwise, will throw.
        /// </summary>
        IIndexableProperty<string, int> IntValue { get; }

        /// <summary>
        /// Direct indexable access to all floating point parameter's values.
        /// Only succeeds if parameter is truly of floating point type. Otherwise, will throw.
        /// </summary>
        IIndexableProperty<string, double> FloatValue { get; }
    }
}
