/*
 * Loads a part photo in two stages. The base loader delivers the photo URI, then OnLoaded fetches
 * the image through CachedImages and sets a tooltip for that URI. A constructor that receives an
 * image skips both stages. While the fetch is still running, State is LoadingContinuesManually,
 * and the continuation sets it back to Ready when the image arrives.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Media;
using Melnotro.Edp.Search.Common.Interfaces.Gui;
using Melnotro.SupplyChain.Views;
using Melnotro.SupplyChain.Views.Helpers;

namespace Melnotro.Edp.Search.Common.View.ViewModels.Common
{
    public class PhotoLoaderViewModel : LoaderViewModelBase<Uri>, IPhotoLoaderViewModel
    {
        private ImageSource photo;
        private object photoTooltip;

        public PhotoLoaderViewModel(Uri result)
            : base(result)
        {
        }

        public PhotoLoaderViewModel(Func<Task<Uri>> photoUriTaskFunc)
           : base(photoUriTaskFunc)
        {
        }

        /// <summary>
        /// Uses a null URI so no photo fetch follows, then marks the loader ready; PhotoTooltip
        /// stays null.
        /// </summary>
        public PhotoLoaderViewModel(ImageSource image)
            : base((Uri)null)
        {
            this.photo = image;
            this.State = LoaderState.Ready;
        }

        public ImageSource Photo
        {
            get { return photo; }
            private set
            {
                Set(ref photo, value);
            }
        }

        public object PhotoTooltip
        {
            get
            {
                return photoTooltip;
            }
            private set
            {
                Set(ref photoTooltip, value);
            }
        }

        protected override void OnLoaded(Uri photoUri)
        {
            // A null URI leaves both Photo and PhotoTooltip unset.
            if (photoUri != null)
            {
                StartLoadingPhoto(photoUri);
                PhotoTooltip = DatasheetTooltipHelper.GetTooltip(photoUri);
            }
        }

        private void StartLoadingPhoto(Uri uri)
        {
            var task = CachedImages.FromUrlAsync(uri);
            // An already completed task is applied at once, and State is left unchanged.
            if (task.IsCompleted)
            {
                this.Photo = task.Result;
            }
            else
            {
                this.State = LoaderState.LoadingContinuesManually;
                task.ContinueWith(t =>
                {
                    this.State = LoaderState.Ready;
                    this.Photo = t.Result;
                });
            }
        }
    }
}
