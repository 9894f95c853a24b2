namespace MELMELIA.Runtime.Circuit
{
    public partial class RTLogicBlock
    {
        /// <summary>
        /// Adds a constraint set by a test statement: it displaces older scanned constraints that
        /// conflict with it (the non-strict mode of <see cref="AddConstraint(RTLogicConstraint, bool)"/>).
        /// </summary>
        public bool AddConstraint(RTLogicConstraint constraint) => AddConstraint(constraint, false);
    }
}
