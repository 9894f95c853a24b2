/*
 * Base type for schematic objects tracked during signal creation. It pairs an object kind and a
 * core object with the hierarchy path where it occurs, and can link it to one global and one local
 * signal. Two instances are equal when kind, core object id and hierarchy path all match.
 * EqualsWithoutHierarchy drops the path check, so it matches the same object across sheet
 * instances.
 */
using System;
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.SignalCreator.Project;
using Rt_Schematic;

namespace Melnotro.Sch.SignalCreator.Model
{
    [System.Diagnostics.DebuggerDisplay("{Type}")]
    public abstract class BaseObjectInfo : Layer3ObjectBase, IEquatable<BaseObjectInfo>
    {
        public TObjectId Type { get; }
        public CoreObject Value { get; }
        public HierarchyPath HierarchyPath { get; }
        public GlobalSignalInfo GlobalSignal { get; private set; }
        public LocalSignalInfo LocalSignal { get; private set; }

        protected BaseObjectInfo(Layer3Id id, TObjectId type, CoreObject value, HierarchyPath hierarchyPath)
            : base(id)
        {
            Type = type;
            Value = value;
            HierarchyPath = hierarchyPath;
        }

        /// <summary>
        /// Any SignalInfo that is neither global nor local is ignored; a second call of the same
        /// kind replaces the earlier link.
        /// </summary>
        public void SetSignal(SignalInfo signal)
        {
            switch (signal)
            {
                case GlobalSignalInfo globalSignalInfo:
                    GlobalSignal = globalSignalInfo;
                    break;
                case LocalSignalInfo localSignalInfo:
                    LocalSignal = localSignalInfo;
                    break;
            }
        }

        public override bool Equals(object obj)
        {
            return obj is BaseObjectInfo other && Equals(other);
        }

        public bool Equals(BaseObjectInfo other)
        {
            return EqualsWithoutHierarchy(other) && HierarchyPath.Equals(other.HierarchyPath);
        }

        public bool EqualsWithoutHierarchy(BaseObjectInfo other)
        {
            // Returns false for null; Type is compared together with the core object's id, not the
            // object reference.
            return other != null && Type == other.Type && Value.Id == other.Value.Id;
        }

        /// <summary>
        /// The hash leaves Type out, which stays consistent with Equals because equal objects share
        /// Value.Id and HierarchyPath.
        /// </summary>
        public override int GetHashCode()
        {
            // ReSharper disable NonReadonlyMemberInGetHashCode
            return unchecked((19 * 31) + Value.Id.GetHashCode()) * 31 + HierarchyPath.GetHashCode();
            // ReSharper restore NonReadonlyMemberInGetHashCode
        }
    }
}
