using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;


namespace Melnotro.BOM.Options
{
	/// <summary>
	/// Sort options keyed by column name; the text form writes "Up" or "Down" for the direction.
	/// </summary>
	public sealed class SortOrderOption : ParameterListOption<ListSortDirection>, IBomSortOrderOption
	{
		private static readonly TupleList<string, ListSortDirection> defaults =
			new TupleList<string, ListSortDirection>
			{
				{ "Description", ListSortDirection.Ascending },
				{ "Designator", ListSortDirection.Ascending },
			};

		/// <summary>
		/// Gives an empty sort order that is not marked as default, unlike the parameterless
		/// constructor.
		/// </summary>
		public static SortOrderOption CreateEmpty() => new SortOrderOption(Enumerable.Empty<Tuple<string, ListSortDirection>>());


		public SortOrderOption() { SetDefaults(); }

		public SortOrderOption(IEnumerable<Tuple<string, ListSortDirection>> option) : base(option) { }

		public void Assign(IBomSortOrderOption other) { Set(other); }

		/// <summary>
		/// Copies the content of a given source.
		/// </summary>
		/// <param name="source">The source of the data which are copied.</param>
		public void CopyFrom(IBomSortOrderOption source) { Assign(source); }

		/// <summary>
		/// Copies its content into a given destination.
		/// </summary>
		/// <param name="destination">The destination of the data which are copied.</param>
		public void CopyTo(IBomSortOrderOption destination) { destination.AsCopyable().Assign(this); }

		protected override IEnumerable<Tuple<string, ListSortDirection>> GetDefaults() => defaults;

		/// <summary>
		/// Selects the name/value pairs of its option from a given list of parameters.
		/// </summary>
		/// <param name="parameters">The parameters to select from.</param>
		/// <returns>The option name/value pairs.</returns>
		protected override IEnumerable<Tuple<string, ListSortDirection>> SelectFromParameters(IParameterList parameters) =>
			parameters.Select(p =>
			{
				// Only "Up", in any case, reads as ascending; "Down", an empty value or any other
				// text reads as descending.
				var listSortDirection = p.Value.Equals("Up", StringComparison.OrdinalIgnoreCase)
					                        ? ListSortDirection.Ascending
					                        : ListSortDirection.Descending;
				return Tuple.Create(p.Key, listSortDirection);
			});

		/// <summary>
		/// Selects option's name/value pairs to a set of parameters.
		/// </summary>
		/// <param name="option">The option name/value pairs.</param>
		/// <returns>The parameters.</returns>
		protected override IEnumerable<KeyValuePair<string, string>> SelectToParameters(
			IEnumerable<Tuple<string, ListSortDirection>> option) => option.Select(item =>
			{
				return new KeyValuePair<string, string>(item.Item1,
				                                        item.Item2 == ListSortDirection.Ascending
					                                        ? "Up"
					                                        : "Down");
			});
	}
}
