using System;
using System.Collections.Generic;
using VaultExplorer.Common.Entities.ADHelpers.FolderDetails.Interfaces;
using VaultExplorer.Common.Entities.SDK.Notifications;
using VaultExplorer.Common.EventArguments;

namespace VaultExplorer.Common.Entities.SDK.Notifications
{
    /// <summary>A folder view tells the explorer the item (revision) the user selected.</summary>
    public class FolderItemSelected
    {
        private readonly IULB_ItemRevision revision;

        public FolderItemSelected(IULB_ItemRevision revision)
        {
            this.revision = revision;
        }

        public IULB_ItemRevision GetRevision() => revision;
    }

    /// <summary>A folder view asks the explorer to place a revision (in the active document).</summary>
    public class FolderItemRevisionPlace
    {
        private readonly IULB_ItemRevision revision;

        public FolderItemRevisionPlace(IULB_ItemRevision revision)
        {
            this.revision = revision;
        }

        public IULB_ItemRevision GetRevision() => revision;
    }
}

namespace VaultExplorer.Common.EventArguments
{
    public class FolderItemsSelectionEventArgs : EventArgs
    {
        public FolderItemsSelectionEventArgs(FolderItemSelected selectedItem)
        {
            SelectedItem = selectedItem;
        }

        public FolderItemSelected SelectedItem { get; }
    }

    public class FolderItemRevisionPlaceEventArgs : EventArgs
    {
        public FolderItemRevisionPlaceEventArgs(FolderItemRevisionPlace itemRevisionPlace)
        {
            ItemRevisionPlace = itemRevisionPlace;
        }

        public FolderItemRevisionPlace ItemRevisionPlace { get; }
    }
}

namespace VaultExplorer.Common.Entities.SDK.FolderEntities
{
    /// <summary>
    /// The frame around a folder pane: its content-type filter, browse options and whether items may be
    /// placed; the folder aspects in it send their notifications through it to the explorer.
    /// </summary>
    public class FolderDetailsFrame : IFolderDetailsFrame
    {
        private string contentTypeFilter = string.Empty;
        private bool allowPlace = true;

        public event EventHandler<object> NotificationTransmitted;

        public DXP.TBrowseItemsOptionSet BrowseItemsOptionSet { get; set; }

        public string GetContentTypeFilter() => contentTypeFilter;

        public void SetContentTypeFilter(string argValue) => contentTypeFilter = argValue ?? string.Empty;

        public bool GetAllowPlace() => allowPlace;

        public void SetAllowPlace(bool argValue) => allowPlace = argValue;

        public void TransmitToManager(object argNotification) => NotificationTransmitted?.Invoke(this, argNotification);
    }
}

namespace VaultExplorer.Common.Entities.SDK.RevisionEntities
{
    /// <summary>The frame around a revision details pane; its aspects send their notifications through it.</summary>
    public class RevisionDetailsFrame : INotificationTransmiter
    {
        public event EventHandler<object> NotificationTransmitted;

        public void TransmitToManager(object argNotification) => NotificationTransmitted?.Invoke(this, argNotification);
    }
}

namespace VaultExplorer.Common.Managers
{
    using VaultExplorer.Common.Entities.SDK.FolderEntities;
    using VaultExplorer.Common.Entities.SDK.RevisionEntities;

    /// <summary>
    /// Turns the notifications the frames' views send (as the host's native frames do) into events:
    /// an empty folder view, a selected item, an item to place.
    /// </summary>
    public class DelphiNotificationManager
    {
        public DelphiNotificationManager(FolderDetailsFrame folderDetailsFrame, RevisionDetailsFrame revisionDetailsFrame)
        {
            folderDetailsFrame.NotificationTransmitted += OnNotification;
            revisionDetailsFrame.NotificationTransmitted += OnNotification;
        }

        public event EventHandler OnEmptyView;

        public event EventHandler<FolderItemsSelectionEventArgs> OnFolderItemsSelection;

        public event EventHandler<FolderItemRevisionPlaceEventArgs> OnFolderItemRevisionPlace;

        private void OnNotification(object sender, object notification)
        {
            switch (notification)
            {
                case FolderEmptyLoaded _:
                    OnEmptyView?.Invoke(this, EventArgs.Empty);
                    break;
                case FolderItemSelected selected:
                    OnFolderItemsSelection?.Invoke(this, new FolderItemsSelectionEventArgs(selected));
                    break;
                case FolderItemRevisionPlace place:
                    OnFolderItemRevisionPlace?.Invoke(this, new FolderItemRevisionPlaceEventArgs(place));
                    break;
            }
        }
    }

    /// <summary>
    /// While a block is declared, long work is under way and assertion reports wait (they would block
    /// the user interface with no information).
    /// </summary>
    public static class AssertMonitor
    {
        private static readonly VaultExplorer.Common.Classes.BusyMonitor monitor = new VaultExplorer.Common.Classes.BusyMonitor();

        public static bool IsBusy => monitor.IsBusy;

        public static IDisposable DeclareBusyBlock() => monitor.DeclareBusyBlock();
    }
}

namespace VaultExplorer.Common.NotificationEntities
{
    public enum NotificationTypes
    {
        Folder,
        FolderView,
        ItemRevision
    }

    /// <summary>What the explorer's notification is about: the vault, item and revision, and its context ("Nav_..." parameters).</summary>
    public class VaultNotification
    {
        public IEDMS_Vault Vault { get; set; }
        public IULB_Item Item { get; set; }
        public IULB_ItemRevision Revision { get; set; }
        public IEDM_AsyncContext Context { get; set; }
    }

    public class Notification : EventArgs
    {
        public NotificationTypes Type { get; set; }
        public VaultNotification VaultNotification { get; set; }
    }

    public class NotificationObserver
    {
        public event EventHandler<Notification> OnNotificationReceive;

        public void Receive(Notification notification) => OnNotificationReceive?.Invoke(this, notification);
    }

    /// <summary>The explorer's notifications (a revision, folder or folder view shown) for the observers subscribed.</summary>
    public sealed class NotificationManager
    {
        private readonly List<NotificationObserver> observers = new List<NotificationObserver>();

        public static NotificationManager Instance { get; } = new NotificationManager();

        public void Subscribe(NotificationObserver observer)
        {
            lock (observers)
            {
                observers.Add(observer);
            }
        }

        public void Publish(Notification notification)
        {
            NotificationObserver[] current;
            lock (observers)
            {
                current = observers.ToArray();
            }
            foreach (var observer in current)
            {
                observer.Receive(notification);
            }
        }
    }
}
