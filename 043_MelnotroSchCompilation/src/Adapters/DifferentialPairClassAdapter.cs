/*
 * Groups differential pairs into a named class and gives the rule-scope expression for it. For a
 * class named DP1, GetRuleScope returns InDifferentialPairClass('DP1').
 */
using RT_Workspace;

namespace Melnotro.Sch.Compilation.Adapters
{
    using SignalCreator.Model;

    public class DifferentialPairClassAdapter : ObjectClassAdapter, IDifferentialPairClass
    {
        public DifferentialPairClassAdapter(Layer3Id id, string name, DocumentFlattenedAdapter ownerDocument) : base(id, name, ownerDocument)
        {}

        internal override IDMObjectType ObjectType()
        {
            return IDMObjectType.eDifferentialPairClass;
        }

        public void AddDifferentialPair(DifferentialPairAdapter differentialPair, string differentialPairName)
        {
            // Unlike AddNet on a pair, this sets no member limit, and the result of AddMember is
            // not used.
            AddMember(differentialPair, differentialPairName);
        }

        #region DesignItem

        public override TWorkspaceObjectId DM_ObjectKind() => TWorkspaceObjectId.eDifferentialPairClass;
        
        #endregion

        public override string GetRuleScope()
        {
            return $"InDifferentialPairClass('{DM_Name()}')";
        }
    }
}
