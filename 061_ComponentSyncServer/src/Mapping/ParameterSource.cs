/*
 * Where a mapped parameter's value comes from; unknown sources map to User.
 */
namespace ComponentSync.Server.Mapping
{
    public enum ParameterSource
    {
        System,
        Template,
        DataTable,
        User
    }
}
