/*
 * A component that can hold pins alongside whatever its base already holds. The typed Pin methods
 * all funnel into the inherited untyped container calls, which keep one list per object kind and
 * set each pin's Owner. Assign and CreateClone together copy Designator and Comment into a fresh
 * Component.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Melnotro.Designer.SystemDesign.Helpers;
using Melnotro.Designer.SystemDesign.LogicalObjects.Interfaces;
using Melnotro.Designer.SystemDesign.ResourceCatalogs;

namespace Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Components
{
	public class Component : ParametrizedObject, IContainer<Pin>
	{
		public Component(int id)
			: base(id)
		{
		}

		public override LogicalObjectKind Kind => LogicalObjectKind.Component;

		public string Designator { get; set; }

		public string Comment { get; set; }

		protected override bool IsItemKindSupported(LogicalObjectKind kind)
		{
			// Adds Pin to the kinds the base accepts; the inherited AddItem throws
			// NotSupportedException for any kind for which this returns false.
			return base.IsItemKindSupported(kind) || kind.InSet(LogicalObjectKind.Pin);
		}

	    #region IContainer<Pin>

	    public void AddItem(Pin item)
	    {
	        // The cast selects the untyped base overload; without it the call would bind back to
	        // this method and recurse without end.
	        AddItem((BaseLogicalObject)item);
	    }

	    public void RemoveItem(Pin item)
	    {
	        RemoveItem((BaseLogicalObject)item);
	    }

	    public void AddRange(IEnumerable<Pin> items)
	    {
	        items.Foreach((x) => AddItem(x));
	    }

	    public IEnumerable<Pin> Pins => GetItems(LogicalObjectKind.Pin).Cast<Pin>();

	    IEnumerable<Pin> IContainer<Pin>.Items => Pins;

	    // For internal use

	    public int PinCount => ItemCount(LogicalObjectKind.Pin);

	    public Pin GetPin(int index) => (Pin)GetItem(LogicalObjectKind.Pin, index);

	    #endregion

	    #region BaseLogicalObject Overrides

	    public override void Assign(BaseLogicalObject source, Func<int> getId)
		{
			base.Assign(source, getId);
			Component c = (Component) source;
			Designator = c.Designator;
			Comment = c.Comment;

		}

		protected override BaseLogicalObject CreateClone(int id) => new Component(id);

		#endregion
	}
}
