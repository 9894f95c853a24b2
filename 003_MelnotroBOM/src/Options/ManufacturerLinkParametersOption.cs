using System;
using System.Collections.Generic;

using Melnotro.BOM.Annotations;


namespace Melnotro.BOM.Options
{
	/// <summary>
	/// Option holding name/value string pairs; the default constructor starts it from GetDefaults,
	/// which this class does not override, so it starts empty and marked as in default state.
	/// </summary>
	public sealed class ManufacturerLinkParametersOption : StringParameterListOption, IManufacturerLinkParametersOption
	{
		public ManufacturerLinkParametersOption() { SetDefaults(); }

		/// <summary>
		/// Taking an explicit list marks the option as not in default state, even when the list is
		/// empty.
		/// </summary>
		public ManufacturerLinkParametersOption(IEnumerable<Tuple<string, string>> option)
			: base(option) { }

		public void Assign(IManufacturerLinkParametersOption other) { Set(other); }

		/// <summary>
		/// Copies the content of a given source.
		/// </summary>
		/// <param name="source">The source of the data which are copied.</param>
		public void CopyFrom(IManufacturerLinkParametersOption source) { Assign(source); }

		/// <summary>
		/// Copies its content into a given destination.
		/// </summary>
		/// <param name="destination">The destination of the data which are copied.</param>
		public void CopyTo(IManufacturerLinkParametersOption destination) { destination.AsCopyable().Assign(this); }
	}
}
