using System;
using System.Collections.Generic;
using System.Linq;


namespace Melnotro.BOM.Options
{
	/// <summary>
	/// Column options keyed by column name with an integer value each; the defaults give six
	/// columns in a fixed order.
	/// </summary>
	public sealed class VisibleOrderOption : ParameterListOption<int>, IBomVisibleOrderOption
	{
		/// <summary>
		/// Order in this list is kept, so the defaults list columns from ItemType through Quantity
		/// as written.
		/// </summary>
		private static readonly TupleList<string, int> defaults = new TupleList<string, int>
		{
			{ "ItemType", 100 },
			{ "DesignItemId", 200 },
			{ "Description", 300 },
			{ "Designator", 500 },
			{ "Comment", 200 },
			{ "Quantity", 70 },
		};


		public VisibleOrderOption() { SetDefaults(); }

		public VisibleOrderOption(IEnumerable<Tuple<string, int>> option) : base(option) { }

		public void Assign(IBomVisibleOrderOption other) { Set(other); }

		/// <summary>
		/// Copies the content of a given source.
		/// </summary>
		/// <param name="source">The source of the data which are copied.</param>
		public void CopyFrom(IBomVisibleOrderOption source) { Assign(source); }

		/// <summary>
		/// Copies its content into a given destination.
		/// </summary>
		/// <param name="destination">The destination of the data which are copied.</param>
		public void CopyTo(IBomVisibleOrderOption destination) { destination.AsCopyable().Assign(this); }

		protected override IEnumerable<Tuple<string, int>> GetDefaults() => defaults;

		/// <summary>
		/// Selects the name/value pairs of its option from a given list of parameters.
		/// </summary>
		/// <param name="parameters">The parameters to select from.</param>
		/// <returns>The option name/value pairs.</returns>
		protected override IEnumerable<Tuple<string, int>> SelectFromParameters(IParameterList parameters) =>
			parameters.Select(p =>
			{
				int value;

				// A value that is not a whole number is stored as -1 rather than failing; "abc"
				// and "" both give -1.
				if (!int.TryParse(p.Value, out value))
					value = -1;

				return Tuple.Create(p.Key, value);
			});

		/// <summary>
		/// Selects option's name/value pairs to a set of parameters.
		/// </summary>
		/// <param name="option">The option name/value pairs.</param>
		/// <returns>The parameters.</returns>
		protected override IEnumerable<KeyValuePair<string, string>>
			SelectToParameters(IEnumerable<Tuple<string, int>> option) =>
			option.Select(item =>
			                  new KeyValuePair<string, string>(item.Item1, item.Item2.ToString()));
	}
}
