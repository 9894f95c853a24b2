using System;
using System.Collections.Generic;
using System.Linq;

using Melnotro.BOM.Annotations;


namespace Melnotro.BOM.Options
{
	/// <summary>
	/// Ordered list of name/value pairs that can be read from and written to a parameter list or
	/// text and compared by content.
	/// </summary>
	public abstract class ParameterListOption<T> : NotifyPropertyChanged, IParameterListOption<T>
	{
		protected ParameterListOption() { }

		protected ParameterListOption(IEnumerable<Tuple<string, T>> option)
		{
			this.option = new TupleList<string, T>();
			this.option.Assign(option);
			// A list passed in explicitly never counts as the default, even if it equals the
			// defaults.
			InDefaultState = false;
		}

		private readonly TupleList<string, T> option = new TupleList<string, T>();

		/// <summary>
		/// InDefaultState is set after Set because Set clears it whenever the content changes.
		/// </summary>
		public void SetDefaults()
		{
			Set(GetDefaults());
			InDefaultState = true;
		}

		public bool InDefaultState { get; private set; }

		public IEnumerable<Tuple<string, T>> Defaults => GetDefaults();

		/// <summary>
		/// Sets a given value.
		/// </summary>
		/// <param name="option">The value to set.</param>
		public void Set(IEnumerable<Tuple<string, T>> option)
		{
			// When content is unchanged, nothing is copied, the state flag is kept and no change
			// event fires.
			if (this.IsCollectionChanged(this.option, option))
			{
				this.option.Assign(option);
				InDefaultState = false;
				OnObjectChanged();
			}
		}

		/// <summary>
		/// Sets a given value.
		/// </summary>
		/// <param name="option">The value to set.</param>
		public void Set(IParameterList option) { Set(SelectFromParameters(option)); }

		/// <summary>
		/// The text is parsed with '"' as the quote character, and the result replaces the whole
		/// list.
		/// </summary>
		public void Set(string optionAsString) => Set(ParameterList.FromString(optionAsString, true, '"'));

		public void Set(string optionAsString, char delimiter) =>
			Set(ParameterList.FromString(optionAsString, delimiter, true, '"'));

		public string AsString(bool useQuotes) =>
			ParameterList.FromEnumerable(SelectToParameters(option)).AsString(false, useQuotes, '"', false);

		public string AsString(char delimiter, bool useQuotes) =>
			ParameterList.FromEnumerable(SelectToParameters(option)).AsString(delimiter, false, useQuotes, '"', false);

		#region Enumerable members

		public IEnumerator<Tuple<string, T>> GetEnumerator() => option.GetEnumerator();

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => option.GetEnumerator();

		#endregion

		#region Copyable implementation

		public void Assign(IParameterListOption<T> other) { Set(other); }

		/// <summary>
		/// Copies the content of a given source.
		/// </summary>
		/// <param name="source">The source of the data which are copied.</param>
		public void CopyFrom(IParameterListOption<T> source) { Assign(source); }

		/// <summary>
		/// Copies its content into a given destination.
		/// </summary>
		/// <param name="destination">The destination of the data which are copied.</param>
		public void CopyTo(IParameterListOption<T> destination) =>
			destination.AsCopyable().Assign(this);

		#endregion

		#region Exportable / Importable implementation

		public void ExportTo(IParameterList destination)
		{
			destination.SetParameters(SelectToParameters(option), true);
		}

		public void ImportFrom(IParameterList source)
		{
			Set(SelectFromParameters(source));
		}

		#endregion

		#region Equatable implementation

		protected abstract IEnumerable<Tuple<string, T>> SelectFromParameters(IParameterList parameters);
		protected abstract IEnumerable<KeyValuePair<string, string>> SelectToParameters(IEnumerable<Tuple<string, T>> option);

		/// <summary>
		/// Two options are equal when their pair lists are the same by the collection comparison
		/// used in Set.
		/// </summary>
		bool IEquatable<IParameterListOption<T>>.Equals(IParameterListOption<T> other) => !this.IsCollectionChanged(this, other);

		public override bool Equals(object other) => (this as IEquatable<IParameterListOption<T>>)?.Equals(other as IParameterListOption<T>) ?? false;

		/// <summary>
		/// The hash comes from the quoted text form, so options with equal content give equal
		/// hashes.
		/// </summary>
		public override int GetHashCode() => ToString().GetHashCode();

		#endregion

		/// <summary>
		/// Converts the option to its string representation as a list of name/value pairs,
		/// using quotes where needed: name=value,name="long value", name=" long value "
		/// </summary>
		/// <returns>The string representation of the value of this instance.</returns>
		public override string ToString() => AsString(true);

		protected virtual IEnumerable<Tuple<string, T>> GetDefaults() => Enumerable.Empty<Tuple<string, T>>();
	}
}
