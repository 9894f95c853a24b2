/*
 * Defines five sealed set types over HashSet, one each for layer partitions, V6 layers, object
 * ids, rule kinds and testpoint allowed sides. Each has the same three constructors: one built
 * from listed values, one empty, and one copied from an existing HashSet.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;
using RT_PCB;

namespace PCB
{
    /// <summary>
    /// ClassInterfaceType.None makes COM generate no class interface for this type, so COM clients
    /// reach it only through the interfaces it implements.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    sealed public class TLayerPartitionSet : HashSet<TLayerPartition>
    {
        /// <summary>
        /// Adds each value in order. Add ignores an element that is already present, so the
        /// arguments (a, a, b) give a two-element set, and an empty argument list gives an empty
        /// set.
        /// </summary>
        public TLayerPartitionSet(params TLayerPartition[] values)
        {
            for (int i = 0; i < values.Length; i++)
            {
                this.Add(values[i]);
            }
        }

        public TLayerPartitionSet()
        {
        }

        /// <summary>
        /// Copies the elements of set into a new, independent set that uses the default equality
        /// comparer. A null set throws ArgumentNullException.
        /// </summary>
        public TLayerPartitionSet(HashSet<TLayerPartition> set)
            : base(set)
        {
        }
    }
}

namespace PCB
{
    [ClassInterface(ClassInterfaceType.None)]
    sealed public class TV6_LayerSet : HashSet<TV6_Layer>
    {
        public TV6_LayerSet(params TV6_Layer[] values)
        {
            for (int i = 0; i < values.Length; i++)
            {
                this.Add(values[i]);
            }
        }

        public TV6_LayerSet()
        {
        }

        public TV6_LayerSet(HashSet<TV6_Layer> set)
            : base(set)
        {
        }
    }
}

namespace PCB
{
    [ClassInterface(ClassInterfaceType.None)]
    sealed public class TObjectSet : HashSet<TObjectId>
    {
        public TObjectSet(params TObjectId[] values)
        {
            for (int i = 0; i < values.Length; i++)
            {
                this.Add(values[i]);
            }
        }

        public TObjectSet()
        {
        }

        public TObjectSet(HashSet<TObjectId> set)
            : base(set)
        {
        }
    }
}

namespace PCB
{
    [ClassInterface(ClassInterfaceType.None)]
    sealed public class TRuleSet : HashSet<TRuleKind>
    {
        public TRuleSet(params TRuleKind[] values)
        {
            for (int i = 0; i < values.Length; i++)
            {
                this.Add(values[i]);
            }
        }

        public TRuleSet()
        {
        }

        public TRuleSet(HashSet<TRuleKind> set)
            : base(set)
        {
        }
    }
}

namespace PCB
{
    /// <summary>
    /// Follows the same constructor rules as the four set types above.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    sealed public class TTestpointAllowedSideSet : HashSet<TTestpointAllowedSide>
    {
        public TTestpointAllowedSideSet(params TTestpointAllowedSide[] values)
        {
            for (int i = 0; i < values.Length; i++)
            {
                this.Add(values[i]);
            }
        }

        public TTestpointAllowedSideSet()
        {
        }

        public TTestpointAllowedSideSet(HashSet<TTestpointAllowedSide> set)
            : base(set)
        {
        }
    }
}
