namespace MELMELIA.ProjectClasses
{
    /// <summary>
    /// Holder class for watch items that is used specifically for drag and drop operations between the watch view and the main window.
    /// This class exists specifically for drag and drop operations so if the goal is to update the view or save watch items then WatchViewControl
    /// and QuickWatch.Watch should be modified instead!
    /// </summary>
    [System.Serializable()]
    public abstract class WatchItemDragDrop
    {
        // Return a serialisable watch item that can be passed back to the main thread
        public abstract SerialisableWatchItem ToWatchItem();
    }
}
