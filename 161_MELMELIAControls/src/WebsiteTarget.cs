/*
 * Names website destinations such as changelogs, downloads, registration and support, each tagged
 * with a key string through EnumString.
 */
using MELMELIA.Common;

namespace MELMELIA.Controls
{
    public enum WebsiteTarget
    {
        [EnumString("changelog")]
        ChangeLog,

        [EnumString("download")]
        Downloads,

        [EnumString("library_changelog")]
        XJEaseLibraryChangeLog,

        [EnumString("logic_changelog")]
        LogicLibraryChangeLog,

        [EnumString("main")]
        Root,
        [EnumString("maintenance_file")]
        MaintenanceFile,

        [EnumString("register_account")]
        Register,

        [EnumString("support")]
        ContactSupport,

        [EnumString("support_docs")]
        SupportDocs,

        /// <summary>
        /// CrashReport is the only member that carries a URL path through WebsiteTargetUrl instead
        /// of an EnumString key.
        /// </summary>
        [WebsiteTargetUrl("/app/crashreport/")]
        CrashReport
    }
}
