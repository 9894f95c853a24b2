using System;
using System.Collections.Generic;
using MELMELIA.Common;

namespace MELMELIA.ProjectClasses.Variants
{
    /// <summary>
    /// An order in which Variation types should take precedence over Variations of other types. The first type in the collection should take
    /// precedence over the second, second over third, etc.
    /// </summary>
    public class VariationComparer : IComparer<Variation>
    {
        /// <summary>
        /// The comparer keeps no state, so this one shared instance can serve every sort.
        /// </summary>
        public static VariationComparer Instance { get; } = new VariationComparer();

        //variations of the first type take precedence over the second, etc.
        //  FunctionallyTestedRemovedVariation must take precendence over the Device variation it gets the outcomes of
        //  Device variations must take precendence over Configuration variations; a variation specifically requested by the user must
        //    take precedence over one that was generated automatically
        //  Other than the above, the order of these variations will not impact the resource
        //    generation, since we've made sure that no conflicting variations
        //    are created (i.e. DeviceVariation for an unfitted device will not be created for devices where there is a ConstantPinVariation)
        private static readonly Type[] m_ordering =
        {
            typeof(FunctionallyTestedRemovedVariation),
            typeof(DeviceVariation<JtagDeviceBase>),
            typeof(DeviceVariation<TestDevice>),
            typeof(ConfigurationVariation), 
            typeof(DeviceVariation<Logic.LogicDevice>), 
            typeof(DeviceVariation<IgnoredDevice>), 
            typeof(DeviceVariation<UnfittedDevice>), 
            typeof(DeviceVariation<ExcludedDevice>), 
            typeof(ConnectionVariation), 
            typeof(ConstantPinVariation), 
            typeof(DisconnectPinVariation) 
        };

        #region IComparer implementation

        /// <summary>
        /// Compares two variations. First by <see cref="Variation.BoardName">Board</see> (largest value comes first), then by type; 
        /// the precedence is
        /// as specified in the internal <q>m_ordering</q> variable.
        /// </summary>
        /// <param name="x">First variation against which to compare. Cannot be null.</param>
        /// <param name="y">Second variation against which to compare. Cannot be null.</param>
        public int Compare(Variation x, Variation y)
        {
            // Comparators run in the order GetOrderedComparators yields them, and a later one only
            // breaks ties left by an earlier one. Reordering the yields changes the whole sort
            // order.
            foreach (var comparator in GetOrderedComparators())
            {
                var res = comparator(x, y);
                if (res != 0)
                {
                    return res;
                }
            }

            // Zero means every key is equal: same board, same precedence and equal contents.
            return 0;
        }

        /// <summary>
        /// Helper to allow the comparators, which take a generic <q>Variation</q> and return an <q>int</q>, to be "registered" in a readable manner.
        /// </summary>
        /// <returns>IEnumerable of the comparators' delegates.</returns>
        private IEnumerable<Func<Variation, Variation, int>> GetOrderedComparators()
        {
            // First use the board
            yield return CompareByBoard;

            // Then by type
            yield return CompareByType;

            // Finally, compare the contents of variations of the same kind.
            yield return CompareDirectly;
        }

        private int CompareByBoard(Variation x, Variation y)
        {
            // Board names are compared with NumStringComparer, so they are ordered by that
            // comparer's rules rather than by plain ordinal string order.
            var boardCompare = NumStringComparer.Instance.Compare(x.BoardName, y.BoardName);
            return boardCompare;
        }

        private int CompareByType(Variation x, Variation y)
        {
            // if they're exactly the same type no need to do further checks
            var xtype = x.GetType();
            var ytype = y.GetType();

            // Equal runtime types share one precedence slot, so only CompareDirectly can separate
            // them.
            if (xtype == ytype)
            {
                return 0;
            }

            // The match uses the exact runtime type, so a subclass of a listed type is not found.
            // A type missing from m_ordering gets -1 and sorts before every listed type. Two
            // unlisted types both get -1, compare equal here and fall through to CompareDirectly.
            int xIndex = Array.FindIndex(m_ordering, e => x.GetType() == e);
            int yIndex = Array.FindIndex(m_ordering, e => y.GetType() == e);
            
            // Indices are between -1 and the array length, so the subtraction cannot overflow. For
            // example, ConfigurationVariation (3) against DeviceVariation<TestDevice> (2) gives 1,
            // so the configuration sorts after it.
            return xIndex - yIndex;
        }

        private int CompareDirectly(Variation x, Variation y)
        {
            // Matching on the non-generic DeviceVariation covers every device variation kind.
            // Mixed kinds are normally already separated by CompareByType, so in practice both
            // sides share one kind here.
            if (x is DeviceVariation dx)
            {
                if (y is DeviceVariation dy)
                {
                    //sort device variations by device reference designator
                    return NumStringComparer.Instance.Compare(dx.Device.Reference, dy.Device.Reference);
                }
            }

            if (x is ConfigurationVariation cx)
            {
                if (y is ConfigurationVariation cy)
                {
                    var deviceOrder = NumStringComparer.Instance.Compare(cx.Config.Reference, cy.Config.Reference);
                    // The key is only consulted when both configurations belong to the same
                    // reference.
                    return deviceOrder != 0 ? deviceOrder : NumStringComparer.Instance.Compare(cx.Config.Key, cy.Config.Key);
                }
            }

            if (x is ConnectionVariation cnx)
            {
                if (y is ConnectionVariation cyn)
                {
                    //sort all connections by string comparison on all pins and resistance
                    return NumStringComparer.Instance.Compare(cnx.Connection.ToString(), cyn.Connection.ToString());
                }
            }

            if (x is ConstantPinVariation cpx)
            {
                if (y is ConstantPinVariation cpy)
                {
                    //sort by device reference designator, then by pin name
                    var refSort = NumStringComparer.Instance.Compare(cpx.Pin.PinReference.Device.Reference, cpy.Pin.PinReference.Device.Reference);
                    return refSort != 0 ? refSort : cpx.Pin.CompareTo(cpy.Pin);
                }
            }

            if (x is DisconnectPinVariation dpx)
            {
                if (y is DisconnectPinVariation dpy)
                {
                    //sort by device reference designator, then by pin name
                    var refSort = NumStringComparer.Instance.Compare(dpx.Pin.Pin.Device.Reference, dpy.Pin.Pin.Device.Reference);
                    return refSort != 0 ? refSort : dpx.Pin.CompareTo(dpy.Pin);
                }
            }

            // Pairs of kinds not handled above compare as equal, and their relative order is left
            // to the sort algorithm.
            return 0;
        }

        #endregion IComparer implementation
    }
}
