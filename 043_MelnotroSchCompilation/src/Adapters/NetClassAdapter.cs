/*
 * Represents a named net class whose members are nets in a flattened document. Membership equality
 * also accepts nets whose full names match regardless of case, and the design rule scope is built
 * as "InNetClass('name')".
 */
using System;
using Melnotro.Sch.SignalCreator.Model;
using RT_Workspace;

namespace Melnotro.Sch.Compilation.Adapters
{
    public class NetClassAdapter : ObjectClassAdapter, INetClass
    {
        public NetClassAdapter(Layer3Id id, string name, DocumentFlattenedAdapter ownerDocument)
            : base(id, name, ownerDocument)
        {
        }

        internal override IDMObjectType ObjectType()
        {
            return IDMObjectType.eNetClass;
        }

        public void AddNet(NetAdapter net, string netName)
        {
            AddMember(net, netName);
        }

        /// <summary>
        /// Objects the base comparison already treats as equal stay equal. Otherwise two nets count
        /// as the same member when their full net names match ordinally, ignoring case.
        /// </summary>
        protected override bool MemberEquals(BaseAdapter obj1, BaseAdapter obj2)
        {
            NetAdapter net1 = obj1 as NetAdapter;
            NetAdapter net2 = obj2 as NetAdapter;
            if (!base.MemberEquals(obj1, obj2))
            {
                return string.Equals(net1?.DM_FullNetName(), net2?.DM_FullNetName(), StringComparison.OrdinalIgnoreCase);
            }

            return true;
        }

        public override TWorkspaceObjectId DM_ObjectKind()
        {
            return TWorkspaceObjectId.eNetClass;
        }

        public override string GetRuleScope()
        {
            // For example, a class named Power gives the scope InNetClass('Power').
            return "InNetClass('" + DM_Name() + "')";
        }
    }
}
