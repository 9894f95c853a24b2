/*
 * Describes one connection-test error: its type, the mode it was found in, text, the nets involved
 * and optional read/write value data grouped by pin, net, logic block and termination. The class
 * implements IEnumerable<RTNetBase> and has a public Add, so nets can be listed in a collection
 * initializer. Add and AddNet both append to one private list, which Nets exposes read-only and
 * enumeration walks in insertion order.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using MELMELIA.Common.Logging;
using MELMELIA.Runtime;
using MELMELIA.Runtime.Circuit;

namespace MELMELIA.ConnectionTest
{
    //==================================================================================================================
    public class CTErrorReport : IEnumerable<RTNetBase>
    {
        //--------------------------------------------------------------------------------------------------------------

        private readonly List<RTNetBase> m_nets = new List<RTNetBase>();
        /// <summary>
        /// Type and mode are set only by the constructor.
        /// </summary>
        public CTErrorType ErrorType { get; private set; }
        public CTMode ErrorReportMode { get; private set; }
        public int NumTests { get; set; }
        public string Text { get; set; }
        /// <summary>
        /// Each access returns a read-only wrapper over the live list, so nets added later show
        /// through it.
        /// </summary>
        public ReadOnlyCollection<RTNetBase> Nets => m_nets.AsReadOnly();
        /// <summary>
        /// Unlike ErrorTests, none of these four is created by a constructor; each stays null until
        /// a caller assigns it.
        /// </summary>
        public Dictionary<IActivePin, List<RWVal>> PinRWValues { get; set; }
        public Dictionary<RTNetBase, List<RWVal>> NetRWValues { get; set; }
        public GroupedRWVals<RTLogicBlockNode> RelatedLogicBlockRWValues { get; set; }
        public GroupedRWVals<RTNetBase> RelatedTerminationRWValues { get; set; }

        /// <summary>
        /// Created empty by the constructor; the list can be filled through the getter even though
        /// the property can't be reassigned.
        /// </summary>
        public List<int> ErrorTests { get; private set; }
        public RTNetBase PossOpenNet { get; set; }

        public List<int> IctErrorTests = new List<int>();        

        //--------------------------------------------------------------------------------------------------------------

        public CTErrorReport(CTErrorType type, CTMode foundMode) : this(type, foundMode, string.Empty)
        {
        }

        /// <summary>
        /// Reports made without a mode default to CTMode.DC and empty text.
        /// </summary>
        public CTErrorReport(CTErrorType type) : this(type, CTMode.DC, string.Empty)
        {
        }

        public CTErrorReport(CTErrorType type, string text) : this(type, CTMode.DC, text)
        {
        }

        /// <summary>
        /// Every other constructor chains here.
        /// </summary>
        public CTErrorReport(CTErrorType type, CTMode foundMode, string text)
        {
            ErrorType = type;
            ErrorReportMode = foundMode;
            Text = text;
            ErrorTests = new List<int>();
        }

        public void AddNet(RTNetBase n)
        {
            m_nets.Add(n);
        }

        /// <summary>
        /// Lets new CTErrorReport(type) { netA, netB } add both nets.
        /// </summary>
        public void Add(RTNetBase n)
        {
            AddNet(n);
        }

        public IEnumerator<RTNetBase> GetEnumerator()
        {
            return m_nets.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// A list of dictionaries, one per index; Groups returns the dictionary at that index as
        /// key/value pairs and throws ArgumentOutOfRangeException for an index outside the list.
        /// </summary>
        public class GroupedRWVals<T> : List<Dictionary<T, List<RWVal>>>
        {
            public IEnumerable<KeyValuePair<T, List<RWVal>>> Groups(int index)
            {
                return this[index];
            }
        }
    }
}
