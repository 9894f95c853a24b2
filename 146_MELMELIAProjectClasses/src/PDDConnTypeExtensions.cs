using System;
using MELMELIA.Common;
using MELMELIA.Drawing;
using MELMELIA.Errors;
using MELMELIA.Locale;
using MELMELIA.NetClasses;
using MELMELIA.Preamble;
using MELMELIA.Reflection;
using MELMELIA.ProjectClasses.Connections;

namespace MELMELIA.ProjectClasses
{
    /// <summary>
    /// Extension methods for <see cref="PDDConnType"/> values.
    /// </summary>
    public static class PDDConnTypeExtensions
    {
        /// <summary>
        /// Returns the verb associated with a given connection type value.
        /// </summary>
        public static string GetVerb(this PDDConnType connType) =>
            EnumExtensions.GetAttribute<PddConnectionAttribute>(connType)?.Verb ?? "";

        /// <summary>
        /// Returns the description message which should be shown to the user when this
        /// type of connection is made between the two specified pins. Includes board names
        /// if they differ.
        /// </summary>
        public static FormattableString GetDescriptionMessage(this PDDConnType connType, PinDescriptor pin1, PinDescriptor pin2)
        {
            // Every PDDConnType must have a case here. Any other value throws an
            // ArgumentException.
            switch (connType)
            {
                case PDDConnType.Connect: return $"Joins pins {pin1.ToLink()} and {pin2.ToLink()}";
                case PDDConnType.Pull: return $"Pulls pin {pin1.ToLink()} to pin {pin2.ToLink()}";
                case PDDConnType.Couple: return $"Couples pins {pin1.ToLink()} and {pin2.ToLink()}";
                case PDDConnType.DiffTerm: return $"Differential termination between pins {pin1.ToLink()} and {pin2.ToLink()}";
                case PDDConnType.BiasTerm: return $"Bias termination between pins {pin1.ToLink()} and {pin2.ToLink()}";
            }
            throw new ArgumentException($"Unrecognised connection type: {connType}");
        }
    }
}
