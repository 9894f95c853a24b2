/*
 * Extends the part choice with supplier lifecycle status, a product photo URL and two string
 * lists: supporting documents and manufacturer aliases. The main constructor passes the shared
 * fields to PartChoice2 and copies each list into its own DXP.ADStrings, dropping null, empty and
 * whitespace-only entries. The second constructor first turns a nullable int into a lifecycle ID
 * through SupplierLifecycleStatusHelper and then delegates to the main one. The list getters
 * return the stored collections themselves, so callers can change their contents.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;
using RT_Catalog2;
using RT_CommonInterfaces;
using RT_Supplier;

namespace PartCatalog
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class PartChoice3 : PartChoice2, IPartChoice3
    {
        /// <summary>
        /// The ID and the status name are stored independently, and nothing checks that the name
        /// matches the ID.
        /// </summary>
        private TSupplierLifecycleStatusID lifeCycleStatusID;
        private string lifeCycleStatusName;
        private string productPhotoURL;
        /// <summary>
        /// Both collections start empty before any constructor body runs, so a null or empty input
        /// sequence leaves an empty collection rather than null.
        /// </summary>
        private IStrings supportingDocuments = new DXP.ADStrings();
        private IStrings manufacturerAliases = new DXP.ADStrings();

        public PartChoice3(string argGuid, string argItemGuid, string argPartSourceName, string argPartSourceGUID, string argPartId, string argMpn, string argManufacturerName, string argDescription, TSupplierLifecycleStatusID argLifeCycleStatusID, string argLifeCycleStatusName, string argProductPhotoURL, IEnumerable<string> argSupportingDocuments, IEnumerable<string> argManufacturerAliases, int argPartChoiceType, TActionPartChoice argAction)
            : base(argGuid, argItemGuid, argPartSourceName, argPartSourceGUID, argPartId, argMpn, argManufacturerName, argDescription, argPartChoiceType, argAction)
        {
            lifeCycleStatusID = argLifeCycleStatusID;
            lifeCycleStatusName = argLifeCycleStatusName;
            productPhotoURL = argProductPhotoURL;
            SetSupportingDocuments(argSupportingDocuments);
            SetManufacturerAliases(argManufacturerAliases);
        }

        /// <summary>
        /// Example: a null argLifeCycleStatusID becomes tslsUnknown, and so does an int outside the
        /// enum's index range, before the main constructor stores it.
        /// </summary>
        public PartChoice3(string argGuid, string argItemGuid, string argPartSourceName, string argPartSourceGUID, string argPartId, string argMpn, string argManufacturerName, string argDescription, int? argLifeCycleStatusID, string argLifeCycleStatusName, string argProductPhotoURL, IEnumerable<string> argSupportingDocuments, IEnumerable<string> argManufacturerAliases, int argPartChoiceType, TActionPartChoice argAction)
            : this(argGuid, argItemGuid, argPartSourceName, argPartSourceGUID, argPartId, argMpn, argManufacturerName, argDescription, SupplierLifecycleStatusHelper.GetIDFromInt(argLifeCycleStatusID), argLifeCycleStatusName, argProductPhotoURL, argSupportingDocuments, argManufacturerAliases, argPartChoiceType, argAction)
        {
        }

        public TSupplierLifecycleStatusID GetLifeCycleStatusID()
        {
            return lifeCycleStatusID;
        }
        public string GetLifeCycleStatusName()
        {
            return lifeCycleStatusName;
        }
        /// <summary>
        /// The text is looked up from the stored ID in the helper's table and ignores
        /// lifeCycleStatusName; an ID missing from that table yields "Unknown".
        /// </summary>
        public string GetLifeCycleStatus()
        {
            return lifeCycleStatusID.GetDisplayName();
        }
        public string GetProductPhotoURL()
        {
            return productPhotoURL;
        }
        public IStrings GetSupportingDocuments()
        {
            return supportingDocuments;
        }
        public IStrings GetManufacturerAliases()
        {
            return manufacturerAliases;
        }

        public IPartParameterList GetParameters()
        {
            throw new System.NotImplementedException();
        }

        /// <summary>
        /// Example: the input { "a.pdf", null, "  ", "b.pdf" } calls Add for "a.pdf" and then
        /// "b.pdf"; kept values are not trimmed.
        /// </summary>
        private void SetSupportingDocuments(IEnumerable<string> argSupportingDocuments)
        {
            if (argSupportingDocuments == null)
            {
                return;
            }
            foreach (var supportingDocument in argSupportingDocuments)
            {
                if (!string.IsNullOrWhiteSpace(supportingDocument))
                {
                    supportingDocuments.Add(supportingDocument);
                }
            }
        }

        /// <summary>
        /// Applies the same filter as SetSupportingDocuments: null input is ignored, blank entries
        /// are skipped and the rest are added as they are.
        /// </summary>
        private void SetManufacturerAliases(IEnumerable<string> argManufacturerAliases)
        {
            if (argManufacturerAliases == null)
            {
                return;
            }
            foreach (var manufacturerAlias in argManufacturerAliases)
            {
                if (!string.IsNullOrWhiteSpace(manufacturerAlias))
                {
                    manufacturerAliases.Add(manufacturerAlias);
                }
            }
        }
    }
}
