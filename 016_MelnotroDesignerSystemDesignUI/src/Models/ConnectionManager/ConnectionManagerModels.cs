using System;
using System.Collections.Generic;
using Melnotro.Designer.SystemDesign.Common.Infrastructure.Models;

namespace Melnotro.Designer.SystemDesign.UI.Models.ConnectionManager
{
    /// <summary>How the user resolved a pin net-name conflict in the connection manager.</summary>
    public enum ResolveType
    {
        KeepCurrent,
        AcceptOld,
        SwapWire,
        SwapPins,
        SwapPinSequence
    }

    /// <summary>An action the connection manager can do and undo.</summary>
    public interface IAtomicAction
    {
        void ExecuteAction();
        void RollbackAction();
    }

    /// <summary>A user's action on one connection address row.</summary>
    public interface IUserAction
    {
        ConnectionAddressModel Source { get; }
        bool CanApply(ConnectionAddressModel source);
    }

    /// <summary>A renamed external net of a pin.</summary>
    public class RenamedExternalNetName : UserActionResult
    {
        public int PinId { get; set; }
    }

    /// <summary>A renamed net of one physical connection.</summary>
    public class RenameInternalNetName : UserActionResult
    {
        public int PhysicalConnectionId { get; set; }
    }

    /// <summary>A resolved pin net-name conflict; SwappedPins maps a pin id to its new net name.</summary>
    public class ResolvedConflict : UserActionResult
    {
        public int ConflictId { get; set; }
        public ResolveType? ResolveType { get; set; }
        public Dictionary<int, string> SwappedPins { get; set; } = new Dictionary<int, string>();
    }

    /// <summary>One pin at one end of a conflicting connection.</summary>
    public class PinModel : ObservableObject
    {
        public int PartId { get; set; }
        public string PartName { get; set; }
        public int ModuleId { get; set; }
        public string ModuleName { get; set; }
        public int PinId { get; set; }
        public string PinName { get; set; }
        public string NetName { get; set; }
        public string OldNetName { get; set; }
        public bool IsConflictSource { get; set; }
    }

    public interface IModuleNetConflict
    {
        ResolveType? ResolveType { get; set; }
        bool IsChanged { get; set; }
        bool IsResolved { get; set; }
    }

    /// <summary>The conflict of one pin's net name, with the pins at both ends of its wire.</summary>
    public class ModuleNetConflict : ObservableObject, IModuleNetConflict
    {
        private bool isResolved;

        public ModuleNetConflict(int conflictId)
        {
            ConflictId = conflictId;
        }

        public int ConflictId { get; }
        public PinModel FromPin { get; set; }
        public PinModel ToPin { get; set; }
        public ConnectionAddressModel SourceModel { get; set; }
        public ResolveType? ResolveType { get; set; }
        public bool IsChanged { get; set; }

        public bool IsResolved
        {
            get { return isResolved; }
            set { SetAndNotify(ref isResolved, value); }
        }
    }

    /// <summary>Two conflicts that are each other's old and current net; they resolve together.</summary>
    public class ModuleNetPairConflict : IModuleNetConflict
    {
        public ModuleNetPairConflict(ModuleNetConflict first, ModuleNetConflict second)
        {
            First = first;
            Second = second;
        }

        public ModuleNetConflict First { get; }
        public ModuleNetConflict Second { get; }

        public ResolveType? ResolveType
        {
            get { return First.ResolveType; }
            set { First.ResolveType = value; Second.ResolveType = value; }
        }

        public bool IsChanged
        {
            get { return First.IsChanged || Second.IsChanged; }
            set { First.IsChanged = value; Second.IsChanged = value; }
        }

        public bool IsResolved
        {
            get { return First.IsResolved && Second.IsResolved; }
            set { First.IsResolved = value; Second.IsResolved = value; }
        }
    }

    /// <summary>One end of a connection row: module, part, pin, net and the mated pin.</summary>
    public class ModuleNetModel : ObservableObject
    {
        private string netName;
        private string pinName;

        /// <summary>While set, a net name change is not counted as a user edit.</summary>
        public bool Initializing { get; set; }
        public bool IsModified { get; private set; }
        public bool IsPinExist { get; set; }
        public bool IsEmptyModel { get; set; }
        public int PinId { get; set; }
        public string ModuleName { get; set; }
        public string PartName { get; set; }
        public string MatedPartName { get; set; }
        public string MatedPinName { get; set; }
        public IModuleNetConflict Conflict { get; set; }

        public string PinName
        {
            get { return pinName; }
            set { SetAndNotify(ref pinName, value); }
        }

        public string NetName
        {
            get { return netName; }
            set
            {
                if (SetAndNotify(ref netName, value) && !Initializing)
                    IsModified = true;
            }
        }
    }

    /// <summary>One physical connection row of the connection manager.</summary>
    public class ConnectionAddressModel : ObservableObject
    {
        private string netName;

        public int ConnectionId { get; set; }
        public int PhysicalConnectionId { get; set; }
        public string ConnectionText { get; set; }
        public string Designator { get; set; }
        public bool CanSwap { get; set; }
        public bool CanEditNet { get; set; }
        public ModuleNetModel FromModuleNet { get; set; }
        public ModuleNetModel ToModuleNet { get; set; }

        public string NetName
        {
            get { return netName; }
            set { SetAndNotify(ref netName, value); }
        }
    }
}
