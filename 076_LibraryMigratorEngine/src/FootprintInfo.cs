using System.Runtime.Serialization;

namespace LibraryMigrator.Engine
{
    #region Class: FootprintInfo

    /// <summary>
    /// Footprint info class contains footprint's index and is DefaultFootprint? flag.
    /// </summary>
    [DataContract]
    public class FootprintInfo
    {
        #region Public properties

        /// <summary>
        /// Gets or sets the index of the footprint.
        /// </summary>
        /// <value>The index of the footprint.</value>
        [DataMember]
        public int FootprintIndex { get; set; }

        /// <summary>
        /// Gets or sets the flag is DefaultFootprint?
        /// </summary>
        /// <value><c>true</c> if the flag is DefaultFootprint?; otherwise, <c>false</c>.</value>
        [DataMember]
        public bool IsDefaultFootprint { get; set; }

        #endregion
    }

    #endregion
}
