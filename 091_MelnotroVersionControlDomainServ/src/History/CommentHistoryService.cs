// using Melnotro.VersionControl.Contracts.Enumerations.History; -- declared nowhere and nothing of it is used
using Melnotro.VersionControl.Contracts.Interfaces.History;
using Melnotro.VersionControl.Contracts.Models.History;
using Melnotro.VersionControl.InversionOfControl;
using static Melnotro.VersionControl.Contracts.IoC;
using RT_ClientServerInterface;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Melnotro.VersionControl.DomainServices.History
{
    public class CommentHistoryService : ICommentHistoryService
    {
        /// <summary>
        /// Points the shared registry service at a "Forms" subkey below the client's special key.
        /// Setting RootSubKey here affects every other user of the same IRegistryService instance.
        /// </summary>
        private readonly IRegistryService registryService;
        private const string HistoryCommentPrefix = "HistoryComment";

        public CommentHistoryService(IRegistryService registryService, IClient client)
        {
            this.registryService = registryService;

            var clientAPI = client.GetClientAPI();
            var key = clientAPI?.SpecialKey_SoftwareMelnotroAppDXP();
            this.registryService.RootSubKey = Path.Combine(key, "Forms");
        }

        /// <summary>
        /// The cap on stored comments per key, applied in Save.
        /// </summary>
        public int MaxSize { get { return 50; } }

        public IEnumerable<ICommentHistoryItem> GetAll(string key)
        {
            var items = this.registryService.GetRegistryValues(key);

            foreach (RegistryValue item in items)
            {
                int id;
                // Accepts only values named like "HistoryComment12": a case-insensitive prefix, an
                // integer suffix and a string value. The suffix becomes the ID, and any other
                // value is skipped.
                if (item.Name.StartsWith(HistoryCommentPrefix, StringComparison.CurrentCultureIgnoreCase) && int.TryParse(item.Name.Substring(HistoryCommentPrefix.Length), out id) && item.Value is string)
                {
                    yield return new CommentHistoryItem(id, item.Name, (string)item.Value);
                }
            }
        }

        public void Save(ICommentHistoryItem item, string key)
        {
            var items = GetAll(key).ToList();
            // The next ID is the highest existing ID plus one, for example IDs 3 and 7 give 8, and
            // an empty history gives 1. It is computed before a duplicate is removed, so removing
            // the highest entry does not reuse its ID.
            var newId = (items.Any() ? items.Max(x => x.ID) : 0) + 1;

            // A comment whose text matches an existing one, ignoring case, replaces it, which
            // moves that comment to the newest ID.
            var itemWithSameValue = items.FirstOrDefault(x => string.Equals(x.Value, item.Value, StringComparison.OrdinalIgnoreCase));

            if (itemWithSameValue != null)
            {
                this.registryService.RemoveValue(key, itemWithSameValue.FullName);
                items.Remove(itemWithSameValue);
            }
            // At the cap, only one entry is removed, namely the first one in the registry's
            // enumeration order, which need not be the lowest ID.
            if (items.Count() >= MaxSize)
            {
                this.registryService.RemoveValue(key, items.First().FullName);
            }
            // The caller's item is updated with its assigned ID and value name.
            item.ID = newId;
            item.FullName = $"{HistoryCommentPrefix}{newId}";
            this.registryService.AddValue(key, item.FullName, item.Value);
        }
    }
}
