/*
 * Wraps one host connection as a designer pin, identified by component refdes and pin number;
 * ToString gives, for example, "U1.5".
 */
using System;
using ViewDraw;
using MELMELIA.DesignerPlugins.Common.BusinessLayer.NetClasses;

namespace MELMELIA.DesignerPlugins.DxDesigner.BusinessLayer.NetClasses
{
	public class DxDesignerPin : IDesignerPin
	{
		private readonly IVdConnection m_cnxn;

		public DxDesignerPin(IVdConnection cnxn)
		{
			if (string.IsNullOrWhiteSpace(cnxn.CompPin?.Number) || string.IsNullOrWhiteSpace(cnxn.CompPin?.Component?.Refdes))
			{
				throw new ArgumentException("Cannot create a pin from this connection.");
			}

			m_cnxn = cnxn;
		}

		public string Number => m_cnxn.CompPin.Number;
		/// <summary>
		/// Builds a new DxDesignerNet on each access, which throws ArgumentException if the
		/// connected net has no signal name.
		/// </summary>
		public IDesignerNet Net => new DxDesignerNet(m_cnxn.Net);
		public string ComponentReference => m_cnxn.CompPin.Component.Refdes;

		public override string ToString()
		{
			return ComponentReference + "." + Number;
		}
	}
}
