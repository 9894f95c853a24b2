/*
 * Makes Dapper store Version values as text such as "1.2.3" and read them back with Version.Parse,
 * which throws on malformed text.
 */
using Dapper;
using System;
using System.Data;

namespace MELMELIA.Library.DataAccess
{
    class VersionHandler : SqlMapper.TypeHandler<Version>
    {
        public override Version Parse(object value)
        {
            return Version.Parse(value.ToString());
        }

        public override void SetValue(IDbDataParameter parameter, Version value)
        {
            parameter.Value = value.ToString();
        }
    }
}
