/*
 * BoardNetsCollection hands out small local IDs for the nets of board primitives. GetAsList then
 * turns every net seen so far into a BoardNet record with its name, ID and class names.
 * GetNetLocalID calls must therefore come before GetAsList, which otherwise reports no nets.
 */
namespace CSharpPlugin.PCBLoad.Board.Items
{
    using Melnotro.Edp.Classes.DataHelpers;
    using Newtonsoft.Json;
    using RT_PCB;
    using System.Collections.Generic;

    /// <summary>
    /// Represents the net parsed from AD.
    /// </summary>
    public class BoardNet
    {
        public string Name { get; set; }
        public int InternalUID { get; set; }
        public bool IsVisible { get; set; }
        public bool IsLocked { get; set; }
        /// <summary>
        /// Newtonsoft skips this property, so selection state is not written to JSON.
        /// </summary>
        [JsonIgnore]
        public bool IsSelected { get; set; }
        public string NetClasses { get; set; }
    }

    public class BoardNetsCollection
    {
        /// <summary>
        /// Net collection
        /// key - net, value - local ID
        /// </summary>
        private Dictionary<IPCB_Net, int> netsCollection = new Dictionary<IPCB_Net, int>();

        private IPCB_Board pcbBoard;

        public BoardNetsCollection(IPCB_Board pcbBoard)
        {
            this.pcbBoard = pcbBoard;
        }

        /// <summary>
        /// A primitive inside a polygon takes the polygon's net rather than its own; a missing
        /// polygon or net yields -1 and is not recorded.
        /// </summary>
        public int GetNetLocalID(IPCB_Primitive primitive)
        {
            IPCB_Net net = null;
            if (primitive.GetState_InPolygon())
            {
                IPCB_Polygon poly = primitive.GetState_Polygon();
                if (poly != null)
                {
                    net = poly.GetState_Net();
                }
            }
            else
            {
                net = primitive.GetState_Net();
            }
            if (net == null)
            {
                return -1;
            }
            if (netsCollection.TryGetValue(net, out int localId))
            {
                return localId;
            }
            // IDs follow first-seen order starting at 0, so the third distinct net gets 2; a
            // repeated net returns its stored ID.
            localId = netsCollection.Count;
            netsCollection.Add(net, localId);
            return localId;
        }

        public List<BoardNet> GetAsList()
        {
            List<BoardNet> nets = new List<BoardNet>(netsCollection.Count + 1);
            var helper = new PcbHelperService();
            foreach (IPCB_Net it in netsCollection.Keys)
            {
                // InternalUID carries the local ID from GetNetLocalID. Visibility and lock are
                // fixed to visible and unlocked rather than read from the net, and the class names
                // come from the helper for this board.
                BoardNet net = new BoardNet
                {
                    Name = it.GetState_Name(),
                    InternalUID = netsCollection[it],
                    IsVisible = true,
                    IsLocked = false,
                    IsSelected = false,
                    NetClasses = helper.GetClassNamesForNet(it, pcbBoard)
                };
                nets.Add(net);
            }
            return nets;
        }
    }
}
