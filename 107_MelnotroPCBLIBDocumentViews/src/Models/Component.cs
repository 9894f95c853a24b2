/*
 * Models one library component for the view. Its primitives are kept in a dictionary keyed by the
 * PCB primitive and in an observable collection for binding. Updates are batched: BeginChange
 * clears the dictionary, AddPrimitive fills it, and EndChange rebuilds the bound collection from
 * it. Selection state lives on each Primitive and is found through its PCB primitive key.
 */
namespace Melnotro.PCBLIB.DocumentViews.Models
{
    using System.Collections.Generic;
    using System.Collections.ObjectModel;

    using Melnotro.Dxp.Classes.Wpf;
    using Melnotro.Controls.Wpf;
    using Melnotro.Pcb.Common;

    using RT_PCB;


    public class Component : NotifyPropertyChangedBase, IFilterableModel
    {
        private readonly Dictionary<IPCB_Primitive, Primitive> primitives;

        public Component()
        {
            this.primitives = new Dictionary<IPCB_Primitive, Primitive>();
            this.PcbPrimitives = new ObservableCollection<Primitive>();
        }

        public IPCB_LibComponent PcbComponent { get; set; }

        public void BeginChange()
        {
            this.primitives.Clear();
        }

        public void EndChange()
        {
            this.PcbPrimitives.Clear();

            foreach (Primitive primitive in primitives.Values)
            {
                this.PcbPrimitives.Add(primitive);
            }
        }

        public void AddPrimitive(Primitive primitive)
        {
            // The indexer overwrites an existing entry, so adding the same PCB primitive twice
            // keeps only the last model.
            this.primitives[primitive.PcbPrimitive] = primitive;
        }

        public Primitive GetPcbPrimitive(IPCB_Primitive ipcbPrimitive)
        {
            Primitive result;
            if (this.primitives.TryGetValue(ipcbPrimitive, out result))
            {
                return result;
            }

            return null;
        }

        /// <summary>
        /// An unknown primitive counts as not selected, and SetPrimitiveSelectedState ignores it.
        /// </summary>
        public bool GetPrimitiveSelectedState(IPCB_Primitive ipcbPrimitive)
        {
            Primitive primitive = this.GetPcbPrimitive(ipcbPrimitive);

            if (primitive != null)
            {
                return primitive.Selected;
            }

            return false;
        }

        public void SetPrimitiveSelectedState(IPCB_Primitive ipcbPrimitive, bool selected)
        {
            Primitive primitive = this.GetPcbPrimitive(ipcbPrimitive);

            if (primitive != null)
            {
                primitive.Selected = selected;
            }
        }

        /// <summary>
        /// Reads the dictionary rather than the bound collection. Primitives added since the last
        /// EndChange are therefore already included.
        /// </summary>
        public IEnumerable<Primitive> GetSelectedPrimitives()
        {
            foreach (Primitive primitive in this.primitives.Values)
            {
                if (primitive.Selected)
                {
                    yield return primitive;
                }
            }
        }

        public ObservableCollection<Primitive> PcbPrimitives { get; }

        public string Name { get; set; }

        public int Pads { get; set; }

        public int Primitives { get; set; }

        /// <summary>
        /// Filtering matches on the component name only.
        /// </summary>
        public string FilteringText()
        {
            return Name;
        }
    }
}
