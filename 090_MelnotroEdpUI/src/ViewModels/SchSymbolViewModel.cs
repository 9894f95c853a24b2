/*
 * Reads a schematic symbol's library file path and pattern in the background. It then asks the
 * schematic server for the component's part count and builds one part view model for each part.
 * After each fill the first part is selected and the count properties are raised again. Without a
 * schematic server no parts are built and the count shows "?". ReloadPartsCommand repeats the fill
 * after a preview has been loaded.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Melnotro.Controls.Wpf;
using Melnotro.Edp.UI.Classes;
using Melnotro.Edp.UI.Classes.IndexToStringConverters;
using Melnotro.Edp.UI.Controls;
using Melnotro.Edp.UI.Utils;
using Rt_Schematic;
using Tuple = System.Tuple;

namespace Melnotro.Edp.UI.ViewModels
{
    public class SchSymbolViewModel : NotifyPropertyChangedBase
    {
        public ObservableCollectionEx<SchSymbolPartViewModel> Parts { get; } = new ObservableCollectionEx<SchSymbolPartViewModel>();

        private PainterInfo painterInfo;

        private SchSymbolPartViewModel selectedPart;

        public SchSymbolViewModel()
        {
            ReloadPartsCommand = new SimpleCommand(ReloadParts);
        }

        public virtual string PartCountDisplay => IsServerAvailable ? Parts.Count.ToString() : "?";

        public bool HasMoreThanOne => Parts.Count > 1;

        public SchSymbolPartViewModel SelectedPart
        {
            get { return selectedPart; }
            set
            {
                var properties = new[] {nameof(SelectedPart), nameof(SelectedPartIndex)};
                // Raises change notifications for both names, because SelectedPartIndex is derived
                // from SelectedPart.
                SetAndNotifyChangedProperties(ref selectedPart, value, properties);
            }
        }

        /// <summary>
        /// 0 means no part is selected; generated parts are numbered from 1.
        /// </summary>
        public int SelectedPartIndex => SelectedPart?.PartIndex ?? 0;

        public ObservableCollectionEx<string> SelectedPins { get; set; }

        public ICommand ReloadPartsCommand { get; }

        public async Task LoadPreviewAsync(PreviewInfo previewInfo)
        {
            if (previewInfo == null)
                return;

            // Task.Run moves the waits on both lazy values off the calling thread, and
            // ConfigureAwait(true) brings the rest of the method back to the captured context for
            // the collection update.
            var result = await Task.Run(() => RetrieveInfoAsync(previewInfo)).ConfigureAwait(true);

            var filePath = result.Item1;
            var pattern = result.Item2;

            painterInfo = new PainterInfo
            {
                FilePath = filePath,
                Pattern = pattern,
            };

            FillPartCollection();
        }

        private static async Task<Tuple<string, string>> RetrieveInfoAsync(PreviewInfo previewInfo)
        {
            var filePath = await previewInfo.FilePath.Value.ConfigureAwait(false);
            var pattern = await previewInfo.Pattern.Value.ConfigureAwait(false);

            return new Tuple<string, string>(filePath, pattern);
        }

        private bool IsServerAvailable => SCH.GlobalVars.SchServer != null;

        private void FillPartCollection()
        {
            DoFillPartCollection();
            // The selection is reset after every fill; an empty list selects null, which gives
            // index 0.
            SelectedPart = Parts.FirstOrDefault();
            RaisePropertyChanged(nameof(PartCountDisplay));
            RaisePropertyChanged(nameof(HasMoreThanOne));
        }

        protected virtual void DoFillPartCollection()
        {
            if (IsServerAvailable)
            {
                var schComponent = 
                    SCH.GlobalVars.SchServer.LoadComponentFromLibraryWrapped(painterInfo.Pattern, painterInfo.FilePath);

                // If no component loads, the previous parts stay in place, while the first of them
                // is still reselected.
                if (schComponent == null)
                    return;

                try
                {
                    var partCount = schComponent.GetState_PartCountNoPart0();
                    GenerateParts(partCount);
                }
                finally
                {
                    // The loaded component is destroyed through the server even when reading the
                    // part count throws.
                    ISch_BasicContainer schComponentBasicContainer = schComponent;
                    SCH.GlobalVars.SchServer.DestroySchObject(ref schComponentBasicContainer);
                }
            }
        }

        protected void GenerateParts(int count)
        {
            IIndexToStringConverter indexConverter = MultiPartIndexToStringConverterFactory.Create();

            // Indices 0 to count-1 become PartIndex 1 to count; e.g. count 2 gives PartIndex 1 and
            // 2, named from the converter's output for 0 and 1.
            var parts = Enumerable.Range(0, count).Select(index => new SchSymbolPartViewModel(
                new SchPartInfo
                {
                    PainterInfo = painterInfo,
                    PartIndex = index + 1,
                    PartName = "Part " + indexConverter.Convert(index),
                }));

            Parts.ReplaceAllSuppressChangeEvents(parts);
        }

        private void ReloadParts()
        {
            // painterInfo stays null until LoadPreviewAsync completes, so reloading before then
            // does nothing.
            if (IsServerAvailable && painterInfo != null)
            {
                FillPartCollection();
            }
        }
    }
}
