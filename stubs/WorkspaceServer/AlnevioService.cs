// Stand-in for the maker's part data service (Alnevio): parts, suppliers, prices and stock kept in the state ("Alnevio"), searched by text and parameters.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;

namespace WorkspaceServer
{
    /// <summary>
    /// Serves POST {BaseUrl}alnevio/{route} with the request DTO as JSON. Sign-in (/auth, /auth/apikey) takes
    /// any user and sets the session cookie ss-pid; other routes need it. State "Alnevio": Parts (each with its
    /// SupplierComponents, PriceBreaks and StockItems), Suppliers, Manufacturers, Categories, AttributeUnits,
    /// ExchangeRates; Mappings and Reports keep what callers send.
    /// </summary>
    internal class AlnevioService
    {
        public const string Prefix = "/alnevio";

        private readonly WorkspaceHost host;
        private readonly Dictionary<string, Func<JObject, JToken>> routes = new Dictionary<string, Func<JObject, JToken>>(StringComparer.OrdinalIgnoreCase);

        public AlnevioService(WorkspaceHost host)
        {
            this.host = host;

            routes["/auth"] = SignIn;
            routes["/auth/apikey"] = SignIn;
            routes["/suppliers"] = a => new JObject(Suppliers.Select(s => new JProperty((string)s["SupId"], s)));
            routes["/4E13BC85-D536-40F9-AE93-7350213E3DF1"] = a => Data["Manufacturers"] ?? new JObject(Parts.GroupBy(p => (string)p["ManufacturerName"]).Select(g => new JProperty(g.Key, new JArray())));
            routes["/D1D2594C-C71E-4769-93CE-CE7430961AB0"] = a => List("Categories");
            routes["/5512FC0C-8268-4B71-9602-2DCA02106083"] = a => new JObject { ["AttributeUnits"] = List("AttributeUnits") };
            routes["/428298F5-913C-4300-94B5-EF951F283C04"] = a => List("ExchangeRates");

            // manufacturer components
            routes["/2849B6B6-8E12-4D23-84B9-4F68AA1F3457"] = a => Out(ById((long)a["ManufacturerComponentId"]), AllIncludes);
            routes["/FD8C84CC-42E2-46F5-B8CC-2BFABFC0FE4D"] = a => new JObject { ["Components"] = new JArray(Ids(a["ManufacturerComponentIds"]).Select(ById).Where(p => p != null).Select(p => Out(p, a))) };
            routes["/65E70374-793C-4BA4-B87D-008474FCD3E9"] = a => new JArray(Page(Search(Words((string)a["Description"]), a), a).Select(p => Out(p, a)));
            routes["/E2E6945D-818B-4793-B01F-D0AF5168EA57"] = a => Found(Search(Words((string)a["Description"]), a, (a["ComponentCategoryIds"] as JArray)), a, 0);
            routes["/7EC37A6E-80A7-4E2A-BABC-073E09B21434"] = a => Faceted(Words((string)a["Description"]), a, (a["ComponentCategoryIds"] as JArray), (a["Filters"] as JArray));
            routes["/components/by-name"] = a => Found(Search(Names(a), a), a, 1);
            routes["/components/by-features"] = a => Faceted(Names(a), a, (a["Categories"] as JArray), (a["Selections"] as JArray));
            routes["/006F09E5-32A6-4516-A56D-41883DDE9D23"] = a => new JArray(ByPartNumber((string)a["ManufacturerName"], (string)a["ManufacturerPartNumber"], a).Select(p => Out(p, a)));
            routes["/0088AA42-5DF6-45E1-A5A0-1B22CF104181"] = routes["/006F09E5-32A6-4516-A56D-41883DDE9D23"];
            routes["/A8303E5D-F9EE-4598-84C2-C85BBD10B3AE"] = a => Found(ByPartNumber((string)a["ManufacturerName"], (string)a["ManufacturerPartNumber"], a).ToList(), a, 0);
            routes["/56C4154B-1E18-49AB-B1D4-544CBBF50986"] = a => new JArray(Items(a).Select(q => new JArray(ByPartNumber((string)q["ManufacturerName"], (string)q["ManufacturerPartNumber"], a).Select(p => Out(p, a)))));
            routes["/4322A156-A806-4538-8D4C-8DE6FD7DE406"] = a => Alternatives(a);
            routes["/components/alternatives"] = a => Alternatives(a);
            routes["/components/suggestions"] = a => Suggestions((string)a["Name"], a);
            routes["/part-number-suggestions"] = a => Suggestions((string)a["PartNumber"], a);
            routes["/components/categories"] = a => CategoryTree();

            // supplier components, prices and stock
            routes["/supplier-components/melnotro"] = SupplierComponentsOf;
            routes["/supplier-component"] = a => Offers().Where(o => (long)o.Offer["SupplierComponentId"] == (long)a["SupplierComponentId"]).Select(o => Offer(o, AllIncludes)).FirstOrDefault();
            routes["/supplier-components/by-manufacturer-component"] = a => new JArray(Offers().Where(o => (long)o.Part["ManufacturerComponentId"] == (long)a["ManufacturerComponentId"]).Select(o => Offer(o, a)));
            routes["/supplier-components/by-part-number"] = a => new JArray(BySku((string)a["SupplierName"], (string)a["SupplierPartNumber"], a).Select(o => Offer(o, a)));
            routes["/supplier-components/by-part-number/melnotro"] = a => new JObject { ["ComponentPairs"] = new JArray(BySku((string)a["SupplierName"], (string)a["SupplierPartNumber"], a).Select(o => Pair(o, a))) };
            routes["/81A39EE9-F1D6-4EC0-BDFE-125D59D5CDC9"] = a => new JObject { ["ComponentPairs"] = new JArray(Items(a).Select(q => new JArray(BySku((string)q["SupplierName"], (string)q["SupplierPartNumber"], a).Select(o => Pair(o, a))))) };
            routes["/components/by-supplier-part-number"] = a => new JArray(Items(a).SelectMany(q => BySku((string)q["SupplierName"], (string)q["SupplierPartNumber"], a)).Select(o => Pair(o, a)));
            routes["/pricing"] = a => Prices(new[] { (long)a["SupplierComponentId"] });
            routes["/pricing/multiple"] = a => Prices(Ids(a["SupplierComponentIds"]));
            routes["/stock"] = a => Stocks(new[] { (long)a["SupplierComponentId"] });
            routes["/stock/multiple"] = a => Stocks(Ids(a["SupplierComponentIds"]));

            // what callers send
            routes["/melnotro-id/set"] = a => Map((string)a["MelnotroId"], (long)a["AlnevioId"], true);
            routes["/DABAEE9C-5E3B-4209-AAFB-CD2E8D23D4BF"] = a => Map((string)a["MelnotroId"], (long)a["AlnevioId"], false);
            routes["/D5E6BF76-BF3A-4284-AFCD-9B7BACC12F75"] = a =>
            {
                foreach (var m in (a["Mappings"] as JArray) ?? new JArray())
                {
                    Map((string)m["MelnotroId"], (long)m["AlnevioId"], true);
                }
                return "OK";
            };
            routes["/740C3C1F-89DA-4559-9AE0-78E3670F918F"] = a =>
            {
                List("Reports").Add(a);
                return "OK";
            };
        }

        private static readonly JObject AllIncludes = new JObject { ["Include"] = new JArray("techs", "datasheets", "prices", "stocks") };

        private JObject Data => host.Map("Alnevio");

        private JArray List(string name) => (JArray)(Data[name] ?? (Data[name] = new JArray()));

        private IEnumerable<JObject> Parts => List("Parts").Cast<JObject>();

        private IEnumerable<JObject> Suppliers => List("Suppliers").Cast<JObject>();

        /// <summary>Answers one call; the caller holds the state lock.</summary>
        public void Serve(HttpListenerContext context, string route, string body)
        {
            var args = string.IsNullOrWhiteSpace(body) ? new JObject() : JObject.Parse(body);
            if (!routes.TryGetValue(route.TrimEnd('/'), out var handler))
            {
                WorkspaceHost.Write(context.Response, 404, new JObject { ["ResponseStatus"] = new JObject { ["ErrorCode"] = "NotFound", ["Message"] = route + " is not served by this stand-in." } });
                return;
            }

            if (handler != SignIn && host.Map("AlnevioSessions")[context.Request.Cookies["ss-pid"]?.Value ?? string.Empty] == null)
            {
                WorkspaceHost.Write(context.Response, 401, new JObject { ["ResponseStatus"] = new JObject { ["ErrorCode"] = "Unauthorized", ["Message"] = "Sign in first." } });
                return;
            }

            JToken result;
            try
            {
                result = handler(args);
            }
            catch (Exception e) when (e is ArgumentException || e is FormatException || e is InvalidCastException || e is NullReferenceException)
            {
                WorkspaceHost.Write(context.Response, 400, new JObject { ["ResponseStatus"] = new JObject { ["ErrorCode"] = e.GetType().Name, ["Message"] = "Invalid request: " + e.Message } });
                return;
            }

            if (handler == SignIn)
            {
                context.Response.AppendCookie(new Cookie("ss-pid", (string)result["SessionId"], "/"));
            }
            WorkspaceHost.Write(context.Response, 200, result ?? JValue.CreateNull());
        }

        private JToken SignIn(JObject args)
        {
            if (string.IsNullOrEmpty((string)args["Username"]))
            {
                throw new ArgumentException("Username is required.");
            }

            var session = Call.NewGuid();
            host.Map("AlnevioSessions")[session] = (string)args["Username"];
            return new JObject { ["SessionId"] = session, ["Username"] = args["Username"] };
        }

        // ----- finding parts -----

        private static IEnumerable<long> Ids(JToken ids) => (ids as JArray)?.Select(i => (long)i) ?? Enumerable.Empty<long>();

        private static IEnumerable<JObject> Items(JObject args) => ((args["QueryItems"] as JArray) ?? new JArray()).Cast<JObject>();

        private JObject ById(long id) => Parts.FirstOrDefault(p => (long)p["ManufacturerComponentId"] == id);

        private static List<string> Words(string text) => (text ?? string.Empty).Split(new[] { ' ', '\t', ',' }, StringSplitOptions.RemoveEmptyEntries).ToList();

        private static List<string> Names(JObject args) => ((args["Names"] as JArray) ?? new JArray()).SelectMany(n => Words((string)n)).ToList();

        private static bool Like(string text, string word) => text != null && text.IndexOf(word, StringComparison.OrdinalIgnoreCase) >= 0;

        private static bool Same(string a, string b) => string.Equals(a?.Trim(), b?.Trim(), StringComparison.OrdinalIgnoreCase);

        private static IEnumerable<string> Texts(JToken array) => (array as JArray)?.Select(t => (string)t) ?? Enumerable.Empty<string>();

        /// <summary>Every word is found in the part number, manufacturer, description, category or a parameter value.</summary>
        private static bool Matches(JObject part, List<string> words)
        {
            var texts = new[] { (string)part["ManufacturerPartNumber"], (string)part["ManufacturerName"], (string)part["Description"] }
                .Concat(Texts(part["Categories"]))
                .Concat(Params(part).SelectMany(p => Texts(p["ParameterValue"])))
                .ToList();
            return words.All(w => texts.Any(t => Like(t, w)));
        }

        private static IEnumerable<JObject> Params(JObject part) => ((part["NormalisedParametricParameter"] as JArray) ?? new JArray()).Cast<JObject>();

        /// <summary>Text matches, best first (part number hits before others), narrowed by category, stock, RoHS and model filters.</summary>
        private List<JObject> Search(List<string> words, JObject args, JArray categoryIds = null)
        {
            var categories = (categoryIds ?? new JArray()).Select(i => (string)List("Categories").FirstOrDefault(c => (int)c["CategoryId"] == (int)i)?["CategoryName"]).Where(n => n != null).ToList();
            var mode = (int?)args["FilterMode"] ?? (int?)args["MelnotroFilterMode"];
            return Parts.Where(p => Matches(p, words))
                .Where(p => categories.Count == 0 || Texts(p["Categories"]).Any(path => categories.Any(c => Like(path, c))))
                .Where(p => (bool?)args["InStock"] != true || Offers(p).Any(o => Quantity(o) > 0))
                .Where(p => args["IsRoHS"] == null || args["IsRoHS"].Type == JTokenType.Null || (bool?)p["RoHSCompliant"] == (bool)args["IsRoHS"])
                .Where(p => mode != 2 && mode != 3 || Texts(p["MelnotroIds"]).Any() == (mode == 3))
                .OrderByDescending(p => words.Count(w => Like((string)p["ManufacturerPartNumber"], w)))
                .ToList();
        }

        private static IEnumerable<JObject> Page(IEnumerable<JObject> parts, JObject args)
        {
            var limit = (int?)args["Limit"] ?? 0;
            return parts.Skip((int?)args["Offset"] ?? (int?)args["Start"] ?? 0).Take(limit > 0 ? limit : 100);
        }

        /// <summary>The components of one page and the total; with a suggestion, the best match comes first once more.</summary>
        private JObject Found(List<JObject> parts, JObject args, int suggestion)
        {
            var page = Page(parts, args).Take(Math.Max(((int?)args["Limit"] ?? 100) - suggestion, 0)).Select(p => Out(p, args));
            var first = parts.Take(suggestion).Select(p => Out(p, args));
            return new JObject { ["ManufacturerComponents"] = new JArray(first.Concat(page)), ["Total"] = parts.Count };
        }

        private IEnumerable<JObject> ByPartNumber(string manufacturer, string partNumber, JObject args)
        {
            var exact = (bool?)args["ExactMatch"] == true;
            return Parts.Where(p => exact ? Same((string)p["ManufacturerPartNumber"], partNumber) : Like((string)p["ManufacturerPartNumber"], partNumber ?? string.Empty))
                .Where(p => string.IsNullOrEmpty(manufacturer) || Same((string)p["ManufacturerName"], manufacturer) || Texts(p["ManufacturerNameAlias"]).Any(m => Same(m, manufacturer)))
                .Take((int?)args["Limit"] > 0 ? (int)args["Limit"] : 100);
        }

        private JArray Suggestions(string start, JObject args)
        {
            return new JArray(Parts.Where(p => !string.IsNullOrEmpty(start) && ((string)p["ManufacturerPartNumber"] ?? string.Empty).StartsWith(start, StringComparison.OrdinalIgnoreCase))
                .Take((int?)args["Limit"] > 0 ? (int)args["Limit"] : 10)
                .Select(p => new JObject { ["ManufacturerComponentId"] = p["ManufacturerComponentId"], ["ManufacturerName"] = p["ManufacturerName"], ["ManufacturerPartNumber"] = p["ManufacturerPartNumber"] }));
        }

        /// <summary>Parts of the same last category, by the share of parameters they have in common.</summary>
        private JArray Alternatives(JObject args)
        {
            var part = ById((long)args["ManufacturerComponentId"]) ?? throw new ArgumentException("No component " + args["ManufacturerComponentId"]);
            var category = Texts(part["Categories"]).LastOrDefault();
            var own = Params(part).ToDictionary(p => (string)p["ParameterName"], p => string.Join(",", Texts(p["ParameterValue"])));
            return new JArray(Parts.Where(p => p != part && Texts(p["Categories"]).LastOrDefault() == category)
                .Select(p =>
                {
                    var alternative = Out(p, new JObject());
                    alternative["Confidence"] = own.Count == 0 ? 0d : (double)Params(p).Count(x => own.TryGetValue((string)x["ParameterName"], out var v) && v == string.Join(",", Texts(x["ParameterValue"]))) / own.Count;
                    return alternative;
                })
                .OrderByDescending(a => (double)a["Confidence"])
                .Take((int?)args["Limit"] > 0 ? (int)args["Limit"] : 20));
        }

        /// <summary>Top categories (below "All Categories") and their children, from the parts' category paths.</summary>
        private JArray CategoryTree()
        {
            var paths = Parts.SelectMany(p => Texts(p["Categories"])).Select(c => c.Split('>').Select(s => s.Trim()).SkipWhile(s => s == "All Categories").ToList()).Where(p => p.Count > 0);
            return new JArray(paths.GroupBy(p => p[0]).Select(g => new JObject
            {
                ["ChildName"] = g.Key,
                ["Categories"] = new JArray(g.Where(p => p.Count > 1).Select(p => p[1]).Distinct().Select(n => new JObject { ["ChildName"] = n }))
            }));
        }

        // ----- parameters and facets -----

        private static readonly Regex NumberPattern = new Regex(@"^\s*([-+]?\d+(?:\.\d+)?)\s*([pnuµmkKMG]?)", RegexOptions.Compiled);

        /// <summary>The number of a parameter value with its SI prefix applied: "4.7 kOhm" is 4700.</summary>
        private static decimal? Number(string text)
        {
            var m = NumberPattern.Match(text ?? string.Empty);
            if (!m.Success)
            {
                return null;
            }

            var value = decimal.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture);
            switch (m.Groups[2].Value)
            {
                case "p": return value / 1000000000000m;
                case "n": return value / 1000000000m;
                case "u": case "µ": return value / 1000000m;
                case "m": return value / 1000m;
                case "k": case "K": return value * 1000m;
                case "M": return value * 1000000m;
                case "G": return value * 1000000000m;
                default: return value;
            }
        }

        private static string Value(JObject part, string parameter)
            => Params(part).Where(p => Same((string)p["ParameterName"], parameter)).Select(p => string.Join(",", Texts(p["ParameterValue"]))).FirstOrDefault();

        /// <summary>Equals: the part's value is one of the selected values; InRange: its number lies between start and end.</summary>
        private static bool Selected(JObject part, JObject filter)
        {
            var value = Value(part, (string)filter["Id"]);
            var values = Texts(filter["Values"]).ToList();
            if ((string)filter["FilterType"] != "InRange")
            {
                return values.Any(v => Same(v, value));
            }

            var number = Number(value);
            var start = Number(values.ElementAtOrDefault(0));
            var end = Number(values.ElementAtOrDefault(1));
            return number != null && (start == null || number >= start) && (end == null || number <= end);
        }

        private JObject Faceted(List<string> words, JObject args, JArray categoryIds, JArray selections)
        {
            var selected = (selections ?? new JArray()).Cast<JObject>().ToList();
            var manufacturers = Ids(args["ManufacturerIds"]).ToList();
            var parts = Search(words, args, categoryIds).Where(p => selected.All(f => Selected(p, f))).ToList();
            if (manufacturers.Count > 0)
            {
                var names = ManufacturerIds().Where(m => manufacturers.Contains(m.Value)).Select(m => m.Key).ToList();
                parts = parts.Where(p => names.Contains((string)p["ManufacturerName"])).ToList();
            }

            var sortBy = (string)args["SortBy"];
            if (!string.IsNullOrEmpty(sortBy))
            {
                Func<JObject, string> key = p => (string)p[sortBy] ?? Value(p, sortBy);
                var numbers = parts.All(p => Number(key(p)) != null);
                var descending = Same((string)args["SortOrder"], "desc") || Same((string)args["SortOrder"], "descending");
                parts = (numbers
                    ? descending ? parts.OrderByDescending(p => Number(key(p))) : parts.OrderBy(p => Number(key(p)))
                    : descending ? parts.OrderByDescending(key, StringComparer.OrdinalIgnoreCase) : parts.OrderBy(key, StringComparer.OrdinalIgnoreCase)).ToList();
            }

            var result = Found(parts, args, 0);
            var names2 = parts.SelectMany(Params).Select(p => (string)p["ParameterName"]).Distinct(StringComparer.OrdinalIgnoreCase).ToList();
            result["AttributeFilters"] = new JArray(names2.Select(name => Facet(name, name, "ParametricData", parts.Select(p => Value(p, name)))));
            result["ManufacturerFilters"] = new JArray(Facet(null, "Manufacturer", "Manufacturer", parts.Select(p => (string)p["ManufacturerName"]), n => ManufacturerIds().TryGetValue(n, out var id) ? id.ToString() : n));
            result["CategoryFilters"] = new JArray(Facet(null, "Category", "Category", parts.Select(p => Texts(p["Categories"]).LastOrDefault()?.Split('>').Last().Trim()),
                n => (string)List("Categories").FirstOrDefault(c => Same((string)c["CategoryName"], n))?["CategoryId"] ?? n));
            result["AttributeGroups"] = new JArray(new JObject { ["Name"] = "Parameters", ["AttributeNames"] = new JArray(names2) });
            return result;
        }

        private Dictionary<string, long> ManufacturerIds()
            => Parts.Select(p => (string)p["ManufacturerName"]).Where(n => n != null).Distinct().OrderBy(n => n).Select((n, i) => new { n, i }).ToDictionary(x => x.n, x => (long)x.i + 1);

        private static JObject Facet(string id, string name, string kind, IEnumerable<string> values, Func<string, string> valueId = null)
        {
            var counted = values.Where(v => v != null).GroupBy(v => v, StringComparer.OrdinalIgnoreCase).ToList();
            return new JObject
            {
                ["Id"] = id,
                ["Name"] = name,
                ["Kind"] = kind,
                ["Count"] = counted.Sum(g => g.Count()),
                ["IsMostRelevant"] = true,
                ["SupportRange"] = kind == "ParametricData" && counted.Count > 0 && counted.All(g => Number(g.Key) != null),
                ["Values"] = new JArray(counted.Select(g => new JObject { ["Id"] = valueId?.Invoke(g.Key) ?? g.Key, ["Value"] = g.Key, ["Count"] = g.Count(), ["RealValue"] = Number(g.Key) ?? 0m }))
            };
        }

        // ----- output -----

        private static bool Includes(JObject args, string what) => Texts(args["Include"]).Any(i => Same(i, what));

        /// <summary>A part as sent: without its supplier components, and with parameters and documents only when included.</summary>
        private JObject Out(JObject part, JObject args)
        {
            if (part == null)
            {
                return null;
            }

            var result = (JObject)part.DeepClone();
            result.Remove("SupplierComponents");
            result["SKUCount"] = Offers(part).Count();
            if (!Includes(args, "techs"))
            {
                result.Remove("NormalisedParametricParameter");
            }
            if (!Includes(args, "datasheets"))
            {
                result.Remove("DatasheetURLs");
            }
            return result;
        }

        private class Owned
        {
            public JObject Part;
            public JObject Offer;
        }

        private static IEnumerable<JObject> Offers(JObject part) => ((part["SupplierComponents"] as JArray) ?? new JArray()).Cast<JObject>();

        private IEnumerable<Owned> Offers() => Parts.SelectMany(p => Offers(p).Select(o => new Owned { Part = p, Offer = o }));

        private static long Quantity(JObject offer) => ((offer["StockItems"] as JArray) ?? new JArray()).Sum(s => (long?)s["Quantity"] ?? 0);

        private string SupplierName(JObject offer)
            => (string)offer["SupplierName"] ?? (string)Suppliers.FirstOrDefault(s => (long?)s["SupId"] == (long?)offer["SupplierId"])?["SupName"];

        private bool IsSupplier(JObject offer, string name)
        {
            var supplier = Suppliers.FirstOrDefault(s => (long?)s["SupId"] == (long?)offer["SupplierId"] || Same((string)s["SupName"], SupplierName(offer)));
            return Same(SupplierName(offer), name) || supplier != null && Texts(supplier["Aliases"]).Any(a => Same(a, name));
        }

        private IEnumerable<Owned> BySku(string supplier, string sku, JObject args)
        {
            var exact = (bool?)args["ExactMatch"] == true;
            return Offers().Where(o => exact ? Same((string)o.Offer["SupplierPartNumber"], sku) : Like((string)o.Offer["SupplierPartNumber"], sku ?? string.Empty))
                .Where(o => string.IsNullOrEmpty(supplier) || IsSupplier(o.Offer, supplier))
                .Take((int?)args["Limit"] > 0 ? (int)args["Limit"] : 100);
        }

        /// <summary>An offer as sent, with prices and stock only when included.</summary>
        private JObject Offer(Owned owned, JObject args)
        {
            var result = (JObject)owned.Offer.DeepClone();
            result["ManufacturerComponentId"] = owned.Part["ManufacturerComponentId"];
            result["SupplierName"] = SupplierName(owned.Offer);
            if (!Includes(args, "prices"))
            {
                result.Remove("PriceBreaks");
            }
            if (!Includes(args, "stocks"))
            {
                result.Remove("StockItems");
            }
            return result;
        }

        private JObject Pair(Owned owned, JObject args) => new JObject { ["SupplierComponent"] = Offer(owned, args), ["ManufacturerComponent"] = Out(owned.Part, args) };

        /// <summary>Offers of the asked components, of the asked suppliers only (all when none asked), in stock when asked.</summary>
        private JToken SupplierComponentsOf(JObject args)
        {
            var ids = Ids(args["ManufacturerComponentIds"]).ToList();
            var suppliers = Ids(args["SupplierIds"]).ToList();
            return new JArray(Offers().Where(o => ids.Contains((long)o.Part["ManufacturerComponentId"]))
                .Where(o => suppliers.Count == 0 || suppliers.Contains((long?)o.Offer["SupplierId"] ?? -1) || Suppliers.Any(s => suppliers.Contains((long)s["SupId"]) && IsSupplier(o.Offer, (string)s["SupName"])))
                .Where(o => (bool?)args["InStock"] != true || Quantity(o.Offer) > 0)
                .Select(o => Offer(o, args)));
        }

        private JArray Prices(IEnumerable<long> ids)
            => new JArray(ids.Select(id => Offers().FirstOrDefault(o => (long)o.Offer["SupplierComponentId"] == id)).Where(o => o != null)
                .Select(o => new JObject { ["SupplierComponentId"] = o.Offer["SupplierComponentId"], ["PriceBreaks"] = o.Offer["PriceBreaks"] ?? new JArray() }));

        private JArray Stocks(IEnumerable<long> ids)
            => new JArray(ids.Select(id => Offers().FirstOrDefault(o => (long)o.Offer["SupplierComponentId"] == id)).Where(o => o != null)
                .Select(o => new JObject { ["SupplierComponentId"] = o.Offer["SupplierComponentId"], ["StockItems"] = o.Offer["StockItems"] ?? new JArray() }));

        /// <summary>Links (or unlinks) a Melnotro component id to a part.</summary>
        private JToken Map(string melnotroId, long alnevioId, bool link)
        {
            var part = ById(alnevioId) ?? throw new ArgumentException("No component " + alnevioId);
            var ids = (JArray)(part["MelnotroIds"] ?? (part["MelnotroIds"] = new JArray()));
            foreach (var old in ids.Where(i => (string)i == melnotroId).ToList())
            {
                old.Remove();
            }
            if (link)
            {
                ids.Add(melnotroId);
            }
            return "OK";
        }
    }
}
