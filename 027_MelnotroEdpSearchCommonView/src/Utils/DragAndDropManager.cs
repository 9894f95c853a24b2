/*
 * Base for dragging list items. MouseLeftDownCommand, bound to a mouse-down event with a
 * CommandParameter, records the clicked item and press point and hooks move and up handlers on the
 * input element. Once the pointer passes the system drag threshold while still pressed, the
 * derived class's StartDragAndDrop receives the item. Initialize must run first, and only its
 * first call takes effect.
 */
using System;
using System.Windows;
using System.Windows.Input;
using Melnotro.Controls.Wpf;

namespace Melnotro.Edp.Search.Common.View.Utils
{
	public abstract class DragAndDropManager<T> where T : class
	{
		private bool isInitialized;
		private UIElement inputElement;
		private bool isMouseDown;
		private Point mouseDownPoint;
		private T selectedItem;

		protected DragAndDropManager()
		{
			MouseLeftDownCommand = new RelayCommand<object>(MouseLeftDown);
		}

		public ICommand MouseLeftDownCommand { get; }

		public void Initialize(UIElement inputElement)
		{
			if (isInitialized)
			{
				return;
			}

			this.inputElement = inputElement;
			isInitialized = true;
		}

		protected abstract void StartDragAndDrop(T item);

		private void MouseLeftDown(object obj)
		{
			if (!isInitialized)
			{
				return;
			}

			// Only a single click on an element whose data context is a T arms a drag; double
			// clicks and other contexts are ignored.
			if (obj is CommandParameter parameter
				&& parameter.EventArgs is MouseButtonEventArgs args
				&& args.ClickCount == 1
				&& parameter.DataContext is T item)
			{
				selectedItem = item;
				isMouseDown = true;
				mouseDownPoint = args.GetPosition(inputElement);
				Mouse.AddMouseMoveHandler(inputElement, MouseMove);
				Mouse.AddMouseUpHandler(inputElement, MouseUp);
			}
		}

		private void MouseMove(object sender, MouseEventArgs mouseEventArgs)
		{
			// If the button was released where no MouseUp reached the input element, the next move
			// sees it unpressed and disarms.
			if (isMouseDown && mouseEventArgs.LeftButton != MouseButtonState.Pressed)
			{
				isMouseDown = false;
			}

			if (!isMouseDown)
			{
				return;
			}

			if (IsDragDistanceReached(mouseEventArgs.GetPosition(inputElement)))
			{
				// Clearing isMouseDown first means further moves cannot start a second drag; the
				// handlers stay attached until MouseUp.
				isMouseDown = false;
				StartDragAndDrop(selectedItem);
			}
		}

		private void MouseUp(object sender, MouseEventArgs mouseEventArgs)
		{
			Mouse.RemoveMouseMoveHandler(inputElement, MouseMove);
			Mouse.RemoveMouseUpHandler(inputElement, MouseUp);
			isMouseDown = false;
		}

		private bool IsDragDistanceReached(Point mousePosition)
		{
			// A position of exactly (0,0) is treated as not having moved far enough.
			if (mousePosition == default(Point))
			{
				return false;
			}

			var offset = mousePosition - mouseDownPoint;
			// Either axis exceeding its system threshold is enough, and the comparison is strict.
			return Math.Abs(offset.X) > SystemParameters.MinimumHorizontalDragDistance
				|| Math.Abs(offset.Y) > SystemParameters.MinimumVerticalDragDistance;
		}
	}
}
