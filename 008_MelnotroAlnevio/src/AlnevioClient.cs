/*
 * Wraps a JSON-over-HTTP service. Each public API method hands a request object to ExecuteRequest
 * or ExecuteRequestAsString, which POSTs it as JSON to the path named by the object's
 * RouteAttribute and returns the response text; typed methods then deserialize that text with
 * Newtonsoft.Json. Before each call, GetAuthContainerFromCache supplies a CookieContainer from a
 * login made by Auth. That container is cached in the process-wide MemoryCache.Default under a key
 * built from the current user name, so clients using the same user name share one login.
 * ExecuteAuthSafeRequest drops the cached login and retries once on 401 or 503, and turns a 400
 * into AlnevioRequestException. Credentials come from constructor arguments or an
 * IConnectionParametersProvider, can be switched to a live-session identity, and fall back to the
 * default credentials when login reports access denied.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Runtime.Caching;
using System.Text;
using System.Threading;
using Melnotro.Alnevio.Attributes;
using Melnotro.Alnevio.Dto;
using Melnotro.Alnevio.Exceptions;
using Melnotro.Alnevio.System;

namespace Melnotro.Alnevio
{
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;

    public partial class AlnevioClient : IAlnevioClient, IDisposable
    {
        /// <summary>
        /// Passed to every client as OverrideConnectionLimit in InitWebClient, setting how many
        /// parallel connections to the service are allowed.
        /// </summary>
        private const int AlnevioApiConnectionLimit = 1000;
        /// <summary>
        /// Searched for in the status description of a 500 response by NeedFallback; a match means
        /// the current identity was refused and login should retry with defaultCredentials.
        /// </summary>
        private const string IdsAccessDeniedErrorMessage = "Access denied! User login required for this service";

        /// <summary>
        /// MemoryCache.Default is shared by the whole process, so cached logins and reused web
        /// clients outlive this instance and are seen by every other instance that builds the same
        /// keys.
        /// </summary>
        private readonly MemoryCache cache = MemoryCache.Default;
        /// <summary>
        /// Serializes the slow path of GetAuthContainerFromCache so only one thread logs in for a
        /// missing entry, and orders cache removals against that login.
        /// </summary>
        private readonly object syncAuth = new object();
        /// <summary>
        /// Guards replacement of credentials; EnableLiveSession and DisableLiveSession take it and
        /// then call ChangeCredentials, which takes it again, which works because Monitor locks are
        /// reentrant on the same thread.
        /// </summary>
        private readonly object syncCred = new object();

        /// <summary>
        /// May be null; IsLogging is then false and no RequestInfo is built.
        /// </summary>
        private readonly IRequestLog logRequest;

        /// <summary>
        /// Null unless a provider constructor was used; Dispose checks it before unsubscribing.
        /// </summary>
        private readonly IConnectionParametersProvider provider;

        /// <summary>
        /// Base URI for logins and requests; replaced by InitializeFromProvider whenever the
        /// provider reports an update.
        /// </summary>
        private Uri address;

        /// <summary>
        /// Identity currently used for login; its UserName also selects the cache key, so changing
        /// it points later calls at a different cached session.
        /// </summary>
        private Credentials credentials;

        /// <summary>
        /// Identity restored by DisableLiveSession and used as the fallback when Auth gets an
        /// access-denied 500.
        /// </summary>
        private Credentials defaultCredentials;

        /// <summary>
        /// Runs once per process before first use and ORs TLS 1.1 and 1.2 into the global
        /// ServicePointManager setting, keeping any protocols already enabled; it affects every
        /// connection in the process.
        /// </summary>
        static AlnevioClient()
        {  
            ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
        }

        /// <summary>
        /// The cast selects the IRequestLog overload, which uses DefaultConnectionParameters with
        /// no logging.
        /// </summary>
        public AlnevioClient() : this((IRequestLog)null)
        {
        }

        public AlnevioClient(IRequestLog logRequest)
            : this(DefaultConnectionParameters.Uri, DefaultConnectionParameters.UserName, DefaultConnectionParameters.Password, logRequest)
        {
        }

        public AlnevioClient(Uri address, string userName, string password) : this(address, userName, password, null)
        {
        }

        /// <summary>
        /// The same Credentials object becomes both current and default, so
        /// credentials.Equals(defaultCredentials) holds until a live session is enabled.
        /// </summary>
        public AlnevioClient(Uri address, string userName, string password, IRequestLog logRequest)
        {
            this.address = address;
            this.logRequest = logRequest;
            credentials = defaultCredentials = new Credentials {UserName = userName, Password = password};
        }

        public AlnevioClient(IConnectionParametersProvider provider) : this(provider, null)
        {
        }

        /// <summary>
        /// Reads address and credentials from the provider, or defaults when it is unavailable, and
        /// then subscribes to Updated; Dispose removes the subscription.
        /// </summary>
        public AlnevioClient(IConnectionParametersProvider provider, IRequestLog logRequest)
        {
            this.logRequest = logRequest;
            this.provider = provider;
            InitializeFromProvider();
            provider.Updated += ProviderOnUpdated;
        }
        
        /// <summary>
        /// Only the disposing branch of Dispose does any work, so finalization releases nothing.
        /// </summary>
        ~AlnevioClient()
        {
            Dispose(false);
        }

        #region API methods
        
        /// <summary>
        /// Every typed API method follows one path: ExecuteRequest sends the request object to its
        /// route and deserializes the whole response body as the declared return type.
        /// </summary>
        public List<AlternativeManufacturerComponent> GetAlternativeManufacturerComponentsById(RequestAlternativeManufacturerComponentsById request)
        {
            return ExecuteRequest<List<AlternativeManufacturerComponent>>(request);
        }

        [Obsolete("Use GetManufacturerComponentsByIdForMelnotroRequest")]
        public ManufacturerComponentDetail GetManufacturerComponentById(RequestManufacturerComponentById request)
        {
            return ExecuteRequest<ManufacturerComponentDetail>(request);
        }
        
        public List<ManufacturerComponent> GetManufacturerComponentsByDescriptiveSearch(RequestManufacturerComponentsByDescriptiveSearch request)
        {
            return ExecuteRequest<List<ManufacturerComponent>>(request);
        }
        
        public List<ManufacturerComponentDetail> GetManufacturerComponentsByPartNumber(RequestManufacturerComponentsByPartNumber request)
        {
            return ExecuteRequest<List<ManufacturerComponentDetail>>(request);
        }

        public List<List<ManufacturerComponentDetail>> GetMultipleManufacturerComponentsByPartNumber(RequestMultipleManufacturerComponentsByPartNumber request)
        {
            return ExecuteRequest<List<List<ManufacturerComponentDetail>>>(request);
        }

        public List<List<MelnotroManufacturerComponent>> GetMultipleManufacturerComponentsByPartNumberForMelnotro(RequestMultipleManufacturerComponentsByPartNumberForMelnotro request)
        {
            return ExecuteRequest<List<List<MelnotroManufacturerComponent>>>(request);
        }

        public List<CurrentPrice> GetPricingForMultipleSupplierComponentsById(RequestPricingForMultipleSupplierComponentsById request)
        {
            return ExecuteRequest<List<CurrentPrice>>(request);
        }
        
        public List<CurrentPrice> GetPricingForSupplierComponentById(RequestPricingForSupplierComponentById request)
        {
            return ExecuteRequest<List<CurrentPrice>>(request);
        }

        public List<ExchangeRateItem> GetExchangeRates(RequestExchangeRates request)
        {
            return ExecuteRequest<List<ExchangeRateItem>>(request);
        }

        public List<PartNumberSuggestion> GetPartNumberSuggestion(RequestPartNumberSuggestion request)
        {
            return ExecuteRequest<List<PartNumberSuggestion>>(request);
        }

        public List<Stock> GetStockForMultipleSupplierComponentsById(RequestStockForMultipleSupplierComponentsById request)
        {
            return ExecuteRequest<List<Stock>>(request);
        }

        public List<Stock> GetStockForSupplierComponentById(RequestStockForSupplierComponentById request)
        {
            return ExecuteRequest<List<Stock>>(request);
        }
        
        public SubscriptionStatus GetSubscriptionStatus(RequestSubscriptionStatus request)
        {
            return ExecuteRequest<SubscriptionStatus>(request);
        }

        public SupplierComponent GetSupplierComponentById(RequestSupplierComponentById request)
        {
            return ExecuteRequest<SupplierComponent>(request);
        }
                
        public List<SupplierComponent> GetSupplierComponentsByManufacturerComponentId(RequestSupplierComponentsByManufacturerComponentId request) 
        {
            return ExecuteRequest<List<SupplierComponent>>(request);
        }

        public List<SupplierComponent> GetSupplierComponentsByPartNumber(RequestSupplierComponentsByPartNumber request)
        {
            return ExecuteRequest<List<SupplierComponent>>(request);
        }

        /// <summary>
        /// The response is a JSON object whose property values are suppliers; "$.*" selects every
        /// value, the property names are dropped, and each value is converted to Supplier in
        /// document order.
        /// </summary>
        public List<Supplier> GetAllSuppliers(RequestSuppliers request)
        {
            var dtoString = ExecuteRequestAsString(request);

            var obj = JObject.Parse(dtoString);

            var tokens = obj.SelectTokens("$.*");
            
            var result = new List<Supplier>();
            foreach (var c in tokens)
            {
                result.Add(c.ToObject<Supplier>());
            }
            return result; 
        }

        /// <summary>
        /// The response is a JSON object mapping names to alias arrays; each property becomes a
        /// Manufacturer whose Name is the key and whose aliases are the array elements cast to
        /// string, e.g. {"A":["A1","A2"]} gives one Manufacturer A with two aliases.
        /// </summary>
        public List<Manufacturer> GetAllManufacturers(RequestManufacturers request)
        {
            var dto = ExecuteRequestAsString(request);
            var obj = JObject.Parse(dto);

            var result = new List<Manufacturer>();
            foreach (var pair in obj)
            {
                result.Add(new Manufacturer
                {
                    Name = pair.Key,
                    Aliases = pair.Value?.Select(i => (string)i).ToList()
                });
            }
            return result;
        }
        /// <summary>
        /// These mapping setters deserialize the response as a string and discard it; errors from
        /// the request or from deserializing propagate to the caller.
        /// </summary>
        public void SetMelnotroIdToAlnevioId(RequestSetMelnotroIdToAlnevioId request)
        {
            ExecuteRequest<string>(request);
        }

        public void SetMelnotroVaultMappings(RequestSetMelnotroVaultMappings request)
        {
            ExecuteRequest<string>(request);
        }
        public void ClearMelnotroIdToAlnevioId(RequestClearMelnotroIdToAlnevioId request)
        {
            ExecuteRequest<string>(request);
        }


        public ResponseManufacturerComponentsForMelnotroEx GetManufacturerComponentsByDescriptiveSearchForMelnotroEx(RequestManufacturerComponentsForMelnotroEx request)
        {
            return ExecuteRequest<ResponseManufacturerComponentsForMelnotroEx>(request);
        }

        public List<MelnotroSupplierComponent> GetSupplierComponentsByManufacturerComponentIdsForMelnotro(RequestSupplierComponentsForMelnotro request)
        {
            return ExecuteRequest<List<MelnotroSupplierComponent>>(request);
        }

        /// <summary>
        /// Only the first property value of the response object is read and converted; an object
        /// with no properties yields null rather than an empty list.
        /// </summary>
        public List<MelnotroManufacturerComponent> GetManufacturerComponentsByIdForMelnotroRequest(RequestComponentsByIdForMelnotro request)
        {
            var dto = ExecuteRequestAsString(request);

            var obj = JObject.Parse(dto);

            var val = obj.SelectTokens("$.*").FirstOrDefault();
            return val?.ToObject<List<MelnotroManufacturerComponent>>();
        }

        /// <summary>
        /// Reads the ComponentPairs array from the response object and converts each element to one
        /// pair, in order.
        /// </summary>
        public List<ComponentManufactureSupplierPair> GetSupplierComponentsByPartNumberForMelnotroRequest(RequestSupplierComponentsByPartNumberForMelnotro request)
        {
            var dto = ExecuteRequestAsString(request);

            var obj = JObject.Parse(dto);

            var val = obj.SelectTokens("$.ComponentPairs").FirstOrDefault();
            var result = new List<ComponentManufactureSupplierPair>();
            foreach (var c in (IEnumerable<JToken>)val)
            {
                result.Add(c.ToObject<ComponentManufactureSupplierPair>());
            }
            return result;
        }

        /// <summary>
        /// Like the single version, but each element of ComponentPairs is itself an array, giving
        /// one inner list per element.
        /// </summary>
        public List<List<ComponentManufactureSupplierPair>> GetSupplierComponentsByMultiplePartNumbersForMelnotro(RequestMultipleSupplierComponentsByPartNumberForMelnotro request)
        {
            var dto = ExecuteRequestAsString(request);

            var obj = JObject.Parse(dto);
            var val = obj.SelectTokens("$.ComponentPairs").FirstOrDefault();
            var result = new List<List<ComponentManufactureSupplierPair>>();
            foreach (var c in (IEnumerable<JToken>)val)
            {
                result.Add(c.ToObject<List<ComponentManufactureSupplierPair>>());
            }
            return result;
        }

        /// <summary>
        /// The response body is read and ignored.
        /// </summary>
        public void PaymentRenewalStatusRequest(PaymentRenewalStatusRequest request)
        {
            ExecuteRequestAsString(request);
        }

        public List<MelnotroManufacturerComponent> GetManufacturerComponentsByPartNumberForMelnotro(RequestManufacturerComponentsByPartNumberForMelnotro request)
        {
            return ExecuteRequest<List<MelnotroManufacturerComponent>>(request);
        }
        public ResponseManufacturerComponentsForMelnotroEx GetManufacturerComponentsByPartNumberForMelnotroEx(RequestManufacturerComponentsByPartNumberForMelnotroEx request)
        {
            return ExecuteRequest<ResponseManufacturerComponentsForMelnotroEx>(request);
        }

        #endregion

        /// <summary>
        /// Sends a caller-built JSON string to BaseAddress plus "/" plus endPointName, bypassing
        /// the RouteAttribute lookup and request logging but keeping the cached login and the
        /// 401/503 retry of typed calls.
        /// </summary>
        public string ExecuteJsonRequestToAlnevio(string endPointName, string request)
        {
            return ExecuteAuthSafeRequest(() =>
            {
                using (var client = PickupWebClient(GetAuthContainerFromCache()))
                {
                    var fullAddress = $"{client.BaseAddress}/{endPointName}";
                    client.Headers[HttpRequestHeader.ContentType] = "application/json";
                    client.Headers[HttpRequestHeader.Accept] = "application/json";
                    client.Encoding = Encoding.UTF8;
                    return client.UploadString(fullAddress, request);
                }
            });
        }

        /// <summary>
        /// Compares with Equals, so setting an equal identity keeps the cached login. On a change,
        /// the entry for the old user name is removed, the credentials are swapped, and then any
        /// entry for the new user name is removed too. The next call therefore logs in fresh as the
        /// new identity rather than reusing an older session.
        /// </summary>
        private void ChangeCredentials(Credentials newCredentials)
        {
            lock (syncCred)
            {
                if (!credentials.Equals(newCredentials))
                {
                    cache.Remove(GetAuthCacheKey());
                    credentials = newCredentials;
                    cache.Remove(GetAuthCacheKey());
                }
            }
        }

        /// <summary>
        /// Switches login to the given session id with an empty password and the provider value
        /// "globalids", which makes Auth send GlobalAuthenticationRequest; if the service refuses
        /// it with the access-denied 500, Auth reverts to the defaults.
        /// </summary>
        public void EnableLiveSession(string liveSessionId)
        {
            lock (syncCred)
            {
                var liveSessionCredentials = new Credentials
                {
                    UserName = liveSessionId,
                    Password = string.Empty,
                    Provider = "globalids"
                };

                ChangeCredentials(liveSessionCredentials);
            }
        }

        /// <summary>
        /// Restores the constructor or provider identity and drops the live-session login.
        /// </summary>
        public void DisableLiveSession()
        {
            lock (syncCred)
            {
                ChangeCredentials(defaultCredentials);
            }
        }

        /// <summary>
        /// Forces a login now if none is cached, so its cost and any login error arise here rather
        /// than on the first API call.
        /// </summary>
        public void AuthInAdvance()
        {
            GetAuthContainerFromCache();
        }

        /// <summary>
        /// ExecuteRequestAsString makes the call; Newtonsoft.Json then maps the body to T.
        /// </summary>
        private T ExecuteRequest<T>(object dto)
        {
            return JsonConvert.DeserializeObject<T>(ExecuteRequestAsString(dto));
        }

        private string ExecuteRequestAsString(object dto)
        {
            return ExecuteAuthSafeRequest(() =>
            {
                using (var client = PickupWebClient(GetAuthContainerFromCache()))
                {
                    client.Encoding = Encoding.UTF8;
                    return ExecuteOnJsonServiceClient(client, dto);
                }
            });
        }

        /// <summary>
        /// Depends on the current credentials, so it must be rebuilt after they change, as
        /// GetAuthContainerFromCache does after Auth.
        /// </summary>
        private string GetAuthCacheKey()
        {
            return $"AlnevioAPICookieContainer_{credentials.UserName}";
        }

        /// <summary>
        /// Keyed by session id, so calls sharing one login can share one cached client.
        /// </summary>
        private string GetWebClientCacheKey(string sid)
        {
            return $"AlnevioAPICookieContainer_WC_{sid}";
        }

        /// <summary>
        /// A null container and a missing cookie both yield null rather than throwing.
        /// </summary>
        private string GetResponseCookieValue(CookieContainer container, Uri uri, string name)
        {
            if (container == null)
            {
                return null;
            }
            var cookieWasFound = container.GetCookies(uri)[name];
            return cookieWasFound?.Value;
        }

        /// <summary>
        /// Reads the "ss-pid" cookie set for the service address; PickupWebClient uses its value as
        /// the session id.
        /// </summary>
        private string GetAlnevioAPISessionID(CookieContainer container)
        {
            return GetResponseCookieValue(container, address, "ss-pid");
        }

        /// <summary>
        /// Without a container, a fresh client with no cookies is built. With one, when
        /// ReuseWebClient is true and the session cookie exists, the client is cached for 30
        /// minutes under the session id. AddOrGetExisting returns null when it adds the new entry,
        /// hence the fallback to newWebClient; otherwise it returns the client already stored for
        /// that session.
        /// </summary>
        private WebClientExt PickupWebClient(CookieContainer container)
        {
            if (container == null)
            {
                return InitWebClient(new WebClientExt(address));
            }
            var newWebClient = InitWebClient(new WebClientExt(address, container));
            if (!ReuseWebClient)
            {
                // We don't need sessions
                return newWebClient;
            }
            var sid = GetAlnevioAPISessionID(container);

            if (string.IsNullOrEmpty(sid))
            {
                return newWebClient;
            }

            return (WebClientExt)cache.AddOrGetExisting(GetWebClientCacheKey(sid), newWebClient, DateTimeOffset.Now.AddMinutes(30)) ?? newWebClient;          
        }

        /// <summary>
        /// Compression headers are added only when EnableCompression is set; the other two settings
        /// apply to every client.
        /// </summary>
        private WebClientExt InitWebClient(WebClientExt client)
        {
            if (EnableCompression)
            {
                client.Headers[HttpRequestHeader.AcceptEncoding] = "gzip, deflate";
                client.EnableAutomaticDecompression = true;
            }
            client.DisableExpect100Continue = true;
            client.OverrideConnectionLimit = AlnevioApiConnectionLimit;
            return client;
        }

        /// <summary>
        /// Off by default, so each call builds a new client.
        /// </summary>
        public bool ReuseWebClient { get; set; }

        /// <summary>
        /// On by default: asks for gzip or deflate and lets the client decompress responses.
        /// </summary>
        public bool EnableCompression { get; set; } = true;

        /// <summary>
        /// Double-checked lookup: the first read skips the lock when a login is cached, and the
        /// read under syncAuth stops threads that missed together from all logging in. The key is
        /// rebuilt after Auth because Auth may fall back to defaultCredentials, and the container
        /// must be stored under the user name it was obtained for. Entries expire 10 hours after
        /// login.
        /// </summary>
        private CookieContainer GetAuthContainerFromCache()
        {
            var key = GetAuthCacheKey();
            var container = cache.Get(key) as CookieContainer;
            if (container == null)
            {
                lock (syncAuth)
                {
                    container = cache.Get(key) as CookieContainer;
                    if (container == null)
                    {
                        container = Auth(5);
                        key = GetAuthCacheKey();
                        cache.Add(key, container, DateTime.Now.AddHours(10));
                    }
                }
            }

            return container;
        }

        /// <summary>
        /// Returns -1 when the exception carries no HTTP response, as with connection failures, so
        /// callers treat it as not retryable.
        /// </summary>
        private int GetSleepTimeForRetry(WebException ex)
        {
            var response = ex.Response as HttpWebResponse;
            return response != null ? GetSleepTimeForRetry(response.StatusCode) : -1;
        }

        /// <summary>
        /// Only two statuses are retried: 401 after 200 ms and 503 after 3000 ms; -1 means no
        /// retry.
        /// </summary>
        private int GetSleepTimeForRetry(HttpStatusCode statusCode)
        {
            if (statusCode == HttpStatusCode.Unauthorized)
            {
                return 200;
            }
            if (statusCode == HttpStatusCode.ServiceUnavailable)
            {
                return 3000;
            }
            return -1;
        }

        /// <summary>
        /// Logs in by posting the credentials and returns the client's cookie container, which is
        /// then used as the session. Plain credentials send AuthenticationRequest; a set Provider
        /// sends GlobalAuthenticationRequest with it. The final true argument keeps the password
        /// out of any request log.
        /// </summary>
        private CookieContainer Auth(int retryTimes = 5)
        {
            try
            {
                using (var client = new WebClientExt(address))
                {
                    client.BaseAddress = address.ToString();

                    if (string.IsNullOrEmpty(credentials.Provider))
                    {
                        var authRequest = new AuthenticationRequest
                        {
                            Username = credentials.UserName,
                            Password = credentials.Password
                        };
                        ExecuteOnJsonServiceClient(client, authRequest, true);
                    }
                    else
                    {
                        var authRequest = new GlobalAuthenticationRequest
                        {
                            Username = credentials.UserName,
                            Password = credentials.Password,
                            Provider = credentials.Provider
                        };
                        ExecuteOnJsonServiceClient(client, authRequest, true);
                    }

                    return client.CookieContainer;
                }
            }
            catch (WebException authException)
            {
                // An access-denied 500 while using non-default credentials switches to
                // defaultCredentials and retries without spending a retry; after the switch the
                // Equals check fails, so this branch cannot repeat.
                if (NeedFallback(authException) && !credentials.Equals(defaultCredentials))
                {
                    lock (syncCred)
                    {
                        credentials = defaultCredentials;
                    }

                    return Auth(retryTimes);
                }

                // Other retries count down: GetAuthContainerFromCache passes 5, so the values 5 to
                // 0 allow up to six login attempts, each after waiting 200 ms (401) or 3000 ms
                // (503); any other failure is rethrown at once.
                if (retryTimes <= 0)
                {
                    throw;
                }

                var sleepTime = GetSleepTimeForRetry(authException);
                if (sleepTime < 0)
                {
                    throw;
                }

                Thread.Sleep(sleepTime);
                return Auth(retryTimes - 1);
            }
        }
        
        /// <summary>
        /// Precondition: the dto type carries RouteAttribute. Its Path is appended to BaseAddress
        /// with no separator added. The body is the dto serialized by Newtonsoft.Json and posted
        /// with UploadString.
        /// </summary>
        private string ExecuteOnJsonServiceClient(WebClient client, object dto, bool skipLoggingDetails = false)
        {
            if (client == null || dto == null)
            {
                throw new ArgumentNullException("Invalid request data.");
            }

            string endPoint;
            var routeAttribute = (RouteAttribute) Attribute.GetCustomAttribute(dto.GetType(), typeof (RouteAttribute));
            endPoint = client.BaseAddress + routeAttribute.Path;

            RequestInfo requestInfo = null;

            client.Headers[HttpRequestHeader.ContentType] = "application/json";

            var requestContent = JsonConvert.SerializeObject(dto);

            // Timing starts before the upload and is read after it returns, so OverallElapsed
            // covers the whole round trip; a failed upload throws before anything is logged.
            if (IsLogging)
            {
                requestInfo = new RequestInfo
                              {
                                  SrartDateTime = DateTime.Now,
                                  EndPoint = endPoint,
                                  Request = skipLoggingDetails ? string.Empty: requestContent,
                                  ManagedThreadId = Thread.CurrentThread.ManagedThreadId
                              };
            }

            var result = client.UploadString(endPoint, requestContent);

            if (requestInfo != null)
            {
                requestInfo.Response = skipLoggingDetails ? string.Empty : result;
                requestInfo.OverallElapsed = DateTime.Now - requestInfo.SrartDateTime;
                LogRequest(requestInfo);
            }

            return result;
        }

        /// <summary>
        /// requestInfo is non-null only when IsLogging is true, so logRequest is never used while
        /// null.
        /// </summary>
        private void LogRequest(RequestInfo requestInfo)
        {
            if (requestInfo == null)
            {
                return;
            }

            logRequest.LogRequest(requestInfo);
        }

        private bool IsLogging => logRequest != null;

        /// <summary>
        /// Runs the request and handles a WebException that has an HTTP response. For 401 or 503 it
        /// removes the cached login under syncAuth, waits, and runs the request once more; because
        /// request calls GetAuthContainerFromCache again, the retry logs in anew. The retry sits
        /// outside the try, so a second failure propagates unchanged. Exceptions without a response
        /// are rethrown, as are statuses other than 400.
        /// </summary>
        private TResult ExecuteAuthSafeRequest<TResult>(Func<TResult> request)
        {
            try
            {
                return request();
            }
            catch (WebException wex)
            {
                if (wex.Response == null)
                {
                    throw;
                }

                // Disposing the error response releases it once its status has been checked or its
                // body read.
                using (var errorResponse = wex.Response)
                {
                    var objResponse = (HttpWebResponse) errorResponse;
                    var sleepTime = GetSleepTimeForRetry(objResponse.StatusCode);
                    if (sleepTime >= 0)
                    {
                        lock (syncAuth)
                        {
                            cache.Remove(GetAuthCacheKey());
                        }

                        Thread.Sleep(sleepTime);
                        return request();
                    }

                    if (objResponse.StatusCode == HttpStatusCode.BadRequest) //throwing a user friendly exception
                    {
                        // On 400 the body is read as an ErrorResponse and its ResponseStatus
                        // becomes an AlnevioRequestException.
                        throw new AlnevioRequestException(JsonConvert.DeserializeObject<ErrorResponse>(Utils.ReadResponseAsString(objResponse)).ResponseStatus);
                    }
                    throw;
                }
            }
        }

        public List<ComponentCategory> GetComponentCategories(RequestGetComponentCategories request)
        {
            return ExecuteRequest<List<ComponentCategory>>(request);
        }
        public ResponseManufacturerComponentsByFacetedSearchForMelnotroEx GetManufacturerComponentsByFacetedSearchForMelnotroEx(RequestManufacturerComponentsByFacetedSearchForMelnotroEx request)
        {
            return ExecuteRequest<ResponseManufacturerComponentsByFacetedSearchForMelnotroEx>(request);
        }

        /// <summary>
        /// The response body is ignored.
        /// </summary>
        public void SendReport(ReportDataErrorRequest request)
        {
            ExecuteRequestAsString(request);
        }

        public ResponseGetAttributeUnitForMelnotro GetAttributeUnitForMelnotroRequest(RequestGetAttributeUnitForMelnotro request)
        {
            return ExecuteRequest<ResponseGetAttributeUnitForMelnotro>(request);
        }

        /// <summary>
        /// Checks the status description of the response, case-insensitively, and only for status
        /// 500; an exception with no response never triggers fallback.
        /// </summary>
        private bool NeedFallback(WebException exception) 
        {
            // If the credentials are wrong, AlnevioAPI will respond with a InternalServerError;
            // and body of the response will have "Access denied! User login required for this service".
            var response = exception.Response as HttpWebResponse;
 
            if (response == null) {
                return false;
            }
            return response.StatusCode == HttpStatusCode.InternalServerError &&
                   response.StatusDescription != null &&
                   response.StatusDescription.IndexOf(IdsAccessDeniedErrorMessage, StringComparison.OrdinalIgnoreCase) >= 0;
        }

        /// <summary>
        /// Sets both current and default credentials, so any live session is discarded; when the
        /// provider is unavailable, DefaultConnectionParameters supply the address and identity.
        /// </summary>
        private void InitializeFromProvider()
        {
            lock (syncCred)
            {
                if (provider.IsAvailable)
                {
                    address = provider.Address;
                    defaultCredentials = credentials = provider.Credentials;
                }
                else
                {
                    address = DefaultConnectionParameters.Uri;
                    credentials = defaultCredentials = new Credentials
                    {
                        UserName = DefaultConnectionParameters.UserName,
                        Password = DefaultConnectionParameters.Password
                    };
                }
            }
        }

        /// <summary>
        /// Holding syncAuth, the login cached for the old user name is removed before the new
        /// settings are read, so no login can be stored by GetAuthContainerFromCache between the
        /// two steps.
        /// </summary>
        private void ProviderOnUpdated(object sender, EventArgs e)
        {
            lock (syncAuth)
            {
                cache.Remove(GetAuthCacheKey());
                InitializeFromProvider();
            }
        }
        #region IDisposable implementation

        // This code added to correctly implement the disposable pattern.
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Unsubscribes from the provider so its Updated event no longer refers to this instance;
        /// the shared MemoryCache.Default is left undisposed.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (provider != null)
                {
                    provider.Updated -= ProviderOnUpdated;
                }

                if (cache != MemoryCache.Default)
                {
                    cache?.Dispose();
                }
            }

        }
        #endregion
    }
}
