namespace MELMELIA.SchematicViewer.BusinessLayer.Search
{
    /// <summary>
    /// Used to keep track of whether we are waiting for the first search result. At any given time
    /// we won't know for sure if a schematic search is being carried out, as user may have selected the
    /// search icon on the Netlist panel or used the search box at the top of the schematic; we can't
    /// differentiate between those first types of search results, as they are both initiated from
    /// SchematicSearcher. We also need to differentiate them because results are relayed back to different
    /// places, and also we would like User Feedback to differ. Also, user may close one of panels before
    /// results come back, and we have to cancel out data that is congruent to search they cancelled.
    /// </summary>
    internal class SchematicSearchStatusWatcher
    {

        /// <summary>
        /// Defines which windows have "ownership" of the current search
        /// </summary>
        public enum SchematicSearchType
        {
            /// <summary>
            /// No panel owns a search, and results that arrive now belong to no open panel.
            /// </summary>
            None,
            Netlist,
            Text
        }

        /// <summary>
        /// Records which panel owns the search now running, so results go to that panel. None means
        /// no panel is waiting for results.
        /// </summary>
        public SchematicSearchType CurrentlyDisplayedSearch { get; set; }

    }
}
