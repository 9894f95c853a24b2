using System;

namespace MELMELIA.Odb
{
    /// <summary>
    /// Holds ODB++ product model data
    /// </summary>
    public class ProductModelInfo
    {
        /// <summary>
        /// Gets the name.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        public string Name { get; }

        /// <summary>
        /// Gets the ODB++ specification version.
        /// </summary>
        /// <value>
        /// The spec version.
        /// </value>
        public Version OdbVersion { get; }

        /// <summary>
        /// Gets the source application/EDA tool name.
        /// </summary>
        /// <value>
        /// The source application name.
        /// </value>
        public string Source { get; }

        /// <summary>
        /// Gets the creation date.
        /// </summary>
        public DateTime? CreationDate { get; }

        /// <summary>
        /// Gets the save date.
        /// </summary>
        public DateTime? SaveDate { get; }

        /// <summary>
        /// Gets the save application.
        /// </summary>
        /// <value>
        /// The save application.
        /// </value>
        public string SaveApp { get; }

        /// <summary>
        /// Gets the save user.
        /// </summary>
        /// <value>
        /// The save user.
        /// </value>
        public string SaveUser { get; }

        /// <summary>
        /// Gets the units.
        /// </summary>
        /// <value>
        /// The units.
        /// </value>
        public Units Units { get; }

        /// <summary>
        /// Gets the max uid.
        /// </summary>
        public uint MaxUid { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ProductModelInfo" /> class.
        /// </summary>
        public ProductModelInfo(
            string name = "",
            Version odbVersion = null,
            string source = "",
            DateTime? creationDate = null,
            DateTime? saveDate = null,
            string saveApp = null,
            string saveUser = null,
            Units? units = null,
            uint? maxUid = null)
        {
            // Null strings become empty, and a null version becomes 0.0, so these never return
            // null; SaveApp and SaveUser may stay null.
            Name = name ?? "";
            OdbVersion = odbVersion ?? new Version(0, 0);
            Source = source ?? "";
            CreationDate = creationDate;
            SaveDate = saveDate;
            SaveApp = saveApp;
            SaveUser = saveUser;
            // A missing units value falls back to the default of the Units enum.
            Units = units ?? default(Units);
            MaxUid = maxUid ?? default(uint);
        }
    }
}
