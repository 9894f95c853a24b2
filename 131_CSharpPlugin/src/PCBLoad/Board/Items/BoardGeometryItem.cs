namespace CSharpPlugin.PCBLoad.Board.Items
{
    using System.Collections.Generic;

    using ProtoBuf;

    /// <summary>
    /// The part lists start as null, and protobuf-net may also leave them null when a list is empty
    /// on the wire, so callers check for null before use.
    /// </summary>
    [ProtoContract]
    public class BoardGeometryItem
    {
        [ProtoMember(1)]
        public int InternalNetUID { get; set; }

        [ProtoMember(2)]
        public int InternalLayerUID { get; set; }
      
        [ProtoMember(3)]
        public int RegionID { get; set; }

        [ProtoMember(4)]
        public List<BoardGeometryItemPartUni> Unis { get; set; }

        [ProtoMember(5)]
        public List<BoardGeometryItemPartArc> Arcs { get; set; }

        [ProtoMember(6)]
        public List<BoardGeometryItemPartPoly> Polis { get; set; }

        [ProtoMember(7)]
        public List<BoardGeometryItemPartTrack> Tracks { get; set; }

        public BoardGeometryItem()
        {
            this.Unis = null;
            this.Arcs = null;
            this.Polis = null;
            this.Tracks = null;
        }

        /// <summary>
        /// A null list and an empty list count the same.
        /// </summary>
        public bool IsEmpty()
        {
            // Checking each list to see if it's null as no list should be null unless the class intializes it that way.
            // A non-null list will then be checked to see if it's empty.
            // If we find that any list isn't empty, then we know that the BoardGeometryItem is not empty at all,
            // and we immediately return false.

            if (this.Unis != null && this.Unis.Count > 0)
            {
                return false;
            }
            else if (this.Arcs != null && this.Arcs.Count > 0)
            {
                return false;
            }
            else if (this.Polis != null && this.Polis.Count > 0)
            {
                return false;
            }
            else if (this.Tracks != null && this.Tracks.Count > 0)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Compares the current BoardGeometryItem with the one provided, and removes all elements that match.
        /// </summary>
        /// <param name="removedItems">The other BoardGeometryItem.</param>
        public void RemoveItems(BoardGeometryItem removedItems)
        {
            // List.Remove drops only the first match and compares by Equals. These part classes do
            // not override Equals, so only the same instances are removed.
            if (this.Unis != null && removedItems.Unis != null)
            {
                // Parsing each of this.Unis to see if it matches a removedUnis element.
                // If a matching element is found, then it is removed.
                foreach (var removedUnis in removedItems.Unis)
                {
                    this.Unis.Remove(removedUnis);
                }
            }

            if (this.Arcs != null && removedItems.Arcs != null)
            {
                // Parsing each of this.Arcs to see if it matches a removedArc element.
                // If a matching element is found, then it is removed.
                foreach (var removedArc in removedItems.Arcs)
                {
                    this.Arcs.Remove(removedArc);
                }
            }

            if (this.Polis != null && removedItems.Polis != null)
            {
                // Parsing each of this.Polis to see if it matches a removedPolis element.
                // If a matching element is found, then it is removed.
                foreach (var removedPolis in removedItems.Polis)
                {
                    this.Polis.Remove(removedPolis);
                }
            }

            if (this.Tracks != null && removedItems.Tracks != null)
            {
                // Parsing each of this.Tracks to see if it matches a removedTracks element.
                // If a matching element is found, then it is removed.
                foreach (var removedTrack in removedItems.Tracks)
                {
                    this.Tracks.Remove(removedTrack);
                }
            }
        }

        /// <summary>
        /// Adds the provided BoardGeometryItem to the current BoardGeometryItem.
        /// </summary>
        /// <param name="additionalItem">The given BoardGeometryItem.</param>
        public void AddItem(BoardGeometryItem additionalItem)
        {
            // A list on this item is created only when the other item has that list, so null stays
            // null when there is nothing to add.
            if (additionalItem.Unis != null)
            {
                if (this.Unis == null)
                {
                    this.Unis = new List<BoardGeometryItemPartUni>();
                }

                // Adding the additionalItem's unis to our current unis.
                this.Unis.AddRange(additionalItem.Unis);
            }

            if (additionalItem.Arcs != null)
            {
                if (this.Arcs == null)
                {
                    this.Arcs = new List<BoardGeometryItemPartArc>();
                }

                // Adding the additionalItem's arcs to our current arcs.
                this.Arcs.AddRange(additionalItem.Arcs);
            }

            if (additionalItem.Polis != null)
            {
                if (this.Polis == null)
                {
                    this.Polis = new List<BoardGeometryItemPartPoly>();
                }

                // Adding the additionalItem's polis to our current polis.
                this.Polis.AddRange(additionalItem.Polis);
            }

            if (additionalItem.Tracks != null)
            {
                if (this.Tracks == null)
                {
                    this.Tracks = new List<BoardGeometryItemPartTrack>();
                }

                // Adding the additionalItem's tracks to our current tracks.
                this.Tracks.AddRange(additionalItem.Tracks);
            }
        }
    }
}
