using System;
using System.Collections.Generic;

namespace Melnotro.BOM
{
    /// <summary>
    /// Name/value parameter store; names are case-insensitive per the indexer contract.
    /// </summary>
    public interface IParameterList : IEnumerable<KeyValuePair<string, string>>
    {
        /// <summary>Get/set a (case insensitive) parameter value.</summary>
        string this[string name] { get; set; }

        /// <summary>Get the collection of parameter names.</summary>
        IEnumerable<string> Names { get; }

        /// <summary>Number of parameters contained by this model.</summary>
        int Count { get; }

        /// <summary>Check if there are any parameters on the collection.</summary>
        /// <param name="name">Parameter name.</param>
        /// <returns>True if there is a parameter with the given name.</returns>
        bool Contains(string name);

        /// <summary>Try to get parameter value.</summary>
        /// <param name="name">Parameter name.</param>
        /// <param name="value">Parameter value.</param>
        /// <returns>True if the parameter was found and returned in the <paramref name="value" /> parameter.</returns>
        bool TryGet(string name, out string value);
        /// <summary>Try to get typed parameter value.</summary>
        /// <param name="name">Parameter name.</param>
        /// <param name="value">Parameter value.</param>
        /// <returns>True if the parameter was found and returned in the <paramref name="value" /> parameter.</returns>
        /// <typeparam name="T">Data type to convert value to.</typeparam>
        bool TryGet<T>(string name, out T value);
        /// <summary>Try to get nullable parameter value.</summary>
        /// <param name="name">Parameter name.</param>
        /// <param name="value">Parameter value.</param>
        /// <returns>True if the parameter was found and returned in the <paramref name="value" /> parameter.</returns>
        /// <remarks>If false is returned, <paramref name="value" /> contains <c>null</c>.</remarks>
        /// <typeparam name="T">Data type to convert nullable value to.</typeparam>
        bool TryGet<T>(string name, out T? value) where T : struct;

        /// <summary>Get parameter value.</summary>
        /// <param name="name">Parameter name.</param>
        /// <param name="defaultValue">Value to use if the parameter doesn't exist.</param>
        /// <remarks>Returns <paramref name="defaultValue" /> if the parameter doesn't exist.</remarks>
        /// <returns>Parameter value, or <paramref name="defaultValue" /> if the parameter doesn't exist.</returns>
        string Get(string name, string defaultValue = "");
        /// <summary>Get strongly typed parameter value.</summary>
        /// <param name="name">Parameter name.</param>
        /// <param name="defaultValue">Value to use if the parameter doesn't exist.</param>
        /// <remarks>Returns <paramref name="defaultValue" /> if the parameter doesn't exist.</remarks>
        /// <returns>Parameter value, or <paramref name="defaultValue" /> if the parameter doesn't exist.</returns>
        T Get<T>(string name, T defaultValue = default);
        /// <summary>Get strongly typed nullable parameter value.</summary>
        /// <param name="name">Parameter name.</param>
        /// <param name="defaultValue">Value to use if the parameter doesn't exist.</param>
        /// <remarks>Returns <paramref name="defaultValue" /> or <c>null</c> if the parameter doesn't exist.</remarks>
        /// <returns>Parameter value.</returns>
        T? GetNullable<T>(string name, T? defaultValue = default) where T : struct;

        /// <summary>Set parameter value.</summary>
        /// <param name="name">Parameter name.</param>
        /// <param name="value">Value to set.</param>
        void Set(string name, string value);
        /// <summary>Set typed value of a parameter.</summary>
        /// <param name="name">Parameter name.</param>
        /// <param name="value">Value to set, or <c>null</c> to remove parameter from the collection.</param>
        void Set<T>(string name, T value);
        /// <summary>Set nullable typed value of a parameter.</summary>
        /// <param name="name">Parameter name.</param>
        /// <param name="value">Value to set, or <c>null</c> to remove parameter from the collection.</param>
        void Set<T>(string name, T? value) where T : struct;

        // Add parameter (or replace if it exists)
        bool Add(string name, string value);
        /// <summary>
        /// Add replaces an existing value; the bool result is defined by the implementation.
        /// </summary>
        bool Add<T>(string name, T value);
        bool Add<T>(string name, T? value) where T : struct;

        /// <summary>
        /// Removes one parameter; the result tells whether anything was removed.
        /// </summary>
        bool Remove(string name);

        /// <summary>
        /// Empties the list; SetParameters does the same first unless clear is false.
        /// </summary>
        void Clear();

        // Convenience mehods
        /// <summary>Update parameters from a line of ParameterName=ParameterValue pairs.</summary>
        /// <param name="parameters">Parameters, or null if you want to remove all parameters.</param>
        /// <param name="useQuotes">Are there quoted parameter values in the pairs?</param>
        /// <param name="quoteChar">Character used to quote parameter values.</param>
        /// <param name="clear">Clear the existing parameters. Pass false when you want to apply delta update.</param>
        void SetParameters(string parameters, bool useQuotes = true, char quoteChar = '"', bool clear = true);
        /// <summary>Update parameters from a line of ParameterName=ParameterValue pairs.</summary>
        /// <param name="parameters">Parameters, or null if you want to remove all parameters.</param>
        /// <param name="delimiter">Character that separates the ParameterName=ParameterValue pairs.</param>
        /// <param name="useQuotes">Are there quoted parameter values in the pairs?</param>
        /// <param name="quoteChar">Character used to quote parameter values.</param>
        /// <param name="clear">Clear the existing parameters. Pass false when you want to apply delta update.</param>
        void SetParameters(string parameters, char delimiter, bool useQuotes = true, char quoteChar = '"', bool clear = true);
        /// <summary>Update parameters from a line of ParameterName=ParameterValue pairs.</summary>
        /// <param name="parameters">Parameters, or null if you want to remove all parameters.</param>
        /// <param name="delimiters">Characters that can separate the ParameterName=ParameterValue pairs.</param>
        /// <param name="useQuotes">Are there quoted parameter values in the pairs?</param>
        /// <param name="quoteChar">Character used to quote parameter values.</param>
        /// <param name="clear">Clear the existing parameters. Pass false when you want to apply delta update.</param>
        void SetParameters(string parameters, char[] delimiters, bool useQuotes = true, char quoteChar = '"', bool clear = true);
        /// <summary>Update parameters from a collection of strongly typed ParameterName-ParameterValue pairs.</summary>
        /// <param name="nameValues">ParameterName,ParameterValue sequence, where each pair equals one parameter.</param>
        /// <param name="clear">Clear the existing parameters. Pass false when you want to apply delta update.</param>
        void SetParameters(IEnumerable<string> nameValues, bool clear = true);
        /// <summary>Update parameters from KeyValuePairs</summary>
        /// <param name="nameValuePairs">KeyValuePairs enumeration.</param>
        /// <param name="clear">Clear the existing parameters. Pass false when you want to apply delta update.</param>
        void SetParameters(IEnumerable<KeyValuePair<string, string>> nameValuePairs, bool clear = true);

        /// <summary>Convert all stored parameters to a single string with ParameterName=ParameterValue pairs</summary>
        /// <param name="nameToUpper">Title case or upper cased parameter names.</param>
        /// <param name="useQuotes">Quote the parameter values?</param>
        /// <param name="quoteChar">Character use to quote the parameter values.</param>
        /// <param name="quoteSpace">Also quote the pair if a space character is present between name and value?</param>
        /// <returns>String with parameters dumped out.</returns>
        string AsString(bool nameToUpper = false, bool useQuotes = true, char quoteChar = '"', bool quoteSpace = false);
        /// <summary>Convert all stored parameters to a single string with ParameterName=ParameterValue pairs</summary>
        /// <param name="delimiter">Character to separate the parameters.</param>
        /// <param name="nameToUpper">Title case or upper cased parameter names.</param>
        /// <param name="useQuotes">Quote the parameter values?</param>
        /// <param name="quoteChar">Character use to quote the parameter values.</param>
        /// <param name="quoteSpace">Also quote the pair if a space character is present between name and value?</param>
        /// <returns>String with parameters dumped out.</returns>
        string AsString(char delimiter, bool nameToUpper = false, bool useQuotes = true, char quoteChar = '"', bool quoteSpace = false);
    }
}
