using System;
using System.Collections.Generic;
using System.Linq;

namespace Melnotro.BOM.Options
{
    /// <summary>
    /// Class GroupOrderOption with parameters parameterlistoption bool
    /// </summary>
    /// <example>
    /// This fragment illustrates how to use the <c>GroupOrderOption</c> class:
    /// <code>
    /// void TestMethod()
    /// {
    ///    var bomvisibleorder = new GroupOrderOption();
    /// }
    /// </code>
    /// </example>
    public sealed class GroupOrderOption : ParameterListOption<bool>, IBomGroupOrderOption, ICopyable<IBomGroupOrderOption>
    {
        /// <summary>
        /// Intialize the  GroupOrderOption 
        /// </summary>
        public GroupOrderOption() => this.SetDefaults();

        /// <summary>
        /// Construtor GroupOrderOption with options
        /// </summary>
        /// <param name="option">options of multiple string in list </param>
        public GroupOrderOption(IEnumerable<Tuple<string, bool>> option)
            : base(option)
        {
        }

        /// <summary>
        /// Gets the list of ParameterItems
        /// </summary>
        public IEnumerable<string> ParameterNames => from p in this where p.Item2 select p.Item1;

        /// <summary>
        /// Sets the value of Parameters from options with the values(string) in the rows
        /// </summary>
        /// <param name="parameterNames">values in the rows as string</param>
        public void Set(IEnumerable<string> parameterNames)
            => this.Set(parameterNames?.Select(name => Tuple.Create(name, true)));

        /// <summary>
        /// Sets the parameter values with specified other
        /// </summary>
        /// <param name="other">IbomgrouporderOption value</param>
        public void Assign(IBomGroupOrderOption other) => this.Set(other);

        /// <summary>
        /// To copy values 
        /// </summary>
        /// <param name="source">IBomGroupOrderOption object</param>
        public void CopyFrom(IBomGroupOrderOption source) => this.Assign(source);

        /// <summary>
        /// To copy values to destination
        /// </summary>
        /// <param name="destination">IBomGroupOrderOption object</param>
        public void CopyTo(IBomGroupOrderOption destination) => destination.AsCopyable().Assign(this);

        /// <summary>
        /// Converts the parameters into tuples of name and state
        /// </summary>
        /// <param name="parameters">Parameter list to convert</param>
        /// <returns>To Return value in enumerable Tuple</returns>
        protected override IEnumerable<Tuple<string, bool>> SelectFromParameters(IParameterList parameters) => parameters.Select(p => Tuple.Create(p.Key, p.Value.Equals(bool.TrueString, StringComparison.OrdinalIgnoreCase)));

        /// <summary>
        /// To convert the options into parameters
        /// </summary>
        /// <param name="option">Tuple enumerable of options</param>
        /// <returns>return all the selected parameters into a list</returns>
        protected override IEnumerable<KeyValuePair<string, string>> SelectToParameters(IEnumerable<Tuple<string, bool>> option) => option.Select(item => new KeyValuePair<string, string>(item.Item1, item.Item2 ? bool.TrueString : bool.FalseString));
    }
}
