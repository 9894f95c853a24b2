/*
 * Holds a designator, source unique id and unique id as public properties. The IMBA_ECOProperties
 * Get/Set methods read and write those same properties, so code using either route sees the same
 * values. Nothing is validated, and each value stays null until it is set.
 */
using RT_MBA.DataModel;

namespace CSharpPlugin
{
	public class MBA2ECOProperties : IMBA_ECOProperties
	{
        #region Instance properties

        public string Designator { get; set; }

        public string SourceUniqueID { get; set; }

        public string UniqueID { get; set; }

        #endregion

        public string GetDesignator()
        {
            return Designator;
        }

        public string GetSourceUniqueID()
        {
            return SourceUniqueID;
        }

        public string GetUniqueID()
        {
            return UniqueID;
        }

        public void SetDesignator(string argValue)
        {
            Designator = argValue;
        }

        public void SetSourceUniqueID(string argValue)
        {
            SourceUniqueID = argValue;
        }

        public void SetUniqueID(string argValue)
        {
            UniqueID = argValue;
        }
	}
}
