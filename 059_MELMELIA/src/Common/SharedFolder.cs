/*
 * Holds a folder path, share name and description as read-only fields; ToString shows them as
 * "path = share name".
 */
namespace MELMELIA.Common
{
    public class SharedFolder
    {
        public readonly string Path;
        public readonly string ShareName;
        public readonly string Description;

        public SharedFolder(string path, string shareName, string description)
        {
            Path = path;
            ShareName = shareName;
            Description = description;
        }

        public override string ToString()
        {
            return $"{Path} = {ShareName}";
        }
    }
}
