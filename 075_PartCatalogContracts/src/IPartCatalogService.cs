/*
 * Declares the part catalog WCF service: part sources and their options, search index rebuilds,
 * part searches, stored part choices and component dynamic data, plus the ActionPartChoice enum
 * used by part choice changes. Every operation takes a session id first and declares
 * AuthenticationFault and ParameterFault. The operations that change state (upserts, removals,
 * state changes and index rebuilds) also declare AuthorizationFault. The fault types a client is
 * told to expect per operation are exactly those listed in its FaultContract attributes, so a new
 * fault type also needs an attribute here.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ServiceModel;
using PartCatalog.Contracts.Data;
using PartCatalog.Contracts.Fault;

namespace PartCatalog.Contracts
{
    [ServiceContract(Namespace = "http://PartCatalog2.melnotro.com/")]
    public interface IPartCatalogService
    {
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ParameterFault))]
        [OperationContract]
        List<PartSourceOptions> GetPartSourceOptions(string sessionId);

        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ParameterFault))]
        [OperationContract]
        List<PartSource> GetActiveSuppliers(string sessionId);

        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ParameterFault))]
        [OperationContract]
        List<PartSource> GetPartSources(string sessionId);

        /// <summary>
        /// Returns the single options record for one source guid, while GetPartSourceOptions takes
        /// no guid and returns a list.
        /// </summary>
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ParameterFault))]
        [OperationContract]
        PartSourceOptions GetPartSourceOptionsByPartSource(string sessionId, string partSourceGuid);

        [FaultContract(typeof(AuthorizationFault))]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ParameterFault))]
        [OperationContract]
        void UpsertPartSourceOptions(string sessionId, PartSourceOptions supplierOption);

        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ParameterFault))]
        [OperationContract]
        PartSource GetPartSource(string sessionId, string partSourceGuid);

        /// <summary>
        /// Returns a string, unlike the other upsert operations, which return void.
        /// </summary>
        [FaultContract(typeof(AuthorizationFault))]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ParameterFault))]
        [OperationContract]
        string UpsertPartSource(string sessionId, PartSource partSource);

        [FaultContract(typeof(AuthorizationFault))]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ParameterFault))]
        [OperationContract]
        void RemovePartSource(string sessionId, string partSourceGuid);

        [FaultContract(typeof(AuthorizationFault))]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ParameterFault))]
        [OperationContract]
        void ChangeStatePartSource(string sessionId, string partSourceGuid, bool activeState);

        /// <summary>
        /// Returns one SearchIndexState for the given source; the by-names variant returns a list
        /// and the by-component variant returns nothing, so component rebuilds give the caller no
        /// state back.
        /// </summary>
        [FaultContract(typeof(AuthorizationFault))]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ParameterFault))]
        [OperationContract]
        SearchIndexState RebuildSearchIndex(string sessionId, string partSourceGuid);

        [FaultContract(typeof(AuthorizationFault))]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ParameterFault))]
        [OperationContract]
        List<SearchIndexState> RebuildSearchIndexByPartSourceNames(string sessionId, List<string> partSourceNames);

        [FaultContract(typeof(AuthorizationFault))]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ParameterFault))]
        [OperationContract]
        void RebuildSearchIndexByComponentGuids(string sessionId, List<string> componentGuids);

        /// <summary>
        /// The three searches share PartSearchRequest and return a sequence of PartSearchResponse,
        /// each tagged with a part source; paging comes from PageSize and Offset in the request.
        /// </summary>
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ParameterFault))]
        [OperationContract]
        IEnumerable<PartSearchResponse> SearchPartByKeyWord(string sessionId, PartSearchRequest searchRequest);

        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ParameterFault))]
        [OperationContract]
        IEnumerable<PartSearchResponse> SearchPartBySupplierPartNumber(string sessionId, PartSearchRequest searchRequest);

        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ParameterFault))]
        [OperationContract]
        IEnumerable<PartSearchResponse> SearchPartByManufacturerPartNumber(string sessionId,
            PartSearchRequest searchRequest);

        /// <summary>
        /// Each PartChoiceChange carries its own ActionPartChoice, so one call can mix additions,
        /// removals and upserts; an item whose action was never set carries None (0).
        /// </summary>
        [FaultContract(typeof(AuthorizationFault))]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ParameterFault))]
        [OperationContract]
        void UpsertPartChoices(string sessionId, List<PartChoiceChange> changesPartChoices);

        /// <summary>
        /// Looks up choices by part identity rather than by component; the Multiple variant takes a
        /// list of identifiers in one call.
        /// </summary>
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ParameterFault))]
        [OperationContract]
        IEnumerable<PartChoice> GetPartChoicesInfo(string sessionId, PartIdentifier partIdentifier);

        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ParameterFault))]
        [OperationContract]
        IEnumerable<PartChoice> GetMultiplePartChoicesInfo(string sessionId, List<PartIdentifier> listOfIdentifier);

        [FaultContract(typeof(AuthorizationFault))]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ParameterFault))]
        [OperationContract]
        void RemovePartChoicesByComponent(string sessionId, string componentGuid);

        [FaultContract(typeof(AuthorizationFault))]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ParameterFault))]
        [OperationContract]
        void RemovePartChoicesByMultipleComponents(string sessionId, List<string> componentGuids);

        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ParameterFault))]
        [OperationContract]
        List<PartChoice> GetPartChoicesByComponent(string sessionId, string componentGuid);

        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ParameterFault))]
        [OperationContract]
        List<PartChoice> GetPartChoicesByMultipleComponents(string sessionId, List<string> componentGuids);

        /// <summary>
        /// options is a plain list of strings, with no typed enum to check its entries.
        /// </summary>
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ParameterFault))]
        [OperationContract]
        List<ComponentDynamicData> GetComponentDynamicData(string sessionId, List<string> componentGuids, List<string> options);
    }
}

namespace PartCatalog.Contracts.Data
{
    /// <summary>
    /// DataContractSerializer sends enum members by name, so renaming a member changes the wire
    /// format, while its number does not appear there.
    /// </summary>
    [DataContract(Namespace = "http://PartCatalog2.melnotro.com/")]
    public enum ActionPartChoice
    {
        [EnumMember]
        None = 0,
        [EnumMember]
        Added = 1,
        [EnumMember]
        Removed = 2,
        [EnumMember]
        UpdateToInternalId = 3,
        [EnumMember]
        Upsert = 4,
    }
}
