// Stand-in for the maker's workspace server: comments, identity (IDS), projects, sharing, part catalog, PLM part sync, events (EDS) and service discovery.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace WorkspaceServer
{
    internal static class WorkspaceServices
    {
        public static void Register(WorkspaceHost host)
        {
            RegisterComments(host);
            RegisterIdentity(host);
            RegisterPartCatalog(host);

            host.On("ServiceDiscovery.GetServicesEndPoints", c => new JArray(
                new[] { "VAULT|vault", "IDS|ids", "EDS|eds", "EIS|eis", "PLMSYNC|plmsync/PlmSyncService.svc", "SEARCH|search", "SEARCHBASE|search", "PARTCATALOG|partcatalog", "COMMENTSBASE|comments", "PROJECTS|projects", "SHARING|sharing" }
                    .Select(s => s.Split('|')).Select(s => new JObject { ["ServiceKind"] = s[0], ["ServiceUrl"] = host.BaseUrl + s[1] })));

            host.On("EDS.RegisterListener", c => Listener(host, c)["Channels"] = new JArray(c.Texts("Channels")));
            host.On("EDS.UnregisterListener", c => host.Map("EdsListeners").Remove(c.Text("ListenerName")));
            host.On("EDS.ReadEvents", c =>
            {
                var channels = ((JArray)Listener(host, c)["Channels"] ?? new JArray()).Select(t => (string)t).ToList();
                return new JArray(host.List("EdsQueue").Where(m => (bool?)m["Processed"] != true && channels.Contains((string)m["Channel"])).Take((int?)c.Args["MaxCount"] ?? 10));
            });
            host.On("EDS.ProcessEvents", c =>
            {
                foreach (var message in host.List("EdsQueue").Where(m => c.Texts("MessageIds").Contains((string)m["ID"])))
                {
                    message["Processed"] = true;
                }

                return true;
            });
        }

        private static JObject Listener(WorkspaceHost host, Call c)
            => (JObject)(host.Map("EdsListeners")[c.Text("ListenerName")] ?? (host.Map("EdsListeners")[c.Text("ListenerName")] = new JObject()));

        private static bool Has(JToken record, string field, string value)
            => string.Equals((string)record[field], value, StringComparison.OrdinalIgnoreCase);

        private static bool Contains(string text, string part)
            => !string.IsNullOrEmpty(text) && text.IndexOf(part, StringComparison.OrdinalIgnoreCase) >= 0;

        // ----- comments -----

        private static void RegisterComments(WorkspaceHost host)
        {
            JArray Threads(Call c) => (JArray)(host.Map("CommentThreads")[c.Text("EntityGuid")] ?? (host.Map("CommentThreads")[c.Text("EntityGuid")] = new JArray()));
            JObject Thread(Call c) => Threads(c).Cast<JObject>().FirstOrDefault(t => Has(t, "Guid", (string)c.Args["Data"]["ThreadGuid"]))
                ?? throw new KeyNotFoundException("No comment thread " + c.Args["Data"]["ThreadGuid"]);
            JObject Comment(Call c) => ((JArray)Thread(c)["Comments"]).Cast<JObject>().FirstOrDefault(m => Has(m, "Guid", (string)c.Args["Data"]["CommentGuid"]))
                ?? throw new KeyNotFoundException("No comment " + c.Args["Data"]["CommentGuid"]);
            void Touch(JObject record, Call c)
            {
                record["ModifiedAt"] = DateTime.Now;
                record["ModifiedBy"] = c.UserId;
            }

            host.On("Comments.GetThreads", c =>
            {
                var query = (string)c.Args["Data"]?["Query"];
                return new JArray(Threads(c).Where(t => query == null || Contains((string)t["Data"], query) || t["Comments"].Any(m => Contains((string)m["Text"], query))));
            });
            host.On("Comments.GetThread", c => Thread(c));
            host.On("Comments.CreateThread", c =>
            {
                var data = (JObject)c.Args["Data"];
                var guid = Call.NewGuid();
                var thread = new JObject
                {
                    ["Guid"] = guid,
                    ["ThreadNumber"] = Threads(c).Select(t => (int)t["ThreadNumber"]).DefaultIfEmpty(0).Max() + 1,
                    ["EntityId"] = c.Text("EntityGuid"),
                    ["Status"] = 0,
                    ["AssignedTo"] = data["AssignedTo"],
                    ["Data"] = data["Data"],
                    ["Drawing"] = data["Drawing"],
                    ["Properties"] = data["Properties"] ?? new JObject(),
                    ["CreatedBy"] = c.UserId,
                    ["CreatedAt"] = DateTime.Now,
                    ["Comments"] = new JArray()
                };
                Touch(thread, c);
                if (!string.IsNullOrEmpty((string)data["Screenshot"]))
                {
                    host.Map("Files")["Comments/" + guid + "/screenshot.png"] = data["Screenshot"];
                    thread["OriginalStateScreenshotUrl"] = host.BaseUrl + "files/Comments/" + guid + "/screenshot.png";
                }

                if (!string.IsNullOrEmpty((string)data["Text"]))
                {
                    ((JArray)thread["Comments"]).Add(NewComment(c, (string)data["Text"], data["Mentions"] as JArray));
                }

                Threads(c).Add(thread);
                return thread;
            });
            host.On("Comments.UpdateThread", c =>
            {
                var thread = Thread(c);
                foreach (var operation in c.Args["Data"]["Operations"])
                {
                    var path = ((string)operation["Path"]).Trim('/').Split('/');
                    var target = path.Length == 2 && path[0] == "Properties" ? (JObject)(thread["Properties"] ?? (thread["Properties"] = new JObject())) : thread;
                    var name = path[path.Length - 1];
                    target[name] = name == "Status" ? (JToken)int.Parse((string)operation["Value"]) : operation["Value"];
                }

                Touch(thread, c);
                return true;
            });
            host.On("Comments.DeleteThread", c =>
            {
                Thread(c).Remove();
                return true;
            });
            host.On("Comments.GetComment", c => Comment(c));
            host.On("Comments.CreateComment", c =>
            {
                var comment = NewComment(c, (string)c.Args["Data"]["Text"], c.Args["Data"]["Mentions"] as JArray);
                var thread = Thread(c);
                ((JArray)thread["Comments"]).Add(comment);
                Touch(thread, c);
                return comment;
            });
            host.On("Comments.UpdateComment", c =>
            {
                var comment = Comment(c);
                comment["Text"] = c.Args["Data"]["Text"];
                ApplyMentions(comment, c.Args["Data"]["Mentions"] as JArray);
                Touch(comment, c);
                return true;
            });
            host.On("Comments.DeleteComment", c =>
            {
                Comment(c).Remove();
                return true;
            });
            JArray Settings(Call c)
            {
                var key = c.Text("EntityGuid") + "|" + c.UserId;
                return (JArray)(host.Map("CommentUserSettings")[key] ?? (host.Map("CommentUserSettings")[key] = new JArray()));
            }

            host.On("Comments.GetUserSettings", c => Settings(c));
            host.On("Comments.UpdateUserSettings", c =>
            {
                var settings = Settings(c);
                foreach (var setting in c.Args["Data"]["Settings"] ?? new JArray())
                {
                    settings.Where(s => Has(s, "Name", (string)setting["Name"])).ToList().ForEach(s => s.Remove());
                    settings.Add(setting);
                }

                return true;
            });
        }

        private static JObject NewComment(Call c, string text, JArray mentions)
        {
            var comment = new JObject
            {
                ["Guid"] = Call.NewGuid(),
                ["Text"] = text,
                ["CreatedBy"] = c.UserId,
                ["CreatedAt"] = DateTime.Now,
                ["ModifiedBy"] = c.UserId,
                ["ModifiedAt"] = DateTime.Now,
                ["Mentions"] = new JArray()
            };
            ApplyMentions(comment, mentions);
            return comment;
        }

        /// <summary>Adds the mentions whose operation is "add" (or none) and drops those marked "remove".</summary>
        private static void ApplyMentions(JObject comment, JArray operations)
        {
            var mentions = (JArray)comment["Mentions"];
            foreach (var operation in operations ?? new JArray())
            {
                mentions.Where(m => Has(m, "MentionGuid", (string)operation["MentionGuid"])).ToList().ForEach(m => m.Remove());
                if (!string.Equals((string)operation["OperationType"], "remove", StringComparison.OrdinalIgnoreCase))
                {
                    mentions.Add(new JObject { ["MentionGuid"] = operation["MentionGuid"], ["MentionType"] = operation["MentionType"] });
                }
            }
        }

        // ----- identity, projects, sharing -----

        private static void RegisterIdentity(WorkspaceHost host)
        {
            host.On("IDS.Login", c =>
            {
                var userName = c.Text("UserName");
                if (string.IsNullOrEmpty(userName))
                {
                    throw new ArgumentException("A user name is needed to sign in.");
                }

                var user = host.List("Users").FirstOrDefault(u => Has(u, "UserName", userName));
                if (user == null)
                {
                    user = new JObject { ["UserId"] = Call.NewGuid(), ["UserName"] = userName, ["Email"] = userName.Contains("@") ? userName : null, ["Active"] = true };
                    host.List("Users").Add(user);
                }

                var session = Call.NewGuid();
                host.Map("Sessions")[session] = user["UserId"];
                // Signing in grants no licence: no features are allowed.
                return new JObject { ["SessionId"] = session, ["AllowedFeatures"] = new JArray() };
            });
            host.On("IDS.QueryUsers", c =>
            {
                var ids = c.Texts("UserIds").ToList();
                var filter = c.Args["Filter"] as JObject ?? new JObject();
                var exact = (bool?)filter["Exact"] == true;
                var texts = new[] { "EMail|Email", "FullName|FullName", "UserName|UserName" }.Select(p => p.Split('|'))
                    .Select(p => new { Value = (string)filter[p[0]], Field = p[1] }).Where(t => !string.IsNullOrEmpty(t.Value)).ToList();
                var users = host.List("Users").Where(u =>
                    (c.Args["UserIds"] == null || ids.Any(id => Has(u, "UserId", id) || Has(u, "GlobalUserGuid", id))) &&
                    (string.IsNullOrEmpty((string)filter["AccountId"]) || Has(u, "AccountId", (string)filter["AccountId"])) &&
                    ((string)filter["ActivationStatus"] != "Active" || (bool?)u["Active"] != false) &&
                    (texts.Count == 0 || texts.Any(t => exact ? Has(u, t.Field, t.Value) : Contains(FieldOf(u, t.Field), t.Value))))
                    .Take((int?)c.Args["MaxRecords"] ?? int.MaxValue).ToList();
                return new JObject { ["Records"] = new JArray(users), ["QueryResult"] = new JObject { ["Records"] = new JArray(users) } };
            });
            host.On("IDS.QueryGroups", c => new JObject
            {
                ["Groups"] = new JArray(host.List("Groups").Where(g => (bool?)c.Args["Filter"]?["ActiveOnly"] != true || (bool?)g["Active"] != false)
                    .Take((int?)c.Args["MaxRecords"] ?? int.MaxValue)
                    .Select(g => new JArray(new JObject { ["Name"] = "GroupId", ["Value"] = g["GroupId"] }, new JObject { ["Name"] = "Name", ["Value"] = g["Name"] })))
            });

            JObject Project(Call c) => host.List("Projects").Cast<JObject>().FirstOrDefault(p => Has(p, "Guid", c.Text("ProjectGuid")))
                ?? throw new KeyNotFoundException("No project " + c.Text("ProjectGuid"));
            host.On("Projects.GetAcl", c => new JObject { ["Acl"] = Project(c)["Acl"] ?? new JArray(), ["ExternalAcl"] = Project(c)["ExternalAcl"] ?? new JArray() });
            host.On("Projects.GetProject", c => Project(c));
            host.On("Projects.GetPreviewFile", c =>
            {
                var prefix = "Projects/" + Project(c)["Guid"] + "/";
                var file = host.Map("Files").Properties().FirstOrDefault(f => f.Name.StartsWith(prefix) && (string.IsNullOrEmpty(c.Text("FileName")) || f.Name == prefix + c.Text("FileName")))
                    ?? throw new KeyNotFoundException("The project has no preview file.");
                return new JObject { ["FileName"] = file.Name.Substring(prefix.Length), ["Data"] = file.Value };
            });

            host.On("Sharing.GetSharedWithMe", c => new JArray(host.List("SharedItems")
                .Where(i => string.IsNullOrEmpty(c.Text("SubjectType")) || Has(i, "SubjectType", c.Text("SubjectType")))
                .Where(i => host.List("Shares").Any(s => Has(s, "SubjectId", (string)i["Id"]) && Has(s, "TrusteeGuid", c.UserId)))
                .Where(i => string.IsNullOrEmpty(c.Text("Query")) || Contains((string)i["Name"], c.Text("Query")))
                .Skip((int?)c.Args["Start"] ?? 0).Take((int?)c.Args["Limit"] is int limit && limit > 0 ? limit : int.MaxValue)));
            host.On("Sharing.GetSubject", c => host.List("SharedItems").FirstOrDefault(i => Has(i, "Id", c.Text("SubjectId"))) ?? throw new KeyNotFoundException("No shared item " + c.Text("SubjectId")));
            host.On("Sharing.GetSubjectShares", c => new JArray(host.List("Shares").Where(s => Has(s, "SubjectId", c.Text("SubjectId")))));
        }

        private static string FieldOf(JToken user, string field)
            => field == "FullName" ? (user["FirstName"] + " " + user["LastName"]).Trim() : (string)user[field];

        // ----- part catalog and PLM part sync -----

        private static void RegisterPartCatalog(WorkspaceHost host)
        {
            host.On("PartCatalog.SearchParts", c =>
            {
                var request = (JObject)c.Args["Request"];
                var value = (string)request["SearchValue"] ?? string.Empty;
                var options = (request["Options"] as JArray ?? new JArray()).Select(o => ((string)o).Split(new[] { '=' }, 2)).Where(o => o.Length == 2).ToList();
                string Option(string name) => options.FirstOrDefault(o => o[0] == name)?[1];
                var inStock = (((int?)request["FilterPartItem"] ?? 0) & 1) != 0;
                var found = host.List("Parts").Where(p =>
                {
                    switch ((string)c.Args["By"])
                    {
                        case "ManufacturerPartNumber":
                            return Has(p, "Mpn", value) && (Option("ManufacturerName") == null || Has(p, "ManufacturerName", Option("ManufacturerName")));
                        case "SupplierPartNumber":
                            return (p["SupplierParts"] ?? new JArray()).Any(s => Has(s, "Sku", value) && (Option("SupplierName") == null || Has(s, "SupplierName", Option("SupplierName"))));
                        default:
                            return value.Split(' ').All(w => Contains(p["ManufacturerName"] + " " + p["Mpn"] + " " + p["Description"], w));
                    }
                }).Where(p => !inStock || (p["SupplierParts"] ?? new JArray()).Any(s => (int?)s["AvailableQuantity"] > 0)).ToList();
                var offset = (int?)request["Offset"] ?? 0;
                var pageSize = (int?)request["PageSize"] ?? 0;
                return new JArray(found.GroupBy(p => (string)p["PartSourceGuid"]).Select(g => new JObject
                {
                    ["PartSourceGuid"] = g.Key,
                    ["PartSourceName"] = host.List("PartSources").FirstOrDefault(s => Has(s, "Guid", g.Key))?["Name"],
                    ["IsSuccess"] = true,
                    ["TotalNumber"] = g.Count(),
                    ["Offset"] = offset,
                    ["ManufacturerParts"] = new JArray(g.Skip(offset).Take(pageSize))
                }));
            });
            host.On("PartCatalog.GetComponentDynamicData", c => new JArray(c.Texts("ItemGuids").Select(item => new JObject
            {
                ["ComponentGuid"] = item,
                ["ManufacturerParts"] = new JArray(host.List("PartChoices").Where(p => Has(p, "ComponentGuid", item)).OrderBy(p => (int?)p["Rank"] ?? 0).Select(choice =>
                    host.List("Parts").FirstOrDefault(p => Has(p, "PartSourceGuid", (string)choice["PartSourceGuid"]) && Has(p, "PartId", (string)choice["PartId"]))
                    ?? new JObject { ["PartId"] = choice["PartId"], ["ManufacturerName"] = choice["ManufacturerName"], ["Mpn"] = choice["Mpn"], ["Description"] = choice["Description"], ["Rank"] = choice["Rank"] }))
            })));
            host.On("PartCatalog.GetPartChoices", c =>
            {
                var part = c.Args["Part"] as JObject;
                var items = c.Texts("ItemGuids").ToList();
                return new JArray(host.List("PartChoices").Where(p => part != null
                    ? Has(p, "PartId", (string)part["PartId"]) && Has(p, "PartSourceGuid", (string)part["PartSourceGuid"])
                    : items.Contains((string)p["ComponentGuid"], StringComparer.OrdinalIgnoreCase)));
            });
            host.On("PartCatalog.UpsertPartChoices", c =>
            {
                var choices = host.List("PartChoices");
                foreach (var change in c.Args["Changes"] ?? new JArray())
                {
                    var choice = (JObject)change["PartChoice"];
                    var existing = choices.FirstOrDefault(p => (string)choice["Guid"] != null ? Has(p, "Guid", (string)choice["Guid"])
                        : Has(p, "ComponentGuid", (string)choice["ComponentGuid"]) && Has(p, "PartSourceGuid", (string)choice["PartSourceGuid"]) && Has(p, "PartId", (string)choice["PartId"]));
                    existing?.Remove();
                    if ((int)change["Action"] != 3)
                    {
                        choice["Guid"] = (string)choice["Guid"] ?? Call.NewGuid();
                        choice["CreateDate"] = existing?["CreateDate"] ?? DateTime.Now;
                        choices.Add(choice);
                    }
                }

                return true;
            });
            host.On("PartCatalog.GetActiveSuppliers", c => new JArray(host.List("PartSources").Where(s => (bool?)s["IsActive"] != false)));
            host.On("PartCatalog.GetPartSourceOptions", c => host.List("PartSourceOptions"));

            host.On("PlmPartSync.RemoveAllParts", c =>
            {
                host.List("Parts").Where(p => Has(p, "PartSourceGuid", c.Text("PlmInstanceId"))).ToList().ForEach(p => p.Remove());
                return true;
            });
            host.On("PlmPartSync.UploadParts", c => new JArray(((JArray)c.Args["Parts"] ?? new JArray()).Select(part =>
            {
                var ok = !string.IsNullOrEmpty((string)part["MPN"]) && !string.IsNullOrEmpty((string)part["ManufacturerName"]);
                if (ok)
                {
                    var partId = part["ManufacturerName"] + "|" + part["MPN"];
                    host.List("Parts").Where(p => Has(p, "PartSourceGuid", c.Text("PlmInstanceId")) && Has(p, "PartId", partId)).ToList().ForEach(p => p.Remove());
                    host.List("Parts").Add(new JObject
                    {
                        ["PartSourceGuid"] = c.Text("PlmInstanceId"),
                        ["PartId"] = partId,
                        ["ManufacturerName"] = part["ManufacturerName"],
                        ["Mpn"] = part["MPN"],
                        ["Description"] = part["Parameters"]?["description"],
                        ["ProductPhotoUrl"] = part["Parameters"]?["photoUrl"],
                        ["SupplierParts"] = new JArray((part["Suppliers"] ?? new JArray()).Select(s => new JObject
                        {
                            ["SupplierName"] = s["Name"],
                            ["Sku"] = s["Sku"],
                            ["Currency"] = s["Currency"],
                            ["SupplierUrl"] = s["Url"],
                            ["LastUpdated"] = s["LastUpdated"],
                            ["LastUpdatedAt"] = s["LastUpdatedAt"],
                            ["AvailableQuantity"] = (int)(s["StockItems"] ?? new JArray()).Sum(i => (decimal?)i["Quantity"] ?? 0),
                            ["StockItems"] = s["StockItems"],
                            ["PriceItems"] = new JArray((s["PriceItems"] ?? new JArray()).Select(p => new JObject { ["BreakQuantity"] = p["BreakQuantity"], ["Price"] = p["Price"], ["Currency"] = s["Currency"] }))
                        }))
                    });
                }

                return new JObject { ["ManufacturerName"] = part["ManufacturerName"], ["MPN"] = part["MPN"], ["Success"] = ok, ["Message"] = ok ? null : "A part needs a manufacturer and a part number." };
            })));
        }
    }
}
