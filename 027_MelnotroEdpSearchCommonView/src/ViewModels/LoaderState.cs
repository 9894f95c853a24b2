namespace Melnotro.Edp.Search.Common.View.ViewModels
{
    public enum LoaderState
    {
        /// <summary>
        /// Call Start method to start loading
        /// </summary>
        NotStarted,
        /// <summary>
        /// Ui indicates loading
        /// </summary>
        Loading,
        /// <summary>
        /// Ui indicates loading, use Start method to start loading
        /// </summary>
        LoadingContinuesManually,
        /// <summary>
        /// Ui indicates error, use Start method to start loading
        /// </summary>
        Error,
        /// <summary>
        /// Use Photo to get image
        /// </summary>
        Ready,
        // Other names callers use for the same kind of states.
        Parsing,
        Success = Ready,
        Loaded = Ready
    }
}
