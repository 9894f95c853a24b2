namespace MELMELIA.Bsdl.Parser
{
    /// <summary>
    /// Group of properties that can be associated with a 1149.6 port list.
    /// </summary>
    internal class Dot6PortProperties
    {
        public int ACSelect { get; }
        public double? LPConstant { get; }
        public double? HPConstant { get; }
        public bool OnChip { get; }

        /// <summary>
        /// Default constructor, used when no properties were supplied at all.
        /// </summary>
        public Dot6PortProperties()
            : this(-1)
        {
        }

        /// <summary>
        /// Standard constructor for object of this type.
        /// </summary>
        /// <param name="acSelect">
        /// The number of the AC select cell relative to the other 1149.6 AC select cells. -1 if not specified,
        /// and if there are multiple 1149.6 ports, -1 is not valid.
        /// </param>
        /// <param name="lpConstant">Low-pass constant associated with a 1149.6 port.</param>
        /// <param name="hpConstant">High-pass constant associated with a 1149.6 port.</param>
        /// <param name="onChip">Is the port on package? If false, port is off-chip.</param>
        public Dot6PortProperties(int acSelect = -1, double? lpConstant = null, double? hpConstant = null, bool onChip = false)
        {
            ACSelect = acSelect;
            LPConstant = lpConstant;
            HPConstant = hpConstant;
            OnChip = onChip;
        }

        /// <summary>
        /// Merges two sets of 1149.6 properties together. <paramref name="other"/>'s values take
        /// precedence over <c>this</c>'s values.
        /// </summary>
        /// <param name="other">The second <see cref="Dot6PortProperties"/> set to merge. The other's properties
        /// always override <c>this</c>'s properties.
        /// </param>
        /// <returns>A <see cref="Dot6PortProperties"/> merging the two sets together.</returns>
        public Dot6PortProperties MergeProperties(Dot6PortProperties other)
        {
            // Constants merge per field: other wins wherever it has a value, otherwise this one is
            // kept.
            double? newLp = other.LPConstant ?? this.LPConstant;
            double? newHp = other.HPConstant ?? this.HPConstant;
            // Only a positive AC select from other overrides; with other at 0 or -1, this value is
            // kept.
            int newAc = other.ACSelect > 0 ? other.ACSelect : this.ACSelect;
            // OnChip is ORed, so once either set is on-chip the merged result is on-chip.
            bool newOnChip = other.OnChip | this.OnChip;
            return new Dot6PortProperties(newAc, newLp, newHp, newOnChip);
        }

        /// <summary>
        /// When no 1149.6 properties are supplied, the default is to have a "null" properties. Which basically means all defaults, and
        /// off-chip.
        /// </summary>
        public static Dot6PortProperties Null = new Dot6PortProperties();
    }

}
