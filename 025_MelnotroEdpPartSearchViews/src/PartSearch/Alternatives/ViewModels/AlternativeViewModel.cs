/*
 * Wraps one AlternativePart DTO for display by copying its image URL, part number, manufacturer
 * and confidence rate. It exposes one command that opens a web page for the part and another that
 * copies the part to the clipboard. The photo is fetched lazily through an image cache, which
 * raises a property change for Photo on the UI dispatcher once the image is cached.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using Melnotro.Controls.Wpf;
using Melnotro.Edp.PartSearch.Views.Common;
using Melnotro.Edp.SupplyChain.Contracts.Dto.Alternatives;
using Melnotro.SupplyChain.Views;
using Melnotro.SupplyChain.Views.Helpers;

namespace Melnotro.Edp.PartSearch.Views.PartSearch.Alternatives.ViewModels
{
    public class AlternativeViewModel : NotifyPropertyChangedBase
    {
        /// <summary>
        /// Read from Application.Current when the class is first initialized, so an application
        /// object must exist by then.
        /// </summary>
        private static readonly System.Windows.Threading.Dispatcher Dispatcher = Application.Current.Dispatcher;

        public string ImageUrl { get; }

        public ImageSource Photo => CachedImages.FromUrlAsync(ImageUri,
            () =>
                // This action is called when the image is cached.
                // Inside the action we only refresh the UI, so for UI Thread use Dispatcher (through OnPropertyChanged).
                Dispatcher.Invoke(() => OnPropertyChanged(nameof(Photo))));

        public string PartNumber { get; }

        public string Manufacturer { get; }

        public double ConfidenceRate { get; }

        public ICommand NavigateCommand { get; }

        public ICommand CopyToClipboardCommand { get; }

        public AlternativeViewModel(AlternativePart data)
        {
            ImageUrl = data.ImageUrl;

            Uri uri;
            // An unparsable or relative URL leaves ImageUri null, and that null is what the
            // tooltip helper and the image cache receive.
            if (Uri.TryCreate(ImageUrl, UriKind.Absolute, out uri))
            {
                ImageUri = uri;
            }
            PhotoTooltip = DatasheetTooltipHelper.GetTooltip(ImageUri);
            PartNumber = data.PartNumber;
            Manufacturer = data.Manufacturer;
            ConfidenceRate = data.ConfidenceRate;
            NavigateCommand = new SimpleCommand(Navigate);
            CopyToClipboardCommand = new SimpleCommand(CopyToClipboard);
        }

        public Uri ImageUri { get; }


        private void Navigate()
        {
            PartSearchAnalytics.TrackAction(PartSearchAnalytics.ActionType.AlternativeNavigate);

            UriUtils.NavigateUrl(OctopartApi.GetOctopartUrl(Manufacturer, PartNumber));
        }

        private void CopyToClipboard()
        {
            // The copied text has the form "PartNumber Manufacturer", with a single space between
            // the two.
            Clipboard.SetDataObject(PartNumber + " " + Manufacturer);
        }

        public string PhotoTooltip { get; }
    }
}
