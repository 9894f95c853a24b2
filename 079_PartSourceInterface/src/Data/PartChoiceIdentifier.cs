namespace PartSource.Interface.Data
{
    /// <summary>
    /// One Part Choice Identifier is corresponding to one Part Choice which links to one Part to one PartSource
    /// </summary>
    /// <seealso cref="PartSource.Interface.Data.PartIdentifier" />
    public class PartChoiceIdentifier : PartIdentifier
    {
        /// <summary>
        /// Gets or sets the part choice unique identifier.
        /// </summary>
        /// <value>
        /// The part choice unique identifier.
        /// </value>
        public string PartChoiceGuid { get; set; }

        /// <summary>
        /// Gets or sets the  type of the part choice. Refer to the DkObjectTypes
        /// <object TypeId="40040" Name="IntegratedPartsSource" />
        /// <object TypeId="40041" Name="OdbcTableLinkedPartsSource" />
        /// <object TypeId="40042" Name="MpnLinkedPartsSource" />
        /// for the latest definitions
        /// </summary>
        /// <value>
        /// The type of the part choice.
        /// </value>
        public int PartChoiceType { get; set; }

        /// <summary>
        /// Gets or sets the part source unique identifier.
        /// </summary>
        /// <value>
        /// The part source unique identifier.
        /// </value>
        public string PartSourceGuid { get; set; }
    }
}
