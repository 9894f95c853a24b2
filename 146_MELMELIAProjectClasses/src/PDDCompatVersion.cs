/*
 * Defines the fixed set of PDD file compatibility levels. Each level has a number, a minimum
 * application version, a name, and a description of the feature that needs it. Each connection
 * class reports one of these levels, and a PDD file takes the maximum over its connections, never
 * below Base.
 */
using System;
using MELMELIA.NetClasses;
using MELMELIA.Preamble;

namespace MELMELIA.ProjectClasses
{
    /// <summary>
    /// Unique identifier for an xjpdd file compatibility version.
    /// </summary>
    public class PddCompatVersion : CompatVersion<PddCompatVersion>
    {
        public static PddCompatVersion None { get; } = new PddCompatVersion(0U, null, "None", "");
        public static PddCompatVersion Base { get; } = new PddCompatVersion(1U, new Version(1, 4, 0, 0), "Base", "");
        public static PddCompatVersion Dot6 { get; } = new PddCompatVersion(2U, new Version(2, 0, 102, 0), "Dot6", "The PDD file contains a coupled connection");
        public static PddCompatVersion DiffTerm { get; } = new PddCompatVersion(3U, new Version(2, 1, 101, 0), "DiffTerm", "The PDD file contains a differential termination resistor");
        public static PddCompatVersion BiasTerm { get; } = new PddCompatVersion(4U, new Version(3, 0, 100, 0), "BiasTerm", "The PDD file contains a bias termination resistor");

        /// <summary>
        /// The constructor is private, so these five static instances are the only values that
        /// exist.
        /// </summary>
        private PddCompatVersion(uint value, Version version, string name, string description)
            : base(value, version, name, description)
        {

        }
    }
}
