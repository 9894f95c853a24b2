/*
 * Compares the footprints shown by two footprint preview panels and exposes whether they differ.
 * The constructor starts loading both panels at once; once both ShowAsync tasks finish, it
 * subscribes to each panel's CurrentChanged event, so AreDifferent is recomputed whenever either
 * selection changes. Dispose removes those subscriptions.
 */
using System;
using Melnotro.Controls.Wpf;
using System.Threading.Tasks;

namespace Melnotro.Edp.Search.Common.View.ViewModels.ModelPreviews
{
	public class FootprintsCompareViewModel : NotifyPropertyChangedBase, IDisposable
	{
		private bool areDifferent;

		public FootprintsCompareViewModel(FootprintsPreviewViewModel footprints1, FootprintsPreviewViewModel footprints2)
		{
			Footprints1 = footprints1 ?? throw new ArgumentNullException(nameof(footprints1));
			Footprints2 = footprints2 ?? throw new ArgumentNullException(nameof(footprints2));

			// BeginCompare is async void, so the constructor returns before loading ends and
			// AreDifferent stays false until the first comparison.
			BeginCompare();
		}

		public FootprintsPreviewViewModel Footprints1 { get; }

		public FootprintsPreviewViewModel Footprints2 { get; }

		public bool AreDifferent { get { return areDifferent; } set { Set(ref areDifferent, value); } }

		private async void BeginCompare()
		{
			// A failure in either load is swallowed, so no comparison runs and no handlers are
			// attached.
			try
			{
                var tasks = new[] { Footprints1.ShowAsync(), Footprints2.ShowAsync() };
                // ConfigureAwait(true) resumes on the captured context, normally the WPF UI
                // thread, where the subscriptions and the AreDifferent update then happen.
                await Task.WhenAll(tasks).ConfigureAwait(true);
                Compare();
            }
			catch
			{
                // no-op
			}
		}

		private void Compare()
		{
			// Handlers are attached only after both loads have completed, so later selection
			// changes compare loaded panels.
			Footprints1.CurrentChanged += CurrentFootprintChangedHandler;
			Footprints2.CurrentChanged += CurrentFootprintChangedHandler;

			DoCompare();
		}

		private void CurrentFootprintChangedHandler(object sender, EventArgs e)
		{
			DoCompare();
		}

		private void DoCompare()
		{
			// Managed footprints are compared by selected GUID, ignoring case. Otherwise name and
			// description are compared; two missing current footprints count as equal because
			// string.Equals returns true for two nulls.
			if (Footprints1.IsManaged && Footprints2.IsManaged)
			{
				AreDifferent = !string.Equals(Footprints1.SelectedGuid, Footprints2.SelectedGuid, StringComparison.OrdinalIgnoreCase);
			}
			else
			{
				var nameDiffers = !string.Equals(Footprints1.CurrentFootprint?.Name, Footprints2.CurrentFootprint?.Name, StringComparison.OrdinalIgnoreCase);
				var descriptionDifferent = !string.Equals(Footprints1.CurrentFootprint?.Description, Footprints2.CurrentFootprint?.Description, StringComparison.OrdinalIgnoreCase);
				AreDifferent = nameDiffers || descriptionDifferent;
			}
		}

		public void Dispose()
		{
			// Removing a handler that was never attached has no effect, so this also works when
			// the loads failed.
			Footprints1.CurrentChanged -= CurrentFootprintChangedHandler;
			Footprints2.CurrentChanged -= CurrentFootprintChangedHandler;
		}
	}
}
