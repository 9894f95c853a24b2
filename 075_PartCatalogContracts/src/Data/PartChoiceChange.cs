/*
 * Data contract that pairs a PartChoice with the ActionPartChoice to apply to it;
 * UpsertPartChoices receives a list of these.
 */
using System.Runtime.Serialization;

namespace PartCatalog.Contracts.Data
{
        [DataContract(Namespace = "http://PartCatalog2.melnotro.com/")]
        public class PartChoiceChange
        {
            [DataMember]
            public ActionPartChoice Action { get; set; }
            [DataMember]
            public PartChoice PartChoice { get; set; }
        }
}
