using System;
using System.Collections.Generic;
using System.Linq;

namespace Melnotro.BOM.Options
{
    /// <summary>
    /// Class GroupParametersOption with parameters parameterlistoption bomgrouopparameterstate
    /// </summary>
    /// <example>
    /// This fragment illustrates how to use the <c>GroupParametersOption</c> class:
    /// <code>
    /// void TestMethod()
    /// {
    ///    var bomgroupparameters = new GroupParametersOption();
    /// }
    /// </code>
    /// </example>
    public sealed class GroupParametersOption : ParameterListOption<BomGroupParameterState>, IBomGroupParametersOption, ICopyable<IBomGroupParametersOption>
    {
        /// <summary>
        /// TupleList for string and  struct objects
        /// </summary>
        /// <param name="string">string value in TupleList</param>
        /// <param name="struct">struct value in TupleList</param>
        private static readonly TupleList<string, BomGroupParameterState> defaults = new TupleList<string, BomGroupParameterState>
        {
            {"Comment", BomGroupParameterState.Checked},
            {"Description", BomGroupParameterState.Checked},
            {"Value", BomGroupParameterState.Checked},
            {"Footprint", BomGroupParameterState.Unchecked},
        };

        /// <summary>
        /// Intialize the  GroupParametersOption 
        /// </summary>
        public GroupParametersOption() => this.SetDefaults();

        /// <summary>
        /// Construtor GroupParametersOption with options
        /// </summary>
        /// <param name="option">options of multiple string in list </param>
        public GroupParametersOption(IEnumerable<Tuple<string, BomGroupParameterState>> option)
            : base(option)
        {
        }

        /// <summary>
        /// Gets the values of the GroupParameters to selected state
        /// </summary>
        public static IBomGroupParametersOption Default => new GroupParametersOption();

        /// <summary>
        /// Gets the list of ParameterItems to Check
        /// </summary>
        public IEnumerable<string> CheckParameterNames => from p in this where p.Item2 == BomGroupParameterState.Checked select p.Item1;

        /// <summary>
        /// Sets the parameter values with specified other
        /// </summary>
        /// <param name="other">IbomgroupparameterOption value</param>
        public void Assign(IBomGroupParametersOption other) => this.Set(other);

        /// <summary>
        /// To copy values 
        /// </summary>
        /// <param name="source">GroupParameterOption object</param>
        public void CopyFrom(IBomGroupParametersOption source) => this.Assign(source);

        /// <summary>
        /// To copy values to destination
        /// </summary>
        /// <param name="destination">GroupParameterOption object</param>
        public void CopyTo(IBomGroupParametersOption destination) => destination.AsCopyable().Assign(this);

        /// <summary>
        /// Gets the default values of GroupParameter options
        /// </summary>
        /// <returns>TupleList of string nad state</returns>
        protected override IEnumerable<Tuple<string, BomGroupParameterState>> GetDefaults() => defaults;

        /// <summary>
        /// To Select from Parameters and enable the respective checkboxes
        /// </summary>
        /// <param name="parameters">List has to be selected</param>
        /// <returns>return all the selected parameters into a list</returns>
        protected override IEnumerable<Tuple<string, BomGroupParameterState>> SelectFromParameters(IParameterList parameters) => parameters.Select(p => Tuple.Create(p.Key, p.Value.ToEnum(BomGroupParameterState.Checked)));

        /// <summary>
        /// To convert the options into parameters
        /// </summary>
        /// <param name="option">Tuple enumerable of options</param>
        /// <returns>return all the selected parameters into a list</returns>
        protected override IEnumerable<KeyValuePair<string, string>> SelectToParameters(IEnumerable<Tuple<string, BomGroupParameterState>> option) => option.Select(item => new KeyValuePair<string, string>(item.Item1, ((int)item.Item2).ToString()));
    }
}
