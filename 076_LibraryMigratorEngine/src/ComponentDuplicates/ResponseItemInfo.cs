/*
 * Immutable record of one response item: a Hrid with its parameter data and part choice data as
 * strings, all set once in the constructor.
 */
namespace LibraryMigrator.Engine.ComponentDuplicates
{
    public class ResponseItemInfo
    {
        #region Properties

        public string Hrid { get; }

        public string ParameterData { get; }

        public string PartChoiceData { get; }

        #endregion

        #region Constructors

        public ResponseItemInfo(string hrid, string parameterData, string partChoiceData)
        {
            Hrid = hrid;
            ParameterData = parameterData;
            PartChoiceData = partChoiceData;
        }

        #endregion
    }
}
