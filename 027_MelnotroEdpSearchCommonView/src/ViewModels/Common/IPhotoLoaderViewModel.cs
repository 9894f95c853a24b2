using System.Windows;
using System.Windows.Media;

namespace Melnotro.Edp.Search.Common.View.ViewModels.Common
{
    public interface IPhotoLoaderViewModel
    {
        /// <summary>
        /// Image source
        /// </summary>
        ImageSource Photo { get; }

        /// <summary>
        /// It is used as a tooltip for the photo.
        /// Just pass the plain string or InkWith/Photo like inside the DataTemplate with the image bound to the Photo.
        /// If InkWith/Photo is used it will be substituted example property in the DataTemplate.
        /// </summary>
        object PhotoTooltip { get; }

        /// <summary>
        /// Both flags are expected to follow the LoaderState of the loader.
        /// </summary>
        bool IsLoading { get; }
        bool IsReady { get; }

        /// <summary>
        /// Start to load a photo in case the state is not <see cref="LoaderState.Loading"/> and <see cref="LoaderState.Ready"/>
        /// </summary>
        void Start();
    }
}
