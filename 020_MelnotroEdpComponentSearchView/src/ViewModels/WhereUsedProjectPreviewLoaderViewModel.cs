/*
 * Loads where-used data through the base loader and exposes a preview image and a tooltip for it.
 * When data arrives, OnLoaded starts fetching the preview and sets the tooltip to a deletion
 * notice or the item name; null data leaves both unset. A preview task that is already complete is
 * decoded at once. Otherwise the state shows Loading until a continuation marks it Loaded and
 * decodes the image.
 */
using System;
using System.IO;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Melnotro.Common.Wpf;
using Melnotro.Edp.ComponentSearch.Interfaces.WhereUsed;
using Melnotro.Edp.Search.Common.View.ViewModels;
using Melnotro.Edp.Search.Common.View.ViewModels.Common;

namespace Melnotro.Edp.ComponentSearch.View.ViewModels
{
  public class WhereUsedProjectPreviewLoaderViewModel : LoaderViewModelBase<IWhereUsedData>, IPhotoLoaderViewModel
  {
    private ImageSource photo;
    private object photoTooltip;

    public WhereUsedProjectPreviewLoaderViewModel(Func<System.Threading.Tasks.Task<IWhereUsedData>> whereUsedDataTaskFunc)
      : base(whereUsedDataTaskFunc)
    {
    }

    public ImageSource Photo
    {
      get { return photo; }
      private set { Set(ref photo, value); }
    }

    public object PhotoTooltip
    {
      get { return photoTooltip; }
      private set { Set(ref photoTooltip, value); }
    }

    protected override void OnLoaded(IWhereUsedData whereUsedData)
    {
      if (whereUsedData != null)
      {
        StartLoadingPhoto(whereUsedData);
        PhotoTooltip = whereUsedData.IsItemSoftDeleted ? "Item is deleted" : whereUsedData.Name;
      }
    }

    private void StartLoadingPhoto(IWhereUsedData whereUsedData)
    {
      var imageTask = whereUsedData.GetWhereUsedPreviewAsync();
      if (imageTask.IsCompleted)
      {
        Photo = CreateImageSource(imageTask);
      }
      else
      {
        State = LoaderState.Loading;
        // The continuation sets State to Loaded before decoding, so the state changes even if
        // decoding then throws.
        imageTask.ContinueWith(task =>
        {
          State = LoaderState.Loaded;
          Photo = CreateImageSource(task);
        });
      }
    }

    private ImageSource CreateImageSource(System.Threading.Tasks.Task<IWhereUsedPreview> whereUsedPreviewTask)
    {
      // Reading Result waits for the task to finish, and the preview bytes become the stream's
      // contents.
      using (var ms = new MemoryStream(whereUsedPreviewTask.Result.Data))
      {
        ms.Seek(0, SeekOrigin.Begin);
        // OnLoad decodes all pixels now, so the image stays usable after the using block disposes
        // the stream.
        return BitmapFrame.Create(ms, BitmapCreateOptions.None, BitmapCacheOption.OnLoad);
      }
    }
  }
}
