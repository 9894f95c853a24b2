/*
 * Holds the state of the report dialog. Eight flags plus a free-text message decide whether a
 * report can be sent, and GetReportRequest packs them into a PartFeedbackReportRequest. A null
 * part is allowed and stands for a report about empty search results.
 */
using Melnotro.Controls.Wpf.Dialogs;
using Melnotro.Edp.PartSearch.Views.Common;
using Melnotro.Edp.SupplyChain.Contracts.Dto;
using Melnotro.Edp.SupplyChain.Contracts.PartSearch.Dto.Feedback;

namespace Melnotro.Edp.PartSearch.Views.Dialogs.ViewModels
{
    public class FeedBackReportDialogViewModel : ViewModelBase
    {
        /// <summary>
        /// Part being reported; null means the report concerns empty search results.
        /// </summary>
        private readonly ManufacturerPart part;
        /// <summary>
        /// Extra text supplied by the caller, copied into AdditionalInformation.
        /// </summary>
        private readonly string reportAdditionalInfo;
        public FeedBackReportDialogViewModel(ManufacturerPart part, string reportAdditionalInfo, bool isSearchResults)
        {
            this.part = part;
            this.reportAdditionalInfo = reportAdditionalInfo;
            this.isSearchResults = isSearchResults;
           
            // With a null part the description is fixed text; otherwise part number and
            // manufacturer, separated by one space.
            DisplayDescription = part == null ? "Empty search results report": part.PartNumber + " " + part.Manufacturer;

        }

        public string DisplayDescription { get; set; }


        private string userMessage;

        public string UserMessage
        {
            get { return userMessage; }
            set
            {
                // Passes IsReportReady as an extra property to notify, because IsReportReady is
                // computed from this message.
                SetAndNotifyChangedProperties(ref userMessage, value, nameof(IsReportReady));
            }
        }


        private bool isReportTechnicalDetails;

        public bool IsReportTechnicalDetails
        {
            get { return isReportTechnicalDetails; }
            set
            {
                SetAndNotifyChangedProperties(ref isReportTechnicalDetails, value, nameof(IsReportReady));
            }
        }

        private bool isReportDatasheet;

        public bool IsReportDatasheet
        {
            get { return isReportDatasheet; }
            set
            {
                SetAndNotifyChangedProperties(ref isReportDatasheet, value, nameof(IsReportReady));
            }
        }

        private bool isReportImage;

        public bool IsReportImage
        {
            get { return isReportImage; }
            set
            {
                SetAndNotifyChangedProperties(ref isReportImage, value, nameof(IsReportReady));
            }
        }

        private bool isReportSymbolFootprint;

        public bool IsReportSymbolFootprint
        {
            get { return isReportSymbolFootprint; }
            set
            {
                SetAndNotifyChangedProperties(ref isReportSymbolFootprint, value, nameof(IsReportReady));
            }
        }

        private bool isReportPricing;

        public bool IsReportPricing
        {
            get { return isReportPricing; }
            set
            {
                SetAndNotifyChangedProperties(ref isReportPricing, value, nameof(IsReportReady));
            }
        }

        private bool isReportAlternatives;

        public bool IsReportAlternatives
        {
            get { return isReportAlternatives; }
            set
            {
                SetAndNotifyChangedProperties(ref isReportAlternatives, value, nameof(IsReportReady));
            }
        }

        private bool isReportLifecycleEndOfLife;
        public bool IsReportLifecycleEndOfLife
        {
            get { return isReportLifecycleEndOfLife; }
            set
            {
                SetAndNotifyChangedProperties(ref isReportLifecycleEndOfLife, value, nameof(IsReportReady));
            }
                
        }

        private bool isSearchResults;
        public bool IsSearchResults
        {
            get
            {
                return isSearchResults;
            }
            set
            {
                SetAndNotifyChangedProperties(ref isSearchResults, value, nameof(IsReportReady));
            }
        }


        /// <summary>
        /// True when any flag is set or the message has a non-whitespace character. Example: all
        /// flags false and message "  " gives false; message "x" gives true. Constructing with
        /// isSearchResults true makes the report ready at once.
        /// </summary>
        public bool IsReportReady => IsReportTechnicalDetails || IsReportDatasheet || IsReportImage || IsReportSymbolFootprint || IsReportPricing || IsReportAlternatives || IsReportLifecycleEndOfLife || IsSearchResults || !string.IsNullOrWhiteSpace(userMessage);


        /// <summary>
        /// IsSearchResults is not a field of the request; it only appears in the
        /// AdditionalInformation text.
        /// </summary>
        public PartFeedbackReportRequest GetReportRequest()
        {
            return new PartFeedbackReportRequest
            {
                AdditionalInformation = BuildAdditionalInformation(),
                PartId = GetPartId(),
                EmailAddress = GetEmail(),
                IsReportAlternatives = isReportAlternatives,
                IsReportImage = isReportImage,
                IsReportDatasheet = isReportDatasheet,
                IsReportLifecycleEndOfLife = isReportLifecycleEndOfLife,
                IsReportTechnicalDetails = isReportTechnicalDetails,
                IsReportSymbolFootprint = isReportSymbolFootprint,
                IsReportPricing = isReportPricing
            };
        }


        private int GetPartId()
        {
            int result;
            // A null part, or an Id that does not parse as an int, yields 1. Example: Id "42"
            // gives 42, Id "abc" gives 1.
            return part == null || !int.TryParse(part.Id, out result) ? 1 : result;
        }

        private string GetEmail()
        {
            // The user name is what fills the request's EmailAddress.
            return Utils.GetUserName();
        }

        private string BuildAdditionalInformation()
        {
            // Example with message "bad", info "x", manufacturer M and part number P, and
            // isSearchResults false: "User message:\nbad \nAdditional details:\nx
            // \nManufacturer:M, PartNumber:P\nIsSearchResults:False". A null message interpolates
            // as empty text.
            var partInfo = part == null ? "\nreport for empty search results" : $"\nManufacturer:{part.Manufacturer}, PartNumber:{part.PartNumber}";
            return $"User message:\n{userMessage} " +
                   $"\nAdditional details:\n{reportAdditionalInfo} " +
                   partInfo +
                   $"\n{nameof(IsSearchResults)}:{isSearchResults}"; 
        }
    }
}
