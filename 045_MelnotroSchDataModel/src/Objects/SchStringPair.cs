/*
 * An immutable pair of strings set once in the constructor and read back through two getters; the
 * values are stored exactly as given.
 */
using RT_SchDataModel;
using Rt_Schematic;



namespace Melnotro.Sch.DataModel.Objects
{
    public class SchStringPair : ISchStringPair
    {
        public SchStringPair(string first, string second)
        {
            this.first = first;
            this.second = second;
        }

        public string GetFirst()
        {
            return first;
        }

        public string GetSecond()
        {
            return second;
        }

        private readonly string first;
        private readonly string second;
    }
}
