/*
 * Stores a predicate that maps two DrawingDocumentItem values and a bool to a
 * GroupSelectionResult. It is given once to the constructor and cannot be set from outside.
 */
using System;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Behaviours
{
	public class GroupSelectionBehavior : BehaviourBase
	{
		public Func<DrawingDocumentItem, DrawingDocumentItem, bool, GroupSelectionResult> IsSelectionGroupPredicate { get; private set; }


		public GroupSelectionBehavior(
			Func<DrawingDocumentItem, DrawingDocumentItem, bool, GroupSelectionResult> isSelectionGroupPredicate)
		{
			IsSelectionGroupPredicate = isSelectionGroupPredicate;
		}
	}
}
