/*
 * Connects COM clients to a remote part catalog service over WCF. It converts between the COM-side
 * part choice and identifier interfaces and the service's data contracts. Each public entry point
 * builds a new service channel from serviceUrl and passes sessionId, so SetServiceURL and
 * SetSessionID must be called before anything else. Most entry points catch failures and report
 * them through a result object's success flag and message rather than throwing. Part source
 * metadata is fetched once per instance and cached, then used to fill in source names and choice
 * types. Batched service calls are used only when the vault reports the batch feature.
 */
using DXP;
using PartCatalog.Contracts;
using PartCatalog.Contracts.Data;
using PartCatalog.Contracts.Fault;
using SCH;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.ServiceModel;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

namespace PartCatalogInterface2
{
    /// <summary>
    /// AutoDispatch exposes a late-bound IDispatch class interface to COM clients. The DispId
    /// attributes on the public members fix their dispatch IDs, so those numbers must stay stable
    /// for existing callers.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    public class PartCatalog2 : SupportService, IPartCatalog2, IPartCatalog2Ext
    {
        /// <summary>
        /// Uses .NET character-class subtraction to build [\x00-\x1f-[\r\n\t]]+, which matches runs
        /// of control characters other than CR, LF and tab. The consts it combines are compile-time
        /// constants, so declaring them below this field does not leave it built from empty values.
        /// </summary>
        private static readonly string ReplaceRegexWithoutCarriageReturns = @"[" + RegexControlCharacters + "-[" + RegexCarriageReturns + RegexWhitespaceControlCharacters + "]]+";
        /// <summary>
        /// The full ASCII control range, from 0x00 through 0x1f.
        /// </summary>
        private const string RegexControlCharacters = @"\x00-\x1f";
        /// <summary>
        /// CR and LF are subtracted from the control range, so line breaks survive in cleaned
        /// descriptions.
        /// </summary>
        private const string RegexCarriageReturns = @"\r\n";
        /// <summary>
        /// Tab is also kept, so tab-separated text in descriptions is not collapsed.
        /// </summary>
        private const string RegexWhitespaceControlCharacters = @"\t";

        /// <summary>
        /// Lazily filled cache of the service's part sources. Once set it is never refreshed, even
        /// if the session or URL changes later. A null reply is not cached, so the next call asks
        /// the service again.
        /// </summary>
        private List<PartSource> partSourceList;
        /// <summary>
        /// Fallback source name used when a part choice's source GUID matches no active cached
        /// source. It is also the fixed source name in the single-identifier and per-item lookups.
        /// </summary>
        private const string ProviderName = "ODBC";
        /// <summary>
        /// Passed on every service call. It stays empty until a COM client calls SetSessionID.
        /// </summary>
        private string sessionId = string.Empty;
        /// <summary>
        /// Endpoint address for every channel. An empty value makes the Uri constructor throw when
        /// a channel is created.
        /// </summary>
        private string serviceUrl = string.Empty;
        private const string PartCatalog2BatchMethods = "PartCatalog2BatchMethods";
        /// <summary>
        /// Page size for batched requests. For example, 1,234 identifiers go out as three calls of
        /// 500, 500 and 234.
        /// </summary>
        private const int PageLengts = 500;

        public PartCatalog2()
        {
        }

        /// <summary>
        /// Builds a new binding and channel on each call, so every public method talks to whatever
        /// serviceUrl holds at that moment. The limits are raised to Int32.MaxValue so large
        /// catalog replies are not rejected by WCF's default message and string quotas.
        /// MaxBufferSize is kept equal to MaxReceivedMessageSize because buffered BasicHttpBinding
        /// requires the two to match.
        /// </summary>
        private IPartCatalogService CreatePartCatalogService()
        {
            var binding = new BasicHttpBinding();
            binding.MaxReceivedMessageSize = Int32.MaxValue;
            binding.MaxBufferSize = Int32.MaxValue;
            binding.MaxBufferPoolSize = Int32.MaxValue;
            binding.ReaderQuotas.MaxStringContentLength = Int32.MaxValue;
            binding.OpenTimeout = TimeSpan.FromMinutes(20);
            binding.SendTimeout = TimeSpan.FromMinutes(20);
            binding.ReceiveTimeout = TimeSpan.FromMinutes(20);
            binding.CloseTimeout = TimeSpan.FromMinutes(5);

            var uri = new Uri(serviceUrl);
            // An https address needs transport security. Without it, the plain BasicHttpBinding
            // would refuse the scheme.
            if (uri.Scheme == Uri.UriSchemeHttps)
            {
                binding.Security.Mode = BasicHttpSecurityMode.Transport;
            }

            return new PartCatalogService(serviceUrl, binding).Channel;
        }

        /// <summary>
        /// Asks the enterprise vault whether the batch service methods are available. It is
        /// re-evaluated on every call. A missing server manager or vault counts as not supported,
        /// so callers fall back to one request per item.
        /// </summary>
        private Boolean IsSupportBatchMetods()
        {

            IEDMS_DXPServerManager dxpManager = EDP.Utils.GetDXPServerManager();
            if (dxpManager == null)
            {
                return false;
            }

            IEDMS_Vault vault = dxpManager.GetEnterpriseVault();
            if (vault == null)
            {
                return false;
            }

            return vault.IsFeatureSupported(PartCatalog2BatchMethods);
        }

        /// <summary>
        /// Copies the four COM identifier fields into a service data contract. The COM object is
        /// not kept, so later edits to the copy do not reach the caller's list.
        /// </summary>
        private PartIdentifier ConvertPartChoiceInfo(IPartIdentifier argPartIdentifier)
        {

            return new PartIdentifier
            {
                PartSourceGuid = argPartIdentifier.GetPartSourceGUID(),
                PartId = argPartIdentifier.GetPartID(),
                Mpn = argPartIdentifier.GetMPN(),
                ManufacturerName = argPartIdentifier.GetManufacturerName()
            };
        }

        /// <summary>
        /// Loads the source list on first use and returns the cached list afterwards. Several
        /// methods call it before they convert results so that ConvertPartChoices can reuse it
        /// without another round trip.
        /// </summary>
        private List<PartSource> GetPartSourceList()
        {
            if (partSourceList == null)
            {
                var partCatalogService = this.CreatePartCatalogService();
                partSourceList = partCatalogService.GetPartSources(sessionId);
            }
            return partSourceList;
        }

        /// <summary>
        /// Derives a choice type when the service sent an unknown one. Alnevio maps to pctAlnevio.
        /// Odbc maps to pctOdbcMpn when there is no part ID and pctOdbcInternalId otherwise. Any
        /// other source type, including an unmatched source, maps to pctUnlinkedMpn.
        /// </summary>
        private TPartChoiceType GetPartChoiceType(PartSourceType partSourceType, string partId)
        {
            if (partSourceType == PartSourceType.Alnevio)
            {
                return TPartChoiceType.pctAlnevio;
            }

            if (partSourceType == PartSourceType.Odbc)
            {
                if (string.IsNullOrEmpty(partId))
                {
                    return TPartChoiceType.pctOdbcMpn;
                }

                return TPartChoiceType.pctOdbcInternalId;
            }

            return TPartChoiceType.pctUnlinkedMpn;
        }

        /// <summary>
        /// Appends one COM PartChoice4 per service choice to argDestination, tagging each with
        /// argActionPartChoice. The source name and type come from the first active cached source
        /// whose GUID matches. Without a match, the name stays ProviderName and the type keeps the
        /// enum's default.
        /// </summary>
        private void ConvertPartChoices(List<PartChoice> argSource, IPartChoice2List argDestination, TActionPartChoice argActionPartChoice)
        {
            foreach (PartChoice partChoiceExt in argSource)
            {
                string sourceName = ProviderName;
                var partSourceType = default(PartSourceType);

                var allSources = this.GetPartSourceList();
                if (allSources != null)
                {
                    var partSource = allSources.Where(item => item.IsActive && item.Guid.Equals(partChoiceExt.PartSourceGuid)).FirstOrDefault();
                    if (partSource != null)
                    {
                        sourceName = partSource.Name;
                        partSourceType = partSource.PartSourceType;
                    }
                }

                // Only a Type value outside TPartChoiceType is replaced, and the replacement is
                // written back onto the service object. Example: a choice with Type 99 from an
                // Odbc source and an empty PartId becomes pctOdbcMpn.
                if (!Enum.IsDefined(typeof(TPartChoiceType), partChoiceExt.Type))
                {
                    partChoiceExt.Type = (int)GetPartChoiceType(partSourceType, partChoiceExt.PartId);
                }

                // A null rank from the service becomes 0.
                var item = new PartChoice4(
                    partChoiceExt.Guid,
                    partChoiceExt.ComponentGuid,
                    sourceName,
                    partChoiceExt.PartSourceGuid,
                    partChoiceExt.PartId,
                    partChoiceExt.Mpn,
                    partChoiceExt.ManufacturerName,
                    partChoiceExt.Description,
                    partChoiceExt.Rank ?? 0,
                    partChoiceExt.Type,
                    argActionPartChoice);
                argDestination.Add(item);
            }

        }

        /// <summary>
        /// Makes one service call per component GUID and collects all the choices into a single
        /// list. If any call throws, the list is cleared, so callers never see a partial result
        /// alongside a failure.
        /// </summary>
        private PartChoice2ListResult GetItemPartChoicesBySingleComponent(List<string> argItemGUIDs)
        {
            var result = new PartChoice2ListResult();
            try
            {
                var service = this.CreatePartCatalogService();
                var sourceList = this.GetPartSourceList();

                foreach (var itemGUID in argItemGUIDs)
                {
                    var partChoiceList = service.GetPartChoicesByComponent(sessionId, itemGUID);

                    this.ConvertPartChoices(partChoiceList, result.GetPartChoiceList(), TActionPartChoice.apcUnknown);
                }
                return result;
            }
            catch (Exception e)
            {
                result.SetIsSuccess(false);
                result.SetErrorMessage(e.Message);
                result.GetPartChoiceList().Clear();
                return result;
            }
        }

        /// <summary>
        /// Sends component GUIDs in pages of PageLengts through the multi-component call. Failure
        /// handling matches the single-component path.
        /// </summary>
        private PartChoice2ListResult GetItemPartChoicesByMultipleComponent(List<string> argItemGUIDs)
        {
            var result = new PartChoice2ListResult();
            try
            {
                var service = this.CreatePartCatalogService();
                var sourceList = this.GetPartSourceList();

                // The page count is the item count divided by PageLengts, rounded up. For example,
                // 501 GUIDs give Ceiling(1.002) = 2 pages.
                for (int iCount = 0; iCount < Math.Ceiling(((double)argItemGUIDs.Count) / PageLengts); iCount++)
                {
                    // The last page takes only the remainder. With 501 GUIDs, page 1 is
                    // GetRange(500, 1) because 500 + 500 exceeds 501.
                    List<string> argItemGUIDSublist = argItemGUIDs.GetRange(iCount * PageLengts, iCount * PageLengts + PageLengts > argItemGUIDs.Count ? argItemGUIDs.Count - iCount * PageLengts : PageLengts);
                    if(argItemGUIDSublist.Count == 0)
                    {
                        break;
                    }

                    var partChoiceList = service.GetPartChoicesByMultipleComponents(sessionId, argItemGUIDSublist);

                    this.ConvertPartChoices(partChoiceList, result.GetPartChoiceList(), TActionPartChoice.apcUnknown);
                }
                return result;
            }
            catch (Exception e)
            {
                result.SetIsSuccess(false);
                result.SetErrorMessage(e.Message);
                result.GetPartChoiceList().Clear();
                return result;
            }
        }
        
        /// <summary>
        /// The per-identifier path used when batch methods are unavailable. It makes one
        /// GetPartChoicesInfo call per identifier, then applies manufacturer alias correction over
        /// the whole accumulated list.
        /// </summary>
        private void GetPartChoiceListBySingleInfo(ref PartChoice2ListAsyncResult result, List<PartIdentifier> argPartIdentifierList)
        {
            try
            {
                var service = this.CreatePartCatalogService();
                var sourceList = this.GetPartSourceList();

                foreach (var partIdentifier in argPartIdentifierList)
                {
                    var partChoiceListEx = service.GetPartChoicesInfo(sessionId, partIdentifier);

                    this.ConvertPartChoices(partChoiceListEx.ToList(), result.GetPartChoiceList(), TActionPartChoice.apcCatalog);
                }
                this.GetManufacturerNameAliases(argPartIdentifierList, result);
            }
            catch (Exception e)
            {
                result.SetIsSuccess(false);
                result.SetErrorMessage(e.Message);
                result.GetPartChoiceList().Clear();
            }

        }

        /// <summary>
        /// Finds MPNs that are requested under more than one manufacturer name. It returns the
        /// manufacturer/MPN keys that must be queried separately, with one key per such MPN left
        /// out. Identifiers whose manufacturer name and MPN are both empty are ignored.
        /// </summary>
        private HashSet<string> GetKeyPartChoiceList(List<PartIdentifier> argPartIdentifierList)
        {
            var keyPartChoiceList = new HashSet<string>();

            var sameMpnList = new HashSet<string>();
            var keyPartChoiceDictionary = new Dictionary<string, string>();
            // Grouping by MPN is exact and case-sensitive, while the keys built below are trimmed
            // and upper-cased. Example: MPN X1 under makers A and B plus X2 under A only keeps
            // just the two X1 identifiers.
            foreach (var partChoiceInfo in argPartIdentifierList
                            .Where(il => !string.IsNullOrEmpty(il.ManufacturerName + il.Mpn))// ignore empty ManufacturerName | Mpn
                            .GroupBy(pc => pc.Mpn)
                            .Where(groupByMpn => groupByMpn.Count() > 1)
                            .Where(groupByManufacturer => groupByManufacturer.GroupBy(pc => pc.ManufacturerName).Count() > 1)
                            .SelectMany(groupByNumber => groupByNumber)
                            .ToList())
            {
                // A key is empty when either part is blank, so identifiers with only an MPN can
                // all fall under the empty key here.
                var keyPartChoice = this.GetKeyPartChoice(partChoiceInfo.ManufacturerName,partChoiceInfo.Mpn);
                if (!keyPartChoiceDictionary.ContainsKey(keyPartChoice))
                {
                    keyPartChoiceDictionary.Add(keyPartChoice, partChoiceInfo.Mpn);
                }

                if (!sameMpnList.Contains(partChoiceInfo.Mpn))
                {
                    sameMpnList.Add(partChoiceInfo.Mpn);
                }
            }

            // For each such MPN, removes the first dictionary entry enumerated with that MPN. The
            // break ends enumeration right after the Remove. Continuing the foreach after removing
            // would throw. In the X1 example, "A_$_X1" is dropped and {"B_$_X1"} is returned.
            foreach (var sameMpn in sameMpnList)
            {
                foreach (var keyPartChoice in keyPartChoiceDictionary)
                {
                    if (sameMpn.Equals(keyPartChoice.Value))
                    {
                        keyPartChoiceDictionary.Remove(keyPartChoice.Key);
                        break;
                    }
                }
            }

            foreach (var keyPartChoice in keyPartChoiceDictionary)
            {
                keyPartChoiceList.Add(keyPartChoice.Key);
            }
            return keyPartChoiceList;
        }

        /// <summary>
        /// The batch path. Identifiers whose key was not singled out go in PageLengts pages. Each
        /// singled-out key then gets its own call. As a result, a shared MPN appears in a paged
        /// request under only one of its manufacturers. All choices are appended to the same list,
        /// then manufacturer aliases are corrected.
        /// </summary>
        private void GetPartChoiceListByMultipleInfo(ref PartChoice2ListAsyncResult result, List<PartIdentifier> argPartIdentifierList)
        {
            try
            {
                var allSources = this.GetPartSourceList();
                var service = this.CreatePartCatalogService();

                var keyPartChoiceList = this.GetKeyPartChoiceList(argPartIdentifierList);

                // The two lists partition the input: every identifier lands in exactly one of
                // them, based on its key.
                var sameManufacturerPartChoiceList = argPartIdentifierList.Where(il => keyPartChoiceList.Contains(GetKeyPartChoice(il.ManufacturerName, il.Mpn))).ToList();
                var otherPartChoiceList = argPartIdentifierList.Where(il => !keyPartChoiceList.Contains(GetKeyPartChoice(il.ManufacturerName, il.Mpn))).ToList();

                for (int iCount = 0; iCount < Math.Ceiling(((double)otherPartChoiceList.Count) / PageLengts); iCount++)
                {
                    var partIdentifierSubList = otherPartChoiceList.GetRange(iCount * PageLengts, iCount * PageLengts + PageLengts > otherPartChoiceList.Count ? otherPartChoiceList.Count - iCount * PageLengts : PageLengts);
                    if (partIdentifierSubList.Count == 0)
                    {
                        break;
                    }
                    var multiplePartChoicesInfo = service.GetMultiplePartChoicesInfo(sessionId, partIdentifierSubList);

                    this.ConvertPartChoices(multiplePartChoicesInfo.ToList(), result.GetPartChoiceList(), TActionPartChoice.apcCatalog);
                }

                // One request per separated key. Each request holds every identifier with that
                // key, for example both requests for B/X1 if it appears twice.
                foreach (var keyPartChoice in keyPartChoiceList)
                {
                    var partChoiceListTemp = sameManufacturerPartChoiceList.Where(pi => keyPartChoice.Equals(GetKeyPartChoice(pi.ManufacturerName, pi.Mpn))).ToList();
                    var multiplePartChoicesInfo = service.GetMultiplePartChoicesInfo(sessionId, partChoiceListTemp);

                    this.ConvertPartChoices(multiplePartChoicesInfo.ToList(), result.GetPartChoiceList(), TActionPartChoice.apcCatalog);
                }

                this.GetManufacturerNameAliases(argPartIdentifierList, result);
            }
            catch (Exception e)
            {
                result.SetIsSuccess(false);
                result.SetErrorMessage(e.Message);
                result.GetPartChoiceList().Clear();
            }
        }

        /// <summary>
        /// When the service returns a choice whose manufacturer/MPN key and source/part-ID key both
        /// differ from every request, its manufacturer name is replaced. The replacement is the
        /// name from the first request with the same MPN, compared ignoring case. Example: request
        /// Maker/X1 and reply "MAKER INC"/x1 with a different part ID gives the reply the name
        /// "Maker".
        /// </summary>
        private void GetManufacturerNameAliases(List<PartIdentifier> argSource, PartChoice2ListAsyncResult argDestination)
        {
            var sourceManufacturaerPartChoiceList = new HashSet<string>();
            var sourceSuplierPartChoiceList = new HashSet<string>();
            foreach (var partChoiceInfo in argSource)
            {
                var keyPartChoice = this.GetKeyPartChoice(partChoiceInfo.ManufacturerName, partChoiceInfo.Mpn);
                // The same key helper is reused for source GUID and part ID, so the separator and
                // upper-casing also apply to this pair.
                var keySuplierPartChoice = this.GetKeyPartChoice(partChoiceInfo.PartSourceGuid, partChoiceInfo.PartId);

                // Empty keys are not stored, so a returned choice with a blank key never counts as
                // a match.
                if (!string.IsNullOrEmpty(keyPartChoice) && !sourceManufacturaerPartChoiceList.Contains(keyPartChoice))
                {
                    sourceManufacturaerPartChoiceList.Add(keyPartChoice);
                }
                if (!string.IsNullOrEmpty(keySuplierPartChoice) && !sourceSuplierPartChoiceList.Contains(keySuplierPartChoice))
                {
                    sourceSuplierPartChoiceList.Add(keySuplierPartChoice);

                }
            }

            for (int i = 0; i < argDestination.GetPartChoiceList().GetCount(); i++)
            {
                var partChoice = (IPartChoice2)argDestination.GetPartChoiceList().Get(i);
                var mpn = partChoice.GetMPN();

                var keyPartChoice = this.GetKeyPartChoice(partChoice.GetManufacturerName(), mpn);
                var keySuplierPartChoice = this.GetKeyPartChoice(partChoice.GetPartSourceGUID(), partChoice.GetPartID());

                if (!sourceManufacturaerPartChoiceList.Contains(keyPartChoice) && !sourceSuplierPartChoiceList.Contains(keySuplierPartChoice))
                {
                    foreach (var p in argSource)
                    {
                        if (string.Equals(p.Mpn, mpn, StringComparison.OrdinalIgnoreCase))
                        {
                            partChoice.SetManufacturerName(p.ManufacturerName);
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds the case-insensitive matching key used across alias correction, batching and
        /// supplier fallback. Example: (" Maker ", "x1") becomes "MAKER_$_X1". If either argument
        /// is null or whitespace, the result is the empty string.
        /// </summary>
        private string GetKeyPartChoice(string argManufacturer, string argPartNumber)
        {
            if (string.IsNullOrWhiteSpace(argManufacturer) || string.IsNullOrWhiteSpace(argPartNumber))
            {
                return string.Empty;
            }

            return (argManufacturer.Trim() + "_$_" + argPartNumber.Trim()).ToUpper();
        }

        /// <summary>
        /// One supplier pass. It stamps argPartIdentifierList with the supplier GUID and looks them
        /// all up. It then clears the GUID again on each identifier whose manufacturer/MPN key is
        /// absent from the whole accumulated result. These are the caller's own objects, so the
        /// caller's "empty GUID" filter picks up exactly the identifiers still unresolved.
        /// </summary>
        private void GetPartChoiceListByPartSourceGUID(ref PartChoice2ListAsyncResult result, List<PartIdentifier> argPartIdentifierList, string argPartSourceGUID)
        {
            foreach(var temp in argPartIdentifierList)
            {
                temp.PartSourceGuid = argPartSourceGUID;
            }

            if (IsSupportBatchMetods())
            {
                GetPartChoiceListByMultipleInfo(ref result, argPartIdentifierList);
            } else
            {
                GetPartChoiceListBySingleInfo(ref result, argPartIdentifierList);
            }

            // On failure the stamped GUIDs are left in place. The caller stops at this point
            // anyway.
            if (result.GetIsSuccess() == false)
            {
                return;
            }

            // The set covers every choice in the result, including those from earlier passes. An
            // identifier can therefore count as found because of a choice returned for a different
            // supplier.
            var existMpnList = new HashSet<string>();
            for (int count = 0; count < result.GetPartChoiceList().GetCount(); count++)
            {
                IPartChoice2 partChoice = (IPartChoice2)result.GetPartChoiceList().Get(count);
                var keyPartChoice = this.GetKeyPartChoice(partChoice.GetManufacturerName(), partChoice.GetMPN());
                if(!existMpnList.Contains(keyPartChoice)) {
                    existMpnList.Add(keyPartChoice);
                }
            }

            foreach (var partChoiceInfo in argPartIdentifierList)
            {
                var keyPartChoiceInfo = this.GetKeyPartChoice(partChoiceInfo.ManufacturerName, partChoiceInfo.Mpn);
                if (!existMpnList.Contains(keyPartChoiceInfo))
                {
                    // not exist, empty partchoice
                    partChoiceInfo.PartSourceGuid = string.Empty;
                }
            }
        }

        /// <summary>
        /// Identifiers with no manufacturer name or MPN but with a source value and part ID carry
        /// the source's name in PartSourceGuid. This rewrites that field to the GUID of the first
        /// active source whose Name matches exactly. Unmatched names are left unchanged.
        /// </summary>
        private void PreparePartIdentifierList(ref List<PartIdentifier> argPartIdentifierList)
        {
            var partIdentifierList = argPartIdentifierList.Where(m => string.IsNullOrEmpty(m.ManufacturerName) && string.IsNullOrEmpty(m.Mpn) && !string.IsNullOrEmpty(m.PartSourceGuid) && !string.IsNullOrEmpty(m.PartId))
                                              .ToList();
            if (partIdentifierList.Count == 0)
                return;

            var sourceList = this.GetPartSourceList();
            if (sourceList == null)
                return;

            foreach (var partIdentifier in partIdentifierList)
            {
                // The cached list is returned again here, so the loop reads the same list held in
                // sourceList.
                foreach (var item in this.GetPartSourceList())
                {
                    if (item.IsActive && item.Name.Equals(partIdentifier.PartSourceGuid))
                    {
                        partIdentifier.PartSourceGuid = item.Guid;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Resolves identifiers in stages, all appending into one result. First, identifiers that
        /// already name a source are looked up directly. Next, the rest go to the fixed supplier
        /// GUID below, if it is active. Finally, whatever is still unresolved goes to each other
        /// active supplier in the service's order. The process ends at the first failure or when
        /// nothing is left unresolved.
        /// </summary>
        private void GetPartChoiceListByInfo(ref PartChoice2ListAsyncResult result, List<PartIdentifier> argPartIdentifierList)
        {
            this.PreparePartIdentifierList(ref argPartIdentifierList);

            List<PartIdentifier> partIdentifierList = argPartIdentifierList.Where(m => !string.IsNullOrEmpty(m.PartSourceGuid))
                                              .ToList();
            if (partIdentifierList.Count > 0)
            {
                if (IsSupportBatchMetods())
                {
                    GetPartChoiceListByMultipleInfo(ref result, partIdentifierList);
                }
                else
                {
                    GetPartChoiceListBySingleInfo(ref result, partIdentifierList);
                }

                // This returns when every identifier already had a source, or when the direct
                // lookup failed. Otherwise the sourceless ones still need the supplier passes.
                if (partIdentifierList.Count == argPartIdentifierList.Count || result.GetIsSuccess() == false)
                {
                    return;
                }
            }

            partIdentifierList = argPartIdentifierList.Where(m => string.IsNullOrEmpty(m.PartSourceGuid)).ToList();
            if (partIdentifierList.Count == 0)
                return;

            try
            {
                // Only suppliers flagged active are tried, and the GUID comparison is ordinal and
                // case-sensitive.
                var suppliers = CreatePartCatalogService().GetActiveSuppliers(sessionId);
                var isExistMouser = false;
                // The return value is ignored. The call fills partSourceList before the passes if
                // it is still empty.
                this.GetPartSourceList();
                foreach (var supplier in suppliers)
                {
                    if (supplier.IsActive && supplier.Guid.Equals("7A819525-F41E-4ADC-9CD0-9D9FA8B5FCE8"))
                    {
                        isExistMouser = true;
                        break;
                    }
                }

                if (isExistMouser)
                {
                    // This supplier is always tried before the others, regardless of its position
                    // in the supplier list.
                    this.GetPartChoiceListByPartSourceGUID(ref result, partIdentifierList, "7A819525-F41E-4ADC-9CD0-9D9FA8B5FCE8");
                    if (result.GetIsSuccess() == false)
                    {
                        return;
                    }
                    // The list is rebuilt from the caller's identifiers after each pass.
                    // Identifiers found by the pass already hold this supplier's GUID and drop
                    // out.
                    partIdentifierList = argPartIdentifierList.Where(m => string.IsNullOrEmpty(m.PartSourceGuid)).ToList();
                    if (partIdentifierList.Count == 0)
                        return;
                }

                foreach (var supplier in suppliers)
                {
                    // The fixed GUID is skipped here because it was already tried above.
                    if (supplier.IsActive && !supplier.Guid.Equals("7A819525-F41E-4ADC-9CD0-9D9FA8B5FCE8"))
                    {
                        this.GetPartChoiceListByPartSourceGUID(ref result, partIdentifierList, supplier.Guid);
                        if (result.GetIsSuccess() == false)
                        {
                            return;
                        }
                        partIdentifierList = argPartIdentifierList.Where(m => string.IsNullOrEmpty(m.PartSourceGuid)).ToList();
                        if (partIdentifierList.Count == 0)
                            return;

                    }

                }
            } catch ( Exception ex) {
                result.SetIsSuccess(false);
                result.SetErrorMessage(ex.Message);
            }
        }

        [DispId(515304)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public object Internal_GetPartSourceList()
        {
            var result = new PartSourceListResult();
            try
            {
                var partSourceOptionsList = CreatePartCatalogService().GetPartSourceOptions(sessionId);
                // Reads the cache through the getter so the field below is loaded. If the service
                // returned no sources, an empty successful result comes back.
                if (GetPartSourceList() == null)
                {
                    return result;
                }

                foreach (var p in partSourceList)
                {
                    string optionalData = string.Empty;
                    foreach (var options in partSourceOptionsList)
                    {
                        if (options.PartSourceGuid.Equals(p.Guid))
                        {
                            optionalData = options.Data;
                            break;
                        }
                    }

                    // A raw type of 0 is reported as 4. For Odbc sources, the number instead
                    // depends on which KEYFIELD marker appears in the upper-cased options JSON:
                    // marker 1 gives 2, marker 2 gives 3, and no marker gives 4.
                    var partSourceType = (int)p.PartSourceType;
                    if (partSourceType == 0)
                    {
                        partSourceType = 4;
                    }
                    if (p.PartSourceType == PartSourceType.Odbc)
                    {
                        var autoKeyInfo = optionalData.ToUpper();
                        int keyIndex = 0;
                        // The trailing comma is part of the match, so a KEYFIELD entry that ends
                        // its JSON object is not detected.
                        if (autoKeyInfo.Contains("\"KEYFIELD\":1,"))
                        {
                            keyIndex = 1;
                        }
                        // This check runs after the marker-1 check, so if both markers occur, the
                        // value 2 wins.
                        if (autoKeyInfo.Contains("\"KEYFIELD\":2,"))
                        {
                            keyIndex = 2;
                        }
                        if (keyIndex == 0)
                        {
                            partSourceType = 4;
                        }

                        if (keyIndex == 1)
                        {
                            partSourceType = 2;
                        }
                        if (keyIndex == 2)
                        {
                            partSourceType = 3;
                        }
                    }
                    var partSourceData = new PartSourceData(
                        p.Guid,
                        p.Hrid,
                        p.Name,
                        p.Description,
                        p.IsActive,
                        partSourceType,
                        optionalData);
                    result.GetPartSourceList().Add(partSourceData);
                }
                return result;
            }
            catch (Exception e)
            {
                result.SetIsSuccess(false);
                result.SetErrorMessage(e.Message);
                result.GetPartSourceList().Clear();
                return result;
            }
        }

        [DispId(513650)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public object Internal_GetAggregatorSupplierList()
        {
            // Copies every supplier the service's active-supplier call returns into COM
            // AggregatorSupplier objects, including the service's IsActive flag.
            var result = new AggregatorSupplierListResult();
            try
            {
                var partCatalogService = CreatePartCatalogService();
                var sourceList = partCatalogService.GetActiveSuppliers(sessionId);
                foreach (var p in sourceList)
                {
                    var source = new AggregatorSupplier(p.Guid, p.Name, p.Description, p.IsActive);
                    result.GetAggregatorSupplierList().Add(source);
                }
                return result;
            }
            catch (Exception e)
            {
                result.SetIsSuccess(false);
                result.SetErrorMessage(e.Message);
                result.GetAggregatorSupplierList().Clear();
                return result;
            }
        }

        [DispId(513747)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public object Internal_GetProviderSupplierOptionsList()
        {
            // The third ProviderSupplierOptions argument is always null here. Only the GUID,
            // source GUID and Data come from the service.
            var result = new ProviderSupplierOptionsListResult();
            try
            {
                var partSourceOptionsList = CreatePartCatalogService().GetPartSourceOptions(sessionId);
                foreach (var po in partSourceOptionsList)
                {
                    var item = new ProviderSupplierOptions(po.Guid, po.PartSourceGuid, null, po.Data);
                    result.GetProviderSupplierOptionsList().Add(item);
                }
                return result;
            }
            catch (Exception e)
            {
                result.SetIsSuccess(false);
                result.SetErrorMessage(e.Message);
                result.GetProviderSupplierOptionsList().Clear();
                return result;
            }
        }

        [DispId(513695)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public object Internal_UpsertPartChoiceList(object argPartChoiceList)
        {
            // Converts each COM choice and its pending action into a PartChoiceChange and sends
            // them all in one upsert call. If the argument is not an IPartChoice2List, the cast
            // throws and an error result is returned.
            try
            {
                var argFirstSource = new List<PartChoiceChange>();
                for (int count = 0; count < ((IPartChoice2List)argPartChoiceList).GetCount(); count++)
                {
                    IPartChoice2 item = IPartChoice2ListHelper.GetPartChoice((IPartChoice2List)argPartChoiceList, count);
                    // Rank exists only on IPartChoice4. Older choice objects are sent with rank 0.
                    var item3 = item as IPartChoice4;

                    var partChoice = new PartChoice();
                    partChoice.Guid = item.GetGUID();
                    partChoice.ComponentGuid = item.GetItemGUID();
                    partChoice.PartSourceGuid = item.GetPartSourceGUID();
                    partChoice.PartId = item.GetPartID();
                    partChoice.Mpn = item.GetMPN();
                    partChoice.ManufacturerName = item.GetManufacturerName();
                    partChoice.Description = item.GetDescription();
                    partChoice.Rank = item3 == null ? 0 : item3.GetRank();
                    partChoice.Type = item.GetPartChoiceType();
                    argFirstSource.Add(new PartChoiceChange()
                    {
                        Action = IPartChoice2Helper.GetAction(item),
                        PartChoice = partChoice
                    });
                }
                
                // An empty list succeeds without contacting the service.
                if (argFirstSource.Count == 0)
                {
                    return new PartCatalog2Result(true, "");
                }

                var argsourceEx = CreatePartCatalogService();

                argsourceEx.UpsertPartChoices(sessionId, argFirstSource);
                return new PartCatalog2Result(true, "");
            }
            catch (Exception e)
            {
                return GetErrorResult(e);
            }
        }

        [DispId(513778)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public object Internal_GetPartChoiceInfoList(object argPartIdentifier)
        { 
            var result = new PartChoice2ListResult();
            try
            {
                var partIdentifier = (IPartIdentifier)argPartIdentifier;

                var argSource = new PartIdentifier()
                {
                    PartSourceGuid = partIdentifier.GetPartSourceGUID(),
                    PartId = partIdentifier.GetPartID(),
                    Mpn = partIdentifier.GetMPN(),
                    ManufacturerName = partIdentifier.GetManufacturerName()
                };

                var argSourceEx = CreatePartCatalogService();
                var partChoiceList = argSourceEx.GetPartChoicesInfo(sessionId, argSource);


                foreach (var item in partChoiceList)
                {
                    var partchoice = new PartChoice4(
                        item.Guid,
                        item.ComponentGuid,
                        ProviderName,
                        item.PartSourceGuid,
                        item.PartId,
                        item.Mpn,
                        item.ManufacturerName,
                        RemoveInvalidCharacters(item.Description),
                        item.Rank ?? 0,
                        item.Type,
                        TActionPartChoice.apcCatalog);
                    result.GetPartChoiceList().Add(partchoice);
                }
                return result;
            }
            catch (Exception e)
            {
                // GetErrorListResult unwraps service faults into a readable message. It returns a
                // new result, so choices already added are not included.
                return GetErrorListResult(e);
            }
        }

        [DispId(513697)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public object Internal_DeletePartChoicesForItem(string argItemGuid)
        {
            try
            {
                var service = CreatePartCatalogService();
                service.RemovePartChoicesByComponent(sessionId, argItemGuid);
                return new PartCatalog2Result(true, "");
            }
            catch (Exception e)
            {
                return GetErrorResult(e);
            }
        }

        [DispId(513779)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public object Internal_GetItemPartChoiceList(string argItemGuid)
        {
            var result = new PartChoice2ListResult();
            try
            {
                if (string.IsNullOrEmpty(argItemGuid))
                {
                    return result;
                }
                var service = CreatePartCatalogService();
                var syncResults = service.GetPartChoicesByComponent(sessionId, argItemGuid);
                foreach (var item in syncResults)
                {
                    var partchoice = new PartChoice4(
                        item.Guid,
                        item.ComponentGuid,
                        ProviderName,
                        item.PartSourceGuid,
                        item.PartId,
                        item.Mpn,
                        item.ManufacturerName,
                        item.Description,
                        item.Rank ?? 0,
                        item.Type,
                        TActionPartChoice.apcUnknown);
                    result.GetPartChoiceList().Add(partchoice);
                }
                return result;
            }
            catch (Exception e)
            {
                result.SetIsSuccess(false);
                result.SetErrorMessage(e.Message);
                result.GetPartChoiceList().Clear();
                return result;
            }
        }

        [DispId(515209)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public object Internal_GetPartChoiceListByItems(string argItemGUIDs)
        {
            var result = new PartChoice2ListResult();
            if (string.IsNullOrEmpty(argItemGUIDs))
            {
                return result;
            }

            var argItemGUIDSource = new List<string>(argItemGUIDs.Split('|'));
            if (argItemGUIDSource.Count == 0)
            {
                return result;
            }

            // A single GUID always takes the per-component path, even when batch methods are
            // available.
            if(argItemGUIDSource.Count == 1)
            {
                result = this.GetItemPartChoicesBySingleComponent(argItemGUIDSource);
                return result;
            }

            if (IsSupportBatchMetods())
            {
                result = this.GetItemPartChoicesByMultipleComponent(argItemGUIDSource);
            } else
            {
                result = this.GetItemPartChoicesBySingleComponent(argItemGUIDSource);
            }

            return result;
        }

        [DispId(515208)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public object Internal_GetPartChoiceListByInfo(object argPartIdentifierList, bool argWaitUntilCompleted,  object argCallback)
        {
            var result = new PartChoice2ListAsyncResult();
            // The cast sits outside the try block, so a non-list argument throws to the COM caller
            // instead of being returned as a failed result.
            var partIdentifierList = ((IPartIdentifierList)argPartIdentifierList);
            var tempPartIdentifierList = new List<PartIdentifier>();

            for (int i = 0; i < partIdentifierList.GetCount(); i++)
            {
                tempPartIdentifierList.Add(this.ConvertPartChoiceInfo(partIdentifierList.GetPartIdentifier(i)));
            }

            // An empty identifier list returns a fresh result without contacting the service.
            if (tempPartIdentifierList.Count == 0)
            {
                return result;
            }

            // Without a callback the caller could not learn when background work ends, so the call
            // is forced to run synchronously.
            if (argCallback == null)
            {
                argWaitUntilCompleted = true;
            }
            try
            {
                if (argWaitUntilCompleted)
                {
                    this.GetPartChoiceListByInfo(ref result, tempPartIdentifierList);
                    result.SetIsCompleted(true);
                }
                else
                {
                    // The result object is shared with the caller while the task writes to it. The
                    // caller should read it only after IsCompleted is set or the callback fires.
                    Task.Factory.StartNew(() =>
                    {
                        this.GetPartChoiceListByInfo(ref result, tempPartIdentifierList);
                    }, result.CancellationToken.Token)
                    .ContinueWith((task) =>
                    {
                        // The lookup catches its own service errors, so this branch handles only
                        // exceptions thrown outside those try blocks.
                        if (task.IsFaulted)
                        {
                            result.SetIsSuccess(false);
                            result.SetErrorMessage(task.Exception.Message);
                        }
                        result.SetIsCompleted(true);

                        var callback = argCallback as IPartCatalog2AsyncCallback;
                        if (callback != null)
                        {
                            callback.HandleCallback(result);
                        }
                    }, result.CancellationToken.Token, TaskContinuationOptions.NotOnCanceled, TaskScheduler.Current);
                }

                return result;
            }
            catch (Exception e)
            {
                result.SetIsSuccess(false);
                result.SetErrorMessage(e.Message);
                result.SetIsCompleted(true);
                return result;
            }
        }
        [DispId(513755)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public object Internal_GetComponentDynamicDataListAsync(string argItemGUIDs, ITransportSet argParameterList, bool argWaitUntilCompleted, object argCallback)
        {
            var result = new ComponentDynamicDataListAsyncResult();
            if (string.IsNullOrEmpty(argItemGUIDs))
            {
                return result;
            }
            var itemGuidList = new List<string>(argItemGUIDs.Split('|'));
            // The option set ignores case, so a name added by several parameters is sent once.
            // Example: ddpParameters plus ddpDocuments produce three options, with
            // IncludeManufacturerParts sent only once.
            var parameters = SetHelper<TDynamicDataParameter>.GetEnumSet(argParameterList, 5);
            var options = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            if (parameters.Contains(TDynamicDataParameter.ddpManufacturer))
            {
                options.Add("IncludeManufacturerParts");
                options.Add("IncludeSupplierParts");
                options.Add("IncludeSupplierParameters");
                options.Add("IncludeSupplierPrices");
                options.Add("IncludeSupplierStocks");
            }
            if (parameters.Contains(TDynamicDataParameter.ddpParameters))
            {
                options.Add("IncludeManufacturerParts");
                options.Add("IncludeManufactureParameters");
            }
            if (parameters.Contains(TDynamicDataParameter.ddpDocuments))
            {
                options.Add("IncludeManufacturerParts");
                options.Add("IncludeManufactureDocuments");
            }
            if (parameters.Contains(TDynamicDataParameter.ddpManufacturerAliases))
            {
                options.Add("IncludeManufacturerParts");
                options.Add("IncludeManufacturerAliases");
            }
            // This flag is not sent to the service. It only controls whether manufacturer parts
            // without supplier parts are kept in the output.
            var includePartsWithoutSuppliers = parameters.Contains(TDynamicDataParameter.ddpPartsWithoutSuppliers);

            // The list is taken before the work starts, so both the task and the caller's result
            // refer to the same list instance.
            IComponentDynamicDataList dataList = result.GetComponentDynamicDataList();
            try
            {
                if (argWaitUntilCompleted)
                {
                    DoGetComponentDynamicData(ref dataList, itemGuidList, options.ToList(), includePartsWithoutSuppliers);
                    result.SetIsCompleted(true);
                }
                else
                {
                    Task.Factory.StartNew(() =>
                    {
                        DoGetComponentDynamicData(ref dataList, itemGuidList, options.ToList(), includePartsWithoutSuppliers);
                    }, result.CancellationToken.Token)
                    .ContinueWith((task) =>
                    {
                        if (task.IsFaulted)
                        {
                            dataList.Clear();
                            result.SetIsSuccess(false);
                            // Flatten unwraps nested AggregateExceptions, so the message comes
                            // from the first underlying failure rather than the wrapper.
                            result.SetErrorMessage(task.Exception.Flatten().InnerException.Message);
                        }
                        result.SetIsCompleted(true);

                        var callback = argCallback as IPartCatalog2AsyncCallback;
                        if (callback != null)
                        {
                            callback.HandleCallback(result);
                        }
                    }, result.CancellationToken.Token, TaskContinuationOptions.NotOnCanceled, TaskScheduler.Current);
                }
                return result;
            }
            catch (Exception e)
            {
                dataList.Clear();
                result.SetIsSuccess(false);
                result.SetErrorMessage(e.Message);
                result.SetIsCompleted(true);
                return result;
            }
        }

        [DispId(513652)]
        public string GetSessionID()
        {
            return sessionId;
        }

        [DispId(513653)]
        public string GetServiceURL()
        {
            return serviceUrl;
        }

        /// <summary>
        /// Takes effect on the next service call, because channels are created per call. The cached
        /// part source list is not reloaded.
        /// </summary>
        [DispId(513654)]
        public void SetSessionID(string argValue)
        {
            sessionId = argValue;
        }

        /// <summary>
        /// Used the next time a channel is built. The part sources already cached from the earlier
        /// URL are kept.
        /// </summary>
        [DispId(513655)]
        public void SetServiceURL(string argValue)
        {
            serviceUrl = argValue;
        }

        /// <summary>
        /// Adds the two interface names this class serves to those the base class reports.
        /// </summary>
        protected override bool SupportsServiceImpl(string argServiceName)
        {
            return base.SupportsServiceImpl(argServiceName) ||
                argServiceName == "PartCatalog2" ||
                argServiceName == "PartCatalog2Ext";
        }

        /// <summary>
        /// Flattens the reply into one entry per manufacturer/supplier pair. Each entry is a new
        /// manufacturer component holding exactly one supplier component. Example: a part with
        /// three supplier parts adds three entries. A part with none adds one bare entry only when
        /// includePartsWithoutSuppliers is true, and otherwise adds nothing.
        /// </summary>
        private void DoGetComponentDynamicData(ref IComponentDynamicDataList dataList, List<string> itemGuidList, List<string> options, bool includePartsWithoutSuppliers)
        {
            var result = CreatePartCatalogService().GetComponentDynamicData(sessionId, itemGuidList, options);
            if (result != null)
            {
                foreach (var item in result)
                {
                    if (item.ManufacturerParts != null)
                    {
                        foreach (var manufacturerPart in item.ManufacturerParts)
                        {
                            if ((manufacturerPart.SupplierParts == null || manufacturerPart.SupplierParts.Count == 0) & includePartsWithoutSuppliers)
                            {
                                var component = GetManufacturerComponent(item.ComponentGuid, manufacturerPart);
                                dataList.Add(component);
                            }
                            else
                            {
                                if (manufacturerPart.SupplierParts != null)
                                {
                                    foreach (var supplierPart in manufacturerPart.SupplierParts)
                                    {
                                        var componet = GetManufacturerComponent(item.ComponentGuid, manufacturerPart);
                                        var supplierComponent = GetSupplierComponent(supplierPart);

                                        componet.GetSupplierComponentList().Add(supplierComponent);
                                        dataList.Add(componet);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Wraps a manufacturer part as a PartChoice3 with no choice GUID, source or part ID, rank
        /// 0 and action unknown. Its parameters are copied into the choice's parameter list.
        /// </summary>
        private IComponentDynamicData GetManufacturerComponent(string itemGuid, ManufacturerPart manufacturerPart)
        {
            var partchoice = new PartChoice3(
                null,
                itemGuid,
                null,
                null,
                null,
                manufacturerPart.Mpn,
                manufacturerPart.ManufacturerName,
                manufacturerPart.Description,
                manufacturerPart.LifeCycleStatusId,
                manufacturerPart.LifeCycleStatusName,
                manufacturerPart.ProductPhotoUrl,
                manufacturerPart.SupportingDocuments,
                manufacturerPart.ManufacturerAliases,
                0,
                TActionPartChoice.apcUnknown);

            if (manufacturerPart.Parameters != null)
            {
                var paramenters = partchoice.GetParameters();
                foreach (var item in manufacturerPart.Parameters)
                {
                    var p = new PartParameter(item.Name, item.Value, item.ParamUnit);
                    paramenters.Add(p);
                }
            }

            return new SCH.ComponentDynamicData(partchoice);
        }

        /// <summary>
        /// Converts a supplier part and its price breaks and stock locations. A missing
        /// LastUpdatedAt is passed as 0, and any other value is converted to an OLE Automation date
        /// number.
        /// </summary>
        private ISupplierComponent GetSupplierComponent(SupplierPart supplierPart)
        {
            var part = new SupplierComponent3(supplierPart.SupplierName, supplierPart.Sku, supplierPart.Currency, supplierPart.SupplierUrl, supplierPart.AvailableQuantity, supplierPart.LastUpdated,
                supplierPart.LastUpdatedAt == null ? 0 : supplierPart.LastUpdatedAt.Value.ToOADate());
            if (supplierPart.PriceItems != null)
            {
                var priceItems = part.GetPriceItemList();
                foreach (var item in supplierPart.PriceItems)
                {
                    var pricelistItem = new SCH.PriceItem(item.BreakQuantity, (double)item.Price);
                    priceItems.Add(pricelistItem);
                }
            }

            if (supplierPart.StockItems != null)
            {
                var stockItems = part.GetStockItemList();
                foreach (var item in supplierPart.StockItems)
                {
                    var stockItem = new SCH.StockItem(item.LocationName, (double)item.Quantity);
                    stockItems.Add(stockItem);
                }
            }

            return part;
        }

        /// <summary>
        /// Turns an exception into a failed PartCatalog2Result carrying the readable message from
        /// GetErrorMessage.
        /// </summary>
        private PartCatalog2Result GetErrorResult(System.Exception ex)
        {
            return new PartCatalog2Result(false, this.GetErrorMessage(ex));
        }
        private PartChoice2ListResult GetErrorListResult(System.Exception ex)
        {
            var result = new PartChoice2ListResult();
            result.SetIsSuccess(false);
            result.SetErrorMessage(this.GetErrorMessage(ex));
            return result;
        }
        /// <summary>
        /// Picks the most useful text from a WCF fault. An authorization fault yields its detail
        /// message. An ExceptionDetail fault is unwrapped through AggregateException layers. Any
        /// other exception yields its own message.
        /// </summary>
        private string GetErrorMessage(System.Exception ex)
        {
            if (ex is FaultException<AuthorizationFault>)
            {
                var fex = (FaultException<AuthorizationFault>)ex;
                return fex.Detail.Message;
            }
            if (ex is FaultException<ExceptionDetail>)
            {
                ExceptionDetail exceptionDetail = ((FaultException<ExceptionDetail>)ex).Detail;
                // Descends only while the current detail is an AggregateException that has an
                // inner detail. Example: AggregateException → TimeoutException → X stops at the
                // TimeoutException and returns its message.
                while (exceptionDetail.InnerException != null)
                {
                    if (exceptionDetail.Type != typeof(AggregateException).FullName)
                    {
                        break;
                    }
                    exceptionDetail = exceptionDetail.InnerException;
                }
                return exceptionDetail.Message;
            }
            return ex.Message;
        }
        private string RemoveInvalidCharacters(string source)
        {
            if(string.IsNullOrEmpty(source))
            {
                return source;

            }
            return Regex.Replace(source, ReplaceRegexWithoutCarriageReturns, string.Empty);
        }

    }
}
