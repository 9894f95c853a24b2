/*
 * Holds a named class of adapter objects on one owner document, as two parallel lists: the member
 * objects and the names they were added under. AddMember appends to both lists together, so index
 * i refers to the same member in MemberCount/GetMemberObject and in DM_MemberCount/DM_Members.
 */
using System.Collections.Generic;
using Melnotro.Sch.SignalCreator.Model;
using RT_Workspace;

namespace Melnotro.Sch.Compilation.Adapters
{
    public abstract class ObjectClassAdapter : BaseAdapter, IObjectClass
    {
        #region Private fields
        private readonly string name;
        private readonly DocumentBaseAdapter ownerDocument;
        /// <summary>
        /// Kept in step with membersNames; both are appended only inside AddMember.
        /// </summary>
        private readonly List<BaseAdapter> members = new List<BaseAdapter>();
        private readonly List<string> membersNames = new List<string>();
        #endregion

        #region Constructors
        protected ObjectClassAdapter(Layer3Id id, string name, DocumentBaseAdapter ownerDocument) : base(id)
        {
            this.name = name;
            this.ownerDocument = ownerDocument;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Returns false and adds nothing when an equal member already exists, so the name supplied
        /// with a rejected duplicate is dropped.
        /// </summary>
        protected bool AddMember(BaseAdapter member, string memberName)
        {
            var exists = members.Exists(m => MemberEquals(m, member));
            if (exists)
                return false;

            members.Add(member);
            membersNames.Add(memberName);
            return true;
        }
        #endregion

        #region Virtual Methods
        /// <summary>
        /// By default two members are equal when their Ids are equal; subclasses can widen or
        /// narrow this.
        /// </summary>
        protected virtual bool MemberEquals(BaseAdapter obj1, BaseAdapter obj2)
        {
            return obj1.Id.Equals(obj2.Id);
        }
        #endregion

        #region BaseAdapter
        public override string DM_LongDescriptorString()
        {
            return DM_Name();
        }

        public override IDocument DM_OwnerDocument()
        {
            return this.ownerDocument;
        }

        public override int MemberCount()
        {
            return this.members.Count;
        }

        public override IDMObject GetMemberObject(int index)
        {
            return members[index];
        }
        #endregion

        #region IObjectClass members

        public string DM_Name()
        {
            return name;
        }

        public int DM_MemberCount()
        {
            return membersNames.Count;
        }

        public string DM_Members(int index)
        {
            return membersNames[index];
        }
        #endregion
    }
}
