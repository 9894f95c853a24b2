using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items;
using Melnotro.Designer.SystemDesign.UI.InteractiveProperties;
using Melnotro.Designer.SystemDesign.UI.InteractiveProperties.Messages;
using Melnotro.Infrastructure.Interfaces;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Behaviours
{
	public class InvalidateBehaviour : BehaviourBase
	{
		/// <summary>
		///     Behavior выполняет инвалидацию объекта директивы.
		/// </summary>
		/// <param name="documentContext"> Контекст в котором исполняется поведение. </param>
		public InvalidateBehaviour(IDocumentContext documentContext)
		{
			this.documentContext = documentContext;
		}


		readonly IDocumentContext documentContext;


		/// <summary>
		///     Вызывает перезапись списка свойств и иерархии директив.
		/// </summary>
		public void InvalidateProperties()
		{
			// With no context nothing is sent and the property list stays as it was.
			documentContext?.SendMessage(new DrawingPrimitiveChangedMessage());
		}


		/// <summary>
		///     Вызывает перерисовку элемента визуализации директивы.
		/// </summary>
		/// <param name="invalidateType">  Тип перерисовки. </param>
		public void Invalidate(InvalidateType invalidateType, DrawingDocumentItemType? itemsType)
		{
			// Target redraws just this item, TargetPage the whole page, TargetPageCollision only
			// the page's collision data; any other value redraws children.
			if (invalidateType == InvalidateType.Target)
			{
				Container.InvalidateVisual();
			}
			else if (invalidateType == InvalidateType.TargetPage)
			{
				Container.Page.InvalidateVisual();
			}
			else if(invalidateType == InvalidateType.TargetPageCollision)
			{
				Container.Page.InvalidateCollision();
			}
			else
			{
				// Only item hosts have children; other containers return here and the property
				// refresh is skipped.
				if (!(Container is ItemsHostDrawingDocumentItem item))
					return;

				// With no item type given, all children are redrawn.
				if (itemsType.HasValue)
					item.InvalidateChildren(itemsType.Value);
				else
					item.InvalidateChildren();
			}

			// Runs after every handled kind so the property list matches the new state.
			InvalidateProperties();
		}
	}
}
