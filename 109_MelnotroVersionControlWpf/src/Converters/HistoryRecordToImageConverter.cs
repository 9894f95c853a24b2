/*
 * Turns a history list entry into the icon shown beside it. Entries that are not VCS revisions, or
 * whose identifier yields no image from the extractor service, get the shared default history
 * icon. VCS revisions get the extractor's image, with the save-to-file badge drawn over its
 * bottom-right corner when that badge could be loaded. The default icon, the badge and the
 * extractor are static, so they are built once and shared by every binding.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Melnotro.VersionControl.Contracts;
using Melnotro.VersionControl.Contracts.Interfaces;
using static Melnotro.VersionControl.Contracts.IoC;
using Melnotro.VersionControl.Contracts.Models;

namespace Melnotro.VersionControl.Wpf.Converters
{
    public class HistoryRecordToImageConverter : IValueConverter
    {

        private static readonly BitmapImage DefaultIcon = Icons.GetSmallIcon("Local_History", null);
        private static readonly BitmapImage SaveToFileIcon;
        /// <summary>
        /// Static field initializers run in textual order before the static constructor body, so
        /// the extractor is already resolved when the badge is loaded below.
        /// </summary>
        private static readonly IIconFileImageExtractorService ImageExtractor = Container.Resolve<IIconFileImageExtractorService>();

        static HistoryRecordToImageConverter()
        {

            // Any failure leaves SaveToFileIcon null instead of breaking type initialization, and
            // Convert then returns unbadged icons.
            try
            {
                SaveToFileIcon = new BitmapImage(
                    new Uri(ImageExtractor.FindFileImage("SaveToFile", null)))
                {
                    CacheOption = BitmapCacheOption.OnLoad
                };
            }
            catch (Exception)
            {
                //icon not registered in app icons
            }
        }

        public object Convert(object value, Type targetType, object parameter,
            CultureInfo culture)
        {
            var historyItem = value as ICombinedHistoryItemWrapper<HistoryItemBase>;

            if (historyItem == null ||
                historyItem.HistoryType != HistoryType.VcsRevision)
                return DefaultIcon;

            BitmapImage icon = ImageExtractor.GetImageFromFileName(historyItem.HistoryItem.Identifier, false);
            if (icon == null)
                return DefaultIcon;
            if (SaveToFileIcon == null)
                return icon;
            try
            {
                // The badge keeps its own size and sits flush with the lower-right corner. For a
                // 32×32 icon and a 16×16 badge, the second rectangle is (16, 16, 16, 16).
                return new DrawingImage(new DrawingGroup
                {
                    Children = new DrawingCollection
                    {
                        new ImageDrawing(icon, new Rect(0, 0, icon.Width, icon.Height)),
                        new ImageDrawing(SaveToFileIcon,
                            new Rect(icon.Width - SaveToFileIcon.Width,
                            icon.Height - SaveToFileIcon.Height,
                            SaveToFileIcon.Width, SaveToFileIcon.Height))
                    }
                });
            }
            catch (Exception)
            {
                // If composing the overlay fails, the plain revision icon is still shown.
                return icon;
            }
        }

        public object ConvertBack(object value, Type targetType,
            object parameter, CultureInfo culture)
        {
            // One-way only: any attempt to bind back throws.
            throw new NotSupportedException();
        }
    }
}
