namespace DXP
{
    using System.Collections.Generic;
    using System.Windows.Forms;
    using System.Runtime.InteropServices;

    /// <summary>
    /// A Set from the enumeration tULB_ReleasedFileType
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class TULB_ReleasedFileTypeSet : HashSet<TULB_ReleasedFileType>
    {
        /// <summary>
        /// Constructor creating a new TULB_ReleasedFileTypeSet from a set of TULB_ReleasedFileType variables
        /// </summary>
        /// <param name="values">Values</param>
        public TULB_ReleasedFileTypeSet(params TULB_ReleasedFileType[] values)
        {
            // A null array throws here, because foreach cannot enumerate null. A call with no
            // arguments leaves the set empty.
            foreach (TULB_ReleasedFileType value in values)
            {
                // HashSet.Add ignores a value that is already present, so passing the same flag
                // twice still gives one entry.
                base.Add(value);
            }
        }

        /// <summary>
        /// Constructor creating a new TULB_ReleasedFileTypeSet
        /// </summary>
        public TULB_ReleasedFileTypeSet() : base() { }

        /// <summary>
        /// Constructor creating a new TULB_ReleasedFileTypeSet from a HashSet of TULB_ReleasedFileType variables
        /// </summary>
        /// <param name="set">Set</param>
        public TULB_ReleasedFileTypeSet(HashSet<TULB_ReleasedFileType> set) : base(set) { }
    }

    /// <summary>
    /// A Set from the enumeration TBrowseItemsOption
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class TBrowseItemsOptionSet : HashSet<TBrowseItemsOption>
    {
        /// <summary>
        /// Constructor creating a new TBrowseItemsOptionSet from a set of TBrowseItemsOption variables
        /// </summary>
        /// <param name="values">Values</param>
        public TBrowseItemsOptionSet(params TBrowseItemsOption[] values)
        {
            // A null array throws here, because foreach cannot enumerate null. A call with no
            // arguments leaves the set empty.
            foreach (TBrowseItemsOption value in values)
            {
                // Repeated values collapse to one entry, since Add does nothing for a value
                // already in the set.
                base.Add(value);
            }
        }

        /// <summary>
        /// Constructor creating a new TBrowseItemsOptionSet
        /// </summary>
        public TBrowseItemsOptionSet() : base() { }

        /// <summary>
        /// Constructor creating a new TBrowseItemsOptionSet from a HashSet of TBrowseItemsOption variables
        /// </summary>
        /// <param name="set">Set</param>
        public TBrowseItemsOptionSet(HashSet<TBrowseItemsOption> set) : base(set) { }
    }

    /// <summary>
    /// A Set from the enumeration TTaskUserActionType
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class TTaskUserActionTypeSet : HashSet<TTaskUserActionType>
    {
        /// <summary>
        /// Constructor creating a new TTaskUserActionTypeSet from a set of TTaskUserActionType variables
        /// </summary>
        /// <param name="values">Values</param>
        public TTaskUserActionTypeSet(params TTaskUserActionType[] values)
        {
            // A null array throws here, because foreach cannot enumerate null. A call with no
            // arguments leaves the set empty.
            foreach (TTaskUserActionType value in values)
            {
                // Repeated values collapse to one entry, since Add does nothing for a value
                // already in the set.
                base.Add(value);
            }
        }

        /// <summary>
        /// Constructor creating a new TTaskUserActionTypeSet
        /// </summary>
        public TTaskUserActionTypeSet() : base() { }

        /// <summary>
        /// Constructor creating a new TTaskUserActionTypeSet from a HashSet of TTaskUserActionType variables
        /// </summary>
        /// <param name="set">Set</param>
        public TTaskUserActionTypeSet(HashSet<TTaskUserActionType> set) : base(set) { }
    }

    /// <summary>
    /// A Set from the enumeration TTaskStateType
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class TTaskStateTypeSet : HashSet<TTaskStateType>
    {
        /// <summary>
        /// Constructor creating a new TTaskStateTypeSet from a set of TTaskStateType variables
        /// </summary>
        /// <param name="values">Values</param>
        public TTaskStateTypeSet(params TTaskStateType[] values)
        {
            // A null array throws here, because foreach cannot enumerate null. A call with no
            // arguments leaves the set empty.
            foreach (TTaskStateType value in values)
            {
                // Repeated values collapse to one entry, since Add does nothing for a value
                // already in the set.
                base.Add(value);
            }
        }

        /// <summary>
        /// Constructor creating a new TTaskStateTypeSet
        /// </summary>
        public TTaskStateTypeSet() : base() { }

        /// <summary>
        /// Constructor creating a new TTaskStateTypeSet from a HashSet of TTaskStateType variables
        /// </summary>
        /// <param name="set">Set</param>
        public TTaskStateTypeSet(HashSet<TTaskStateType> set) : base(set) { }
    }

    /// <summary>
    /// A Set from the enumeration TVaultExplorerPanels
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class TVaultExplorerPanelsSet : HashSet<TVaultExplorerPanels>
    {
        /// <summary>
        /// Constructor creating a new TVaultExplorerPanelsSet from a set of TVaultExplorerPanels variables
        /// </summary>
        /// <param name="values">Values</param>
        public TVaultExplorerPanelsSet(params TVaultExplorerPanels[] values)
        {
            // A null array throws here, because foreach cannot enumerate null. A call with no
            // arguments leaves the set empty.
            foreach (TVaultExplorerPanels value in values)
            {
                // Repeated values collapse to one entry, since Add does nothing for a value
                // already in the set.
                base.Add(value);
            }
        }

        /// <summary>
        /// Constructor creating a new TVaultExplorerPanelsSet
        /// </summary>
        public TVaultExplorerPanelsSet() : base() { }

        /// <summary>
        /// Constructor creating a new TVaultExplorerPanelsSet from a HashSet of TVaultExplorerPanels variables
        /// </summary>
        /// <param name="set">Set</param>
        public TVaultExplorerPanelsSet(HashSet<TVaultExplorerPanels> set) : base(set) { }
    }    

    /// <summary>
    /// A Set from the enumeration TVcsAddFlag
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class TVcsAddFlagSet : HashSet<TVcsAddFlag>
    {
        /// <summary>
        /// Constructor creating a new TVcsAddFlagSet from a set of TVcsAddFlag variables
        /// </summary>
        /// <param name="values">Values</param>
        public TVcsAddFlagSet(params TVcsAddFlag[] values)
        {
            // A null array throws here, because foreach cannot enumerate null. A call with no
            // arguments leaves the set empty.
            foreach (TVcsAddFlag value in values)
            {
                // Repeated values collapse to one entry, since Add does nothing for a value
                // already in the set.
                base.Add(value);
            }
        }

        /// <summary>
        /// Constructor creating a new TVcsAddFlagSet
        /// </summary>
        public TVcsAddFlagSet() : base() { }

        /// <summary>
        /// Constructor creating a new TVcsAddFlagSet from a HashSet of TVcsAddFlag variables
        /// </summary>
        /// <param name="set">Set</param>
        public TVcsAddFlagSet(HashSet<TVcsAddFlag> set) : base(set) { }
    }
}
