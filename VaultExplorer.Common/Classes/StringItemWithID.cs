using System.Collections.Generic;

namespace VaultExplorer.Common.Classes
{
    /// <summary>
    /// A text shown in a list with the identifier it stands for (a part, a parameter, an attachment).
    /// </summary>
    public class StringItemWithID
    {
        public StringItemWithID(string id, string value)
        {
            ID = id;
            Item = value;
        }

        public StringItemWithID(KeyValuePair<string, string> pair)
            : this(pair.Key, pair.Value)
        {
        }

        public string ID { get; set; }

        public string Item { get; set; }

        /// <summary>The object the item was made from, or a row key.</summary>
        public object Tag { get; set; }

        public override string ToString() => Item;
    }
}
