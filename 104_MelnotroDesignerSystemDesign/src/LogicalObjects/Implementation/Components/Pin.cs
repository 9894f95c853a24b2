/*
 * A pin held by a component, reached from the pin through its container Owner. Assign copies Name,
 * PinId and Number, while ExternalNetName is looked up through GetParameterValue on every read and
 * so needs no copying.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Melnotro.Designer.SystemDesign.LogicalObjects.Helpers;
using Melnotro.Designer.SystemDesign.ResourceCatalogs;

namespace Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Components
{
	public class Pin : ParametrizedObject
	{
		public Pin(int id)
			: base(id)
		{
		}

		public override LogicalObjectKind Kind => LogicalObjectKind.Pin;

		/// <summary>
		/// Null while the pin has no owner; throws InvalidCastException if the owner is not a
		/// Component.
		/// </summary>
		public Component Component => (Component) Owner;

		public string PinId { get; set; }

		public string Name { get; set; }

		public string Number { get; set; }

		public string ExternalNetName => this.GetParameterValue("ExternalNetName", null);

        #region BaseLogicalObject Overrides

        public override void Assign(BaseLogicalObject source, Func<int> getId)
		{
			base.Assign(source, getId);
			var pinSource = (Pin)source;
			Name = pinSource.Name;
			PinId = pinSource.PinId;
			Number = pinSource.Number;
		}

		protected override BaseLogicalObject CreateClone(int id) => new Pin(id);

		#endregion
	}
}
