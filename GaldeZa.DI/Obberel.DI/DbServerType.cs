/*
 * Database server kinds; HANA and dst_HANADB are aliases of Hana (7).
 */
using System.Data.Common;
using System.Data.SqlClient;

namespace Obberel.DI
{
    public enum DbServerType
    {
        None = 0,
        SqlServer2005 = 4,
        SqlServer2008 = 6,
        Hana = 7,
        HANA = Hana, dst_HANADB = Hana
    }
}
