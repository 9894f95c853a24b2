using DevExpress.Mvvm;

namespace Melnotro.Edp.PartSearch.Views.Common
{
    /// <summary>
    /// The messenger the part search's view models talk through.
    /// </summary>
    public static class Messenger
    {
        public static IMessenger DefaultMessenger => DevExpress.Mvvm.Messenger.Default;
    }
}
