/*
 * Lists model sources; IRepository.TrySelectModel takes one of them.
 */
namespace SimModel.Models
{
    public enum ModelSource
    {
        Server,
        Local,
        Generic,
        Octopart,
        DesignModel
    }
}
