using System;
using System.Collections.Generic;
using System.Linq;


namespace Melnotro.BOM.Options
{
	/// <summary>
	/// Base for options whose values are plain strings, so parameters map across unchanged in both
	/// directions.
	/// </summary>
	public abstract class StringParameterListOption : ParameterListOption<string>
	{
		protected StringParameterListOption() { }

		protected StringParameterListOption(IEnumerable<Tuple<string, string>> option) : base(option) { }

		/// <summary>
		/// Selects the name/value pairs of its option from a given list of parameters.
		/// </summary>
		/// <param name="parameters">The parameters to select from.</param>
		/// <returns>The option name/value pairs.</returns>
		protected override IEnumerable<Tuple<string, string>> SelectFromParameters(IParameterList parameters) =>
			parameters.Select(p => Tuple.Create(p.Key, p.Value));

		/// <summary>
		/// Selects option's name/value pairs to a set of parameters.
		/// </summary>
		/// <param name="option">The option name/value pairs.</param>
		/// <returns>The parameters.</returns>
		protected override IEnumerable<KeyValuePair<string, string>> SelectToParameters(
			IEnumerable<Tuple<string, string>> option) => option.Select(item => new KeyValuePair<string, string>(item.Item1, item.Item2));
	}
}
