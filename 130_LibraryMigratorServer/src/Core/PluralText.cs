/*
 * Builds a simple English plural by appending "s" unless the count is exactly one.
 */
namespace LibraryMigrator.Server.Core
{
    public class PluralText
    {
        #region Private fields

        private readonly string text;
        private readonly int value;

        #endregion Private fields

        #region Public constructors

        public PluralText(string text, int value)
        {
            this.text = text;
            this.value = value;
        }

        #endregion Public constructors

        #region Public methods

        public override string ToString()
        {
            // Example: ("Footprint", 1) gives "Footprint", while counts of 0, 2 or -1 give
            // "Footprints".
            if (this.value == 1)
            {
                return this.text;
            }

            return this.text + "s";
        }

        #endregion Public methods
    }
}
