using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using static MELMELIA.Common.Guard;
using MELMELIA.Common;
using MELMELIA.Errors;

namespace MELMELIA.NetClasses
{
	/// <summary>
	///     Defines the capabiliities of one cell (boundary-scan register element).
	/// </summary>
	public class NCCell : IErrorAndWarningObservable
	{
		/// <summary>
		///     Create a new cell.
		/// </summary>
		public NCCell()
		{
		}

		/// <summary>
		///     Add a pin that this cell controls
		/// </summary>
		/// <param name="pinNum">The pin number to control.</param>
		public void AddControlledPin(string pinNum)
		{
			// Component must be set first; a pin number not found on the component is ignored.
			var pin = Component.Pins[pinNum];
			if (pin != null) {
				m_controlledPins.Add(pin);
			}
		}

		/// <summary>
		///     Remove a pin that this cell controls
		/// </summary>
		/// <param name="pin">The pin that we control</param>
		public void RemoveControlledPin(NCPin pin)
		{
			m_controlledPins.Remove(pin);
		}

		/// <summary>
		///     Clear all the pins that this cell controls
		/// </summary>
		public void ClearControlledPins()
		{
			m_controlledPins.Clear();
		}

		/// <summary>
		///     Perform the common-control check.
		/// </summary>
		public void DoCheck()
		{
			// Despite its name, cpControlsHigh is set by a constant provider driving either High
			// or Low; cpDoesntControl is set by one left as Input.
			bool cpControlsHigh = false;
			bool cpDoesntControl = false;
			Warning warning = null;

			if (m_controlledPins.Count > 0) {
				foreach (NCPin pin in ControlledPins) {
					// Each controlled pin is assumed to be on a net.
					foreach (ConstantProviderBase quirk in pin.Net.ConstantProviders) {
						if (quirk.ConstantValue == Common.DriveValue.Input) {
							cpDoesntControl = true;
						} else if (quirk.ConstantValue == Common.DriveValue.High || quirk.ConstantValue == Common.DriveValue.Low) {
							cpControlsHigh = true;
						}
					}
				}

				// A conflict needs both kinds among the nets of this cell's controlled pins;
				// otherwise warning stays null.
				if (cpDoesntControl && cpControlsHigh) {
					warning = new Warning(WarningId.CommonControlConflict);
					foreach (NCPin pin in ControlledPins) {
						// The details list the constant providers of every controlled pin, not
						// only the conflicting ones.
						foreach (string line in pin.Net.FormattedConstantProviders(pin.DisplayName)) {
							warning.AddDetail(new ErrorDetail(line));
						}
					}
				}
				
				// Assigning null clears an earlier warning. With no controlled pins this block is
				// skipped and the previous warning is kept.
				m_warning.Value = warning;
			}
		}

		/// <inheritdoc/>
		public bool Attach(IErrorAndWarningObserver observer)
		{
			// Observers receive this cell's warnings only through m_warning.
			return m_warning.Attach(observer);
		}

		/// <summary>
		///     Whether we control >1 pin
		/// </summary>
		public bool IsCommonControl => m_controlledPins.Count > 1;

		#region Properties

		/// <summary>
		///     Get or set the component to which this cell belongs
		/// </summary>
		public NCComponent Component { get; set; }

		/// <summary>
		///     Get or set the function of this cell
		/// </summary>
		/// <remarks>Input, output 2 or 3 state, control, bidir, internal or ObserveOnly</remarks>
		public NCCellFunction Function { get; set; }

		/// <summary>
		///     Get or set whether this cell has been merged with another cell
		/// </summary>
		public bool Merged { get; set; }

		/// <summary>
		///     Get or set the name of the cell type.
		/// </summary>
		public string CellTypeName { get; set; }

		/// <summary>
		///     Get or set the safe value of this cell.
		/// </summary>
		public SafeValue SafeValue { get; set; }

		/// <summary>
		///     Get or set the index in the chain (basically sets the order at which we control).
		/// </summary>
		public int Index { get; set; }

		/// <summary>
		///     Gets the pins that are controlled by this register.
		/// </summary>
		public ICollection<NCPin> ControlledPins => m_controlledPins.AsReadOnly();
		#endregion

		#region Member variables

		private readonly WarningContainer m_warning = new WarningContainer(null);
		private readonly PinList m_controlledPins = new PinList();
		#endregion
	}

	/// <summary>
	///     Extension methods for NCCellContext.
	/// </summary>
	public static class NCCellContextExtensions
	{
		/// <summary>
		///     For converting an NCCellContext into a string suitable for BSDL file.
		/// </summary>
		/// <param name="context">The context to convert to string.</param>
		/// <returns>The NCCellContext as represented in the BSDL file.</returns>
		public static string BsdlDescription(this NCCellContext context)
		{
			return EnumStringAttribute.ToString(context);
		}
	}

	/// <summary>
	///     Extension methods for NCCellDatasource.
	/// </summary>
	public static class NCCellDatasourceExtensions
	{
		/// <summary>
		///     For converting an NCCellDatasource into a string suitable for BSDL file
		/// </summary>
		/// <param name="source">The NCCellDatasource to convert to a string.</param>
		/// <returns>The NCCellDatasource as represented directly in the BSDL file.</returns>
		public static string BsdlDescription(this NCCellDatasource source)
		{
			return EnumStringAttribute.ToString(source);
		}
	}

	/// <summary>
	///     Extension methods for NCCellDisableResult.
	/// </summary>
	public static class NCCellDisableResultExtensions
	{
		/// <summary>
		///     For converting an NCCellDisableResult into a string suitable for BSDL file.
		/// </summary>
		/// <param name="value">The value we pass in.</param>
		/// <returns>The NCCellDisableResult as how it's directly represented in the BSDL file.</returns>
		public static string BsdlDescription(this NCCellDisableResult value)
		{
			return EnumStringAttribute.ToString(value);
		}
	}

	/// <summary>
	///     Extension methods for NCCellFunction.
	/// </summary>
	public static class NCCellFunctionExtensions
	{
		/// <summary>
		///     Convert a cell function to a string suitable for display.
		/// </summary>
		/// <param name="function">The cell function to convert to string</param>
		/// <returns>The display string of the cell function.</returns>
		public static string DisplayString(this NCCellFunction function)
		{
			return EnumStringAttribute.ToString(function);
		}
	}

	/// <summary>
	///     Extension methods for NCCellInstr.
	/// </summary>
	public static class NCCellInstrExtensions
	{
		/// <summary>
		///     For converting an NCCellInstr into a string suitable for BSDL file
		/// </summary>
		/// <param name="instr">The NCCellInstr to convert to a string.</param>
		/// <returns>The NCCellInstr as represented in the BSDL file.</returns>
		public static string BsdlDescription(this NCCellInstr instr)
		{
			return EnumStringAttribute.ToString(instr);
		}
	}
}
