/*
 * Abstract list window for ErrorBase items that takes its navigation and view-menu services from a
 * project scope. The constructor builds a ScopeCollection whose callbacks keep the
 * INavigationController and install or drop IViewToolStripItems as those services are created or
 * destroyed. That collection reaches the scope manager only after RegisterWithProjectScopeManager
 * is called, and Dispose removes it. Clicked links become ApplicationLocation values sent to the
 * navigation controller. When ViewItemsEnabled is set, opening the context menu fills the view
 * items from the link under the cursor and the go-to-screen item from the clicked error's screens.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using MELMELIA.AppsCommon.BusinessLayer;
using MELMELIA.AppsCommon.BusinessLayer.Controllers;
using MELMELIA.Common;
using MELMELIA.Controls;
using MELMELIA.Controls.ExtendedListBox;
using MELMELIA.DI;
using MELMELIA.Errors;

namespace MELMELIA.AppsCommon.PresentationLayer.Controls
{
    /// <summary>
    /// Windows listing errors or informational items.
    /// </summary>
    [NonDesignable]
    public abstract class ErrorListWindow<T> : MELMELIA.Controls.ExtendedListBox.ListWindowBase<T> where T : ErrorBase
    {
        /// <summary>
        /// May be null, as the designer constructor of a derived window passes null, so every use
        /// goes through the null-conditional operator.
        /// </summary>
        private readonly IScopeManager m_projectScopeManager;
        /// <summary>
        /// Built once, so the same instance is added in RegisterWithProjectScopeManager and removed
        /// in Dispose.
        /// </summary>
        private readonly ScopeCollection m_scopeCollection;
        
        private GoToScreenMenuItem m_goToScreensMenuItem;
        private IViewToolStripItems m_viewItems;
        /// <summary>
        /// Set only by the scope's onCreate callback and never cleared here, so navigation is
        /// skipped until the service has been created.
        /// </summary>
        private INavigationController m_navigationController;

        /// <summary>
        /// Stops the collection from being added twice; nothing here sets it back to false.
        /// </summary>
        private bool m_registered;

        /// <summary>
        /// Gets or sets whether the messages allowing the user to navigate to errors 
        /// on the Board and Schematic displays are shown in the error list control.
        /// </summary>
        public bool LinksEnabled
        {
            get => ListBox.LinksEnabled;
            set => ListBox.LinksEnabled = value;
        }

        /// <summary>
        /// Gets or sets whether 'view' menu items are enabled.
        /// </summary>
        /// <remarks>
        /// To allow errors to be displayed in a pane that isn't part of the main instance,
        /// 'gotoscreens' and 'view' items are disabled by default.
        /// </remarks>
        public bool ViewItemsEnabled { get; set; }

        protected ErrorListWindow(string title, 
            IScopeManager projectScopeManager,
            ListBoxControlProvider<T> provider)
            : base(title, provider)
        {
            m_projectScopeManager = projectScopeManager;
            // This virtual call runs while the object is still being constructed, so an override
            // runs before the derived constructor body and must not rely on anything that body
            // sets.
            m_scopeCollection = BuildScopeCollection();

            // The go-to-screen item must exist before the Opening handler below can fire, because
            // SetGoToScreensMenuItem uses it without a null check.
            AddContextMenuItems();

            ListBox.ContextMenuStrip.Opening += ContextMenuStrip_Opening;
            ListBox.LinkClicked += ListBox_LinkClicked;
        }

        /// <summary>
        /// For windows that set both link options at once: whether links are shown and whether the
        /// view and go-to-screen items are.
        /// </summary>
        protected ErrorListWindow(string title,
            IScopeManager projectScopeManager,
            ListBoxControlProvider<T> provider,
            bool linksEnabled,
            bool viewItemsEnabled)
            : this(title, projectScopeManager, provider)
        {
            // These are assigned after the chained constructor, so the menu items and handlers are
            // already attached when the flags change.
            LinksEnabled = linksEnabled;
            ViewItemsEnabled = viewItemsEnabled;
        }

        /// <summary>The list, under the name the panes written for the earlier list window use.</summary>
        protected ExtendedListBox<T> m_list => ListBox;

        protected virtual ScopeCollection BuildScopeCollection()
        {
            var collection = new ScopeCollection();

            // No onDestroy callback is given, so the stored controller is not cleared when the
            // service goes away.
            collection.Add<INavigationController>(
                onCreate: x =>
                {
                    m_navigationController = x;
                });

            collection.Add<IViewToolStripItems>(
                onCreate: x =>
                {
                    SetViewItems(x);
                },
                onDestroy: x =>
                {
                    SetViewItems(null);
                });

            return collection;
        }

        protected override void Dispose(bool disposing)
        {
            // The IsDisposed check stops a second Dispose call from removing the collection and
            // clearing the list again.
            if (disposing && !IsDisposed)
            {  
                m_projectScopeManager?.RemoveCollection(m_scopeCollection);
                Clear();
            }

            base.Dispose(disposing);
        }

        public void RegisterWithProjectScopeManager()
        {
            if (m_registered)
            {
                return;
            }

            m_projectScopeManager?.AddCollection(m_scopeCollection);
            m_registered = true;
        }

        protected virtual void HandleLinkClick(LinkableItemBase linkItem)
        {
            // ApplicationLocation.Null means the link carries no location, and in that case
            // nothing is navigated.
            var loc = ApplicationLocation.CreateFromLink(linkItem);
            if (loc != ApplicationLocation.Null)
            {
                OnLocationLinkClicked(loc);
            }
        }

        protected virtual void OnLocationLinkClicked(ApplicationLocation e)
        {
            // Does nothing until the scope has supplied a navigation controller.
            m_navigationController?.GotoLocationAsync(e);
        }

        protected virtual void AddContextMenuItems()
        {
            m_goToScreensMenuItem = new GoToScreenMenuItem(ListBox.ContextMenuStrip);
            m_goToScreensMenuItem.GoToScreenClicked += m_goToScreensMenuItem_GoToScreenClicked;
        }

        private void SetViewItems(IViewToolStripItems viewItems)
        {
            // A null argument comes from the scope's onDestroy callback. On an already disposed
            // window, a newly supplied set is not installed and the current one is disposed
            // instead.
            if (viewItems is null || IsDisposed)
            {
                m_viewItems?.Dispose();
                m_viewItems = null;
                return;
            }

            m_viewItems = viewItems;
            m_viewItems.Install(ListBox.ContextMenuStrip);
            // The items are installed hidden and are shown only when the menu opens over a link
            // that yields a descriptor.
            m_viewItems.ShowViewMenuItems(false);
        }

        private async void m_goToScreensMenuItem_GoToScreenClicked(object sender, GoToScreenEventArgs e)
        {
            if (m_navigationController != null)
            {
                await m_navigationController.GoToScreenAsync(e.Screen);
            }
        }

        protected virtual void ContextMenuStrip_Opening(object sender, CancelEventArgs e)
        {
            if (!ViewItemsEnabled)
            {
                // Errors pane is not an active window
                return;
            }

            // The cast gives null when the menu was not opened on an ErrorListBoxItem, and both
            // setters below handle that case.
            var item = ListBox.GetContextMenuItem() as ErrorListBoxItem;
            // Control.MousePosition is in screen coordinates. SetViewMenuItems converts it to the
            // item's client coordinates to find the link under the cursor.
            SetViewMenuItems(Control.MousePosition, item);
            SetGoToScreensMenuItem(item);
        }

        private void SetViewMenuItems(Point mousePos, ErrorListBoxItem item)
        {
            if (m_viewItems is null)
            {
                return;
            }

            var link = item?.GetLinkAtPoint(item.PointToClient(mousePos));
            var des = link?.ExtractDescriptor();
            if (des != null)
            {
                m_viewItems.SetDescriptor(des);
                m_viewItems.ShowViewMenuItems(true);
            }
            else
            {
                // Hiding and clearing here stops a descriptor left over from an earlier opening
                // from showing on a plain item.
                m_viewItems.ShowViewMenuItems(false);
                m_viewItems.ClearAll();
            }
        }

        private void SetGoToScreensMenuItem(ErrorListBoxItem item)
        {
            if (item is null)
            {
                // An empty array clears the screens offered when no error item was clicked.
                m_goToScreensMenuItem.SetScreens(Array.Empty<ScreenId>());
                return;
            }

            m_goToScreensMenuItem.SetScreens(item.Error.Screens);
        }

        private void ListBox_LinkClicked(object sender, ListBoxLinkClickedEventArgs e)
        {
            HandleLinkClick(e.Data);
        }
    }
}
