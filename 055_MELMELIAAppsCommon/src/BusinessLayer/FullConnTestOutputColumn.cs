/*
 * Immutable record of a net name, pin name and column index that counts as equal to another only
 * when all three values match.
 */
namespace MELMELIA.AppsCommon.BusinessLayer
{
    public class FullConnTestOutputColumn
    {
        public string Net { get; }
        public string Pin { get; }
        public int OriginalColumnIndex { get; }
        public FullConnTestOutputColumn(string net,
                                        string pin,
                                        int originalColumnIndex)
        {
            Net = net;
            Pin = pin;
            OriginalColumnIndex = originalColumnIndex;
        }

        /// <summary>
        /// A different type becomes null through the as cast, so the typed overload returns false.
        /// </summary>
        public override bool Equals(object obj) => Equals(obj as FullConnTestOutputColumn);

        public bool Equals(FullConnTestOutputColumn other)
        {
            if (other == null)
            {
                return false;
            }

            // String inequality is ordinal and case-sensitive, and two null names count as equal.
            if (Net != other.Net)
            {
                return false;
            }

            if (Pin != other.Pin)
            {
                return false;
            }

            // The same net and pin at column 3 and at column 5 stay distinct.
            if (OriginalColumnIndex != other.OriginalColumnIndex)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Hashes exactly the fields Equals compares, so equal columns always share a hash.
        /// </summary>
        public override int GetHashCode() => System.HashCode.Combine(Net, Pin, OriginalColumnIndex);
    }
}
