/*
 * Describes a configuration change applied to a test device on a board. Equality and hashing
 * identify it by board, device reference and configuration key, not by the configured value. The
 * board name starts as null and is set afterwards through SetBoardName.
 */
using MELMELIA.ProjectClasses.Config;

namespace MELMELIA.ProjectClasses.Variants
{
    public class ConfigurationVariation : Variation, MELMELIA.Collections.IDeepEquatable<ConfigurationVariation>
    {
        /// <summary>
        /// Stays null until SetBoardName is called, so BoardName, ElementKey and equality depend on
        /// that call happening first.
        /// </summary>
        private string m_boardName = null;

        public ConfigurationVariation(ConfigValue configValueChanges)
        {
            Config = configValueChanges;
        }

        public ConfigValue Config { get; }

        public override string BoardName => m_boardName;

        /// <summary>
        /// For board "B1", reference "U3" and key "K" this gives "B1.U3.K"; with no board name set
        /// it gives ".U3.K".
        /// </summary>
        public override string ElementKey => BoardName + "." + Config.Reference + "." + Config.Key;

        public void SetBoardName(string name)
        {
            m_boardName = name;
        }

        public override MELMELIA.Errors.Error CreateMissingRootElementError()
        {
            return new MELMELIA.Errors.Error($"Test device with reference '{Config.Reference}' was not found on board '{BoardName}'. Failed to apply {Config.Key} configuration variation.");
        }

        public override bool DeepEquals(Variation other) => DeepEquals(other as ConfigurationVariation);

        /// <summary>
        /// Two variations are equal when board, device reference and key match, even if their
        /// configured values differ.
        /// </summary>
        public bool DeepEquals(ConfigurationVariation other)
        {
            if (other == null)
            {
                return false;
            }

            if (BoardName != other.BoardName)
            {
                return false;
            }

            if (Config.Reference != other.Config.Reference)
            {
                return false;
            }

            if (Config.Key != other.Config.Key)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Reference is left out of the hash, but anything DeepEquals treats as equal still gets
        /// the same hash.
        /// </summary>
        public override int GetHashCode() => System.HashCode.Combine(BoardName, Config.Key);

        public override string ToString() => BoardName + ": (" + Config.Reference + " " + Config.VariableName + ")";
    }
}
