/*
 * Makes a LinkButton open its own context menu on a left click, placed below the button, unless
 * DisableLeftClickMenuOpening is set. Each click that opens the menu also subscribes to the menu's
 * Closed event. On close, the open flag resets, the subscription is removed when the sender is the
 * Melnotro ContextMenu, and the button is unchecked.
 */
using System.Threading;
using System.Windows;
using System.Windows.Interactivity;
using Melnotro.Controls.Wpf;
using Melnotro.Dxp.Classes;
using ContextMenu=System.Windows.Controls.ContextMenu;

namespace Melnotro.Edp.ComponentSearch.View.Behaviors
{
    public class LinkButtonContextMenuBehavior : Behavior<LinkButton>
    {
        /// <summary>
        /// Counts Closed subscriptions added by clicks minus those removed on close.
        /// </summary>
        private long attachedCount;
        /// <summary>
        /// Stops a second click from subscribing again while the menu is already showing.
        /// </summary>
        private bool isContextMenuOpen;

        /// <summary>
        /// Defaults to false, so left-click opening is on unless a binding sets it.
        /// </summary>
        public static readonly DependencyProperty DisableLeftClickMenuOpeningProperty =
           DependencyProperty.Register("DisableLeftClickMenuOpening", typeof (bool), typeof (LinkButtonContextMenuBehavior), new PropertyMetadata(default(bool)));

        public bool DisableLeftClickMenuOpening
        {
            get { return (bool) GetValue(DisableLeftClickMenuOpeningProperty); }
            set { SetValue(DisableLeftClickMenuOpeningProperty, value); }
        }

        protected override void OnAttached()
        {
            base.OnAttached();
            // Passing true makes the handler run even when the LinkButton has already marked Click
            // as handled.
            AssociatedObject.AddHandler(LinkButton.ClickEvent, new RoutedEventHandler(AssociatedObject_Click), true);
        }

        private void AssociatedObject_Click(object sender, RoutedEventArgs e)
        {
            if (DisableLeftClickMenuOpening)
            {
                return;
            }

            var buttonLink = sender as LinkButton;
            if (buttonLink != null
                && buttonLink.ContextMenu != null
                && !isContextMenuOpen)
            {
                buttonLink.ContextMenu.AddHandler(ContextMenu.ClosedEvent, new RoutedEventHandler(this.ContextMenu_Closed), true);

                Interlocked.Increment(ref attachedCount);


                // The target and placement are set before IsOpen so that the menu opens positioned
                // relative to this button.
                buttonLink.ContextMenu.PlacementTarget = buttonLink;
                buttonLink.ContextMenu.Placement = System.Windows.Controls.Primitives.PlacementMode.Bottom;
                buttonLink.ContextMenu.IsOpen = true;
                isContextMenuOpen = true;
            }
        }

        protected override void OnDetaching()
        {
            base.OnDetaching();
            AssociatedObject.RemoveHandler(LinkButton.ClickEvent, new RoutedEventHandler(AssociatedObject_Click));
        }


        private void ContextMenu_Closed(object sender, RoutedEventArgs e)
        {
            isContextMenuOpen = false;
            var cm = sender as Melnotro.Controls.Wpf.ContextMenu;
            // The handler is removed and the count decremented only when the sender is the
            // Melnotro ContextMenu type.
            if (cm != null)
            {
                cm.RemoveHandler(ContextMenu.ClosedEvent, new RoutedEventHandler(ContextMenu_Closed));
                Interlocked.Decrement(ref attachedCount);
            }
            // Runs on every close, whatever the sender type, so the button never stays checked
            // after its menu closes.
            AssociatedObject.IsChecked = false;
        }

    }
}
